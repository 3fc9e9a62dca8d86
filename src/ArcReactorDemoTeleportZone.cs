/*
 * Moves any collider entering this trigger to teleportTo.
 */
using UnityEngine;

public class ArcReactorDemoTeleportZone : MonoBehaviour {
	
	public Vector3 teleportTo;
	
	void OnTriggerEnter(Collider other){
		other.transform.position = teleportTo;
	}
	
	
}
