// Stand-in for UnityEngine's Rigidbody, ForceMode and Collision (Unity physics), written for this project's scripts: forces change the velocity, nothing is simulated.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    // Sent with OnCollisionEnter by the engine's part.
    public class Collision
    {
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        // Force and Acceleration act over one frame (Time.deltaTime); Force and Impulse are divided by the mass.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force * (Time.deltaTime / mass);
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.deltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
            }
        }

        // The force is given in the body's own axes.
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        // Pushes away from the centre (lowered by upwardsModifier), weaker with distance, none beyond the radius (0 = no limit).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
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
