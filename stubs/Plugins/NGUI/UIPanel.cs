// Stand-in for NGUI's UIPanel and UIScrollView (plain: size and offsets the scene or the scripts set).
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public float width = 1600f;	// the clipped region's width (set by the scene)
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour {
	public float scrollStep = 10f;	// local units moved per wheel notch
	public void ResetPosition() {}
	// a wheel notch: positive delta moves the content down, as NGUI's vertical views do
	public void Scroll(float delta) {
		Vector3 p = transform.localPosition;
		p.y -= delta * scrollStep;
		transform.localPosition = p;
	}
}
