/*
 * Moves this object in a straight line toward whatever GameObject a named PlayMaker global holds,
 * at a capped speed. Awake finds the global once. Each frame, Update or LateUpdate calls DoFollow,
 * depending on the lateUpdate flag. DoFollow reads the global's current value every time, so
 * changing which object the global holds retargets the follower.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// Used to make an object follow another object by global vars
    /// </summary>
    public class PMFollow : MonoBehaviour
    {
        public string pmGlobalGameObject;
        /// <summary>
        /// Speed in units per second; the step each frame is this times Time.deltaTime.
        /// </summary>
        public float maxSpeed = 5f;
        /// <summary>
        /// Picks LateUpdate instead of Update for the move; exactly one of the two calls DoFollow
        /// each frame.
        /// </summary>
        public bool lateUpdate = false;

        private FsmGameObject _fsmGameObject;
        private bool _hasFsmGameObject;        

        //============================================================================================
        // Editor Methods
        //============================================================================================        

        private List<string> GetGlobalNames()
        {
            return PMGlobalTools.GetGlobalNameList(PMGloablType.GAMEOBJECT);
        }

        private bool NoGlobalVar()
        {
            // A blank name is reported as missing without a lookup.
            if (string.IsNullOrEmpty(pmGlobalGameObject))
            {
                return true;
            }
            return FsmVariables.GlobalVariables.FindVariable(pmGlobalGameObject) == null;
        }

        private bool GlobalNotGameObject()
        {
            if (string.IsNullOrEmpty(pmGlobalGameObject))
            {
                return false;
            }
            NamedVariable namedVariable = FsmVariables.GlobalVariables.FindVariable(pmGlobalGameObject);
            if (namedVariable == null)
            {
                return false;
            }
            // Only an existing global of a non-GameObject type gives true; a blank or unknown name
            // gives false.
            return namedVariable.VariableType != VariableType.GameObject;
        }


        //============================================================================================   
        // Unity Methods
        //============================================================================================        

        void Awake()
        {
            _fsmGameObject = FsmVariables.GlobalVariables.FindFsmGameObject(pmGlobalGameObject);
            // The lookup isn't repeated, so if the global is missing here, DoFollow does nothing
            // for the rest of this object's life.
            _hasFsmGameObject = _fsmGameObject != null;
        }

        void Update()
        {
            if(!lateUpdate)
            {
                DoFollow();
            }
        }

        void LateUpdate()
        {
            if(lateUpdate)
            {
                DoFollow();
            }
        }

        //============================================================================================   
        // Methods
        //============================================================================================        

        /// <summary>
        /// Does the follow
        /// </summary>
        void DoFollow()
        {
            if(_hasFsmGameObject)
            {
                GameObject targetObject = _fsmGameObject.Value;
                // The global can exist but hold no object; the follower then stays where it is.
                if(targetObject != null)
                {
                    Vector3 dest = targetObject.transform.position;
                    // MoveTowards never passes dest. For example, maxSpeed 5 at a deltaTime of
                    // 0.02 allows at most 0.1 units per frame, and a target closer than that is
                    // reached exactly.
                    transform.position = Vector3.MoveTowards(transform.position, dest, maxSpeed * Time.deltaTime);
                }
            }
        }
    }
}
