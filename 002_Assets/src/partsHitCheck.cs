using UnityEngine;

public class partsHitCheck : MonoBehaviour {
	
	private partsData _pd;
	
	void Start () {
		_pd = transform.parent.GetComponent<partsData>();
	}

	// another part's hit collider: each collider of a colliding pair counts once
	void OnTriggerEnter (Collider other) {
		if(isOtherParts(other)) commonVariables._partsCollisionError++;
	}

	void OnTriggerExit (Collider other) {
		if(isOtherParts(other)) commonVariables._partsCollisionError--;
	}

	bool isOtherParts (Collider other) {
		partsHitCheck _h = other.GetComponent<partsHitCheck>();
		return _h != null && _h._pd != _pd;
	}
}
