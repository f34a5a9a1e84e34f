/*
 * Shows a guide marker once a part is selected and markers are ready, if this marker is enabled,
 * not yet visible and matches the part's size. Machine markers show at place 3, other markers from
 * place 4. The marker is hidden whenever those global conditions fail.
 */
using UnityEngine;

public class guideMarkerManager : MonoBehaviour {

	public GameObject _guideMarker;
	public bool _isSmall;
	public bool _isMachine;
	private bool _once;

	public bool _markerEnable;
	public bool _markerVisible;

	// Use this for initialization
	void Start () {
		if (commonVariables._currentPlace <= 1) {
			// Destroys only this component at places 0–1, leaving the marker object as it is.
			Destroy (this);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (commonVariables._currentSelectPartsName != string.Empty && commonVariables._markerReady) {
			if (_markerEnable && !_markerVisible && (_isSmall == commonVariables._currentSelectPartsIsSmall)) {
				if (_isMachine && commonVariables._currentPlace == 3) {
					_guideMarker.SetActive (true);
				} else if (!_isMachine && commonVariables._currentPlace >= 4) {
					_guideMarker.SetActive (true);
				}
			}
		} else {
			_guideMarker.SetActive (false);
		}
		// Re-enables the marker once each time _buildRefreshing becomes positive. _once resets
		// when it returns to zero.
		if (commonVariables._buildRefreshing > 0) {
			if (!_once) {
				_once = true;
				_markerEnable = true;
			}
		} else if (commonVariables._buildRefreshing == 0) {
			_once = false;
		}
	}
}
