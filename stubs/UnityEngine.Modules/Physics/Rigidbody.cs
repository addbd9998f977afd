// Stand-in for UnityEngine's Rigidbody, ForceMode and Collision (Unity physics), written for this project's scripts: forces change the velocity, nothing is simulated.
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }

    // Sent with OnCollisionEnter by the engine's part.
    public class Collision
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        // An impulse changes the velocity at once (the body's mass is 1).
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Impulse)
            {
                velocity += force;
            }
        }

        // The force is given in the body's own axes.
        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            AddForce(transform.rotation * force, mode);
        }

        // Pushes away from the centre (lowered by upwardsModifier), weaker with distance, none beyond the radius (0 = no limit).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 centre = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 offset = transform.position - centre;
            float distance = (transform.position - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = offset.sqrMagnitude > 0f ? offset.normalized : Vector3.up;
            AddForce(direction * (explosionForce * falloff), mode);
        }
    }
}
