/*
 * Groups GameObjects into named setups. Select hides every group and then shows only the chosen
 * one. OnValidate gives each group a reference back to its SwapSetup, so a group can ask its
 * parent to select it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.utils {
	[System.Serializable]
	public class SetupList {
		public string name;
		public List<GameObject> gameObjects;
		[HideInInspector]
		public SwapSetup parent;


    	void Select() {
            parent.Select(this);
        }
        public void Hide() {
            foreach(GameObject go in gameObjects) {
                go.SetActive(false);
            }
        }
        public void Show() {
            foreach(GameObject go in gameObjects) {
                go.SetActive(true);
            }
        }
	}	
	public class SwapSetup : MonoBehaviour {
		public List<SetupList> setups;

    	void OnValidate() {
    		// This runs when the component is edited in the inspector, which is how each group's
    		// parent gets set.
    		for(int i = 0; i < setups.Count; i++) {
    			setups[i].parent = this;
    		}
    	}
    	public void Select(SetupList selected) {
            for(int i = 0; i < setups.Count; i++){
                setups[i].Hide();
            }
            // Show runs after every Hide, so an object in several groups ends up active if the
            // chosen group has it.
            selected.Show();
        }
    }
}
