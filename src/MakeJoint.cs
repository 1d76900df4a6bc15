/*
 * While a collider named "TrolyJ" stays in the trigger, this adds one CharacterJoint to its
 * parent's Rigidbody, turns on physics and gravity there, and unparents that body.
 */
using UnityEngine;

public class MakeJoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerStay(Collider col){
		// The component check stops repeated stay calls from adding a second joint.
		if(col.transform.name == "TrolyJ" && !this.gameObject.GetComponent<CharacterJoint>()){
			this.gameObject.AddComponent<CharacterJoint>();
			this.gameObject.GetComponent<CharacterJoint>().connectedBody = col.transform.parent.GetComponent<Rigidbody>();
			col.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
			col.transform.parent.GetComponent<Rigidbody>().useGravity=true;
			col.transform.parent.parent = null ;
		}

	}
}
