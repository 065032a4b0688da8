/*
 * Animation-event targets that hide or show ctrlGO when it is assigned, and otherwise this
 * component's own GameObject.
 */
using UnityEngine;

public class AniEvent : MonoBehaviour {
	public GameObject ctrlGO;
	
	void Hidden(){
		if(ctrlGO!=null){
			ctrlGO.SetActive(false);
		}else{
			gameObject.SetActive(false);
		}
	}
	void Show(){
		if(ctrlGO!=null){
			ctrlGO.SetActive(true);
		}else{
			gameObject.SetActive(true);	
		}
	}
}
