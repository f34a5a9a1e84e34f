/*
 * Presets shared race state, enables debug race mode and switches Photon to offline mode on Awake.
 */
using UnityEngine;

public class testScene : MonoBehaviour {

	/// <summary>
	/// Awake precedes every Start in the scene, so these values are set by then.
	/// </summary>
	void Awake () {
		commonVariables._currentPlace	= 1;
		commonVariables._cv_raceStatus	= 2;
		config._debugRaceMode			= true;
		PhotonNetwork.offlineMode		= true;
	}
	

	void Start () {
		
	}
	

	void Update () {
		
	}
}
