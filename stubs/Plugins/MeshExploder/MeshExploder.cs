// Stand-in for the Mesh Explosion asset's MeshExploder (plain: no mesh; counts and logs each explosion).
using UnityEngine;

public class MeshExploder : MonoBehaviour {
	public int explosions;			// how many times Explode ran
	public Transform lastParent;	// the parent given to the last Explode (may be null)
	public void Explode(Transform parent = null) {
		explosions++;
		lastParent = parent;
		Debug.Log("MeshExploder: " + name + " exploded");
	}
}
