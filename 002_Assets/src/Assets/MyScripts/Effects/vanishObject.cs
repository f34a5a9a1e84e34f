/*
 * Destroys its GameObject _deathTime seconds after Start.
 */
using UnityEngine;

public class vanishObject : MonoBehaviour {

	public float _deathTime;

	void Start()
	{
		Destroy(gameObject, _deathTime);
	}
}
