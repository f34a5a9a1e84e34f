// Stand-in for the Mesh Explosion asset's MeshExploder (plain: no mesh; logs each explosion).
using UnityEngine;

public class MeshExploder : MonoBehaviour {
	public void Explode(Transform parent = null) {
		Debug.Log("MeshExploder: " + name + " exploded");
	}
}
