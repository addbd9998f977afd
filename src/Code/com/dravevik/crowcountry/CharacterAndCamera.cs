/*
 * Places a character and camera pair at a start point and turns the pair on or off. Reset returns
 * it to a neutral state: it hides the pair, clears tweens and runs every listed resetter.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using com.dravevik.general.reset;

namespace Code.com.dravevik.crowcountry
{
    public class CharacterAndCamera : MonoBehaviour
    {
        public GameObject character;
        public GameObject camera;
        public GameObject cameraRotateMe;

        public List<AbstractResetter> resetters;

        public void SetPosition(Transform startPoint, float rotationCharacter, float rotationCamera)
        {
            Quaternion rotC = Quaternion.Euler(0, rotationCharacter, 0);
            Quaternion rotCam = Quaternion.Euler(0, rotationCamera, 0);

            Vector3 pos = startPoint.position;

            // The character sits 0.201 units lower than the camera, and both take their position
            // from the start point's world position.
            character.transform.localPosition = pos - new Vector3(0, 0.201f, 0);
            character.transform.localRotation = rotC;

            camera.transform.localPosition = pos;
            camera.transform.localRotation = rotCam;
            // Zeroing the inner rotation makes the view face only along rotationCamera, so no turn
            // is left over from earlier play.
            cameraRotateMe.transform.localRotation = Quaternion.identity;
        }

        public void Activate()
        {
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        public void Reset()
        {
            gameObject.SetActive(false);
            DOTween.Clear(false);
            
            // Resetters run in list order, after the object has been hidden and the tweens
            // cleared.
            for (int i = 0; i < resetters.Count; i++)
            {
                resetters[i].DoReset();
            }
        }
    }
}
