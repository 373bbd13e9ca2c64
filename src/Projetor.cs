/*
 * Keeps this object on its target's position each frame and destroys itself once the target is
 * gone or destroyed.
 */
using UnityEngine;

public class Projetor : MonoBehaviour {
	
	public Transform target;
	
	void Update () {
		if(target){
			transform.position = target.position;
		} else {
			Destroy(this.gameObject);
		}
	}
	
	public void Set (Transform target) {
		this.target = target;
	}
	
}
