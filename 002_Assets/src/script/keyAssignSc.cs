/*
 * Shows and edits the player's control bindings. Each frame, Update copies the current primary and
 * secondary binding text for every action from cInput into paired labels. A button handler shows
 * waitScreen, plays a sound and asks cInput to capture a new input for one action slot. Handlers
 * do nothing while waitScreen is active, so only one capture runs at a time. When cInput raises
 * OnKeyChanged, updateKey starts a coroutine that hides waitScreen three frames later, and further
 * presses are accepted again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using XInputDotNetPure;

public class keyAssignSc : MonoBehaviour {
	/// <summary>
	/// Each label array is indexed 0 for the primary binding and 1 for the secondary, so Update
	/// needs at least two assigned elements in every array it reads.
	/// </summary>
	public UILabel[] _LturnVal;
	public UILabel[] _RturnVal;
	public UILabel[] _brakeVal;
	public UILabel[] _Latk;
	public UILabel[] _Ratk;
	public UILabel[] _bst;
	public UILabel[] _sbst;
	public UILabel[] _or;
	public UILabel[] _rs;
	public UILabel[] _rep;
	public UILabel[] _ast1;
	public UILabel[] _ast2;
	public UILabel[] _ast3;
	public UILabel[] _back;
	public UILabel[] _camSwitch;
	public UILabel[] _camLeft;
	public UILabel[] _camRight;
	public UILabel[] _pause;
	public UILabel[] _ui;
	public UILabel[] _css;

	public GameObject waitScreen;

	/// <summary>
	/// Labels are rewritten every frame rather than only on change, so they also pick up bindings
	/// altered by resetKey or by any other code that calls cInput.
	/// </summary>
	void Update () {
		_LturnVal[0].text = cInput.GetText ("left",1);
		_LturnVal[1].text = cInput.GetText ("left",2);
		_RturnVal[0].text = cInput.GetText ("right",1);
		_RturnVal[1].text = cInput.GetText ("right",2);
		_brakeVal[0].text = cInput.GetText ("brake",1);
		_brakeVal[1].text = cInput.GetText ("brake",2);
		_Latk[0].text = cInput.GetText ("Latk",1);
		_Latk[1].text = cInput.GetText ("Latk",2);
		_Ratk[0].text = cInput.GetText ("Ratk",1);
		_Ratk[1].text = cInput.GetText ("Ratk",2);
		_bst[0].text = cInput.GetText ("boost",1);
		_bst[1].text = cInput.GetText ("boost",2);
		_sbst[0].text = cInput.GetText ("sboost",1);
		_sbst[1].text = cInput.GetText ("sboost",2);
		_or[0].text = cInput.GetText ("override",1);
		_or[1].text = cInput.GetText ("override",2);
		_rs[0].text = cInput.GetText ("rs",1);
		_rs[1].text = cInput.GetText ("rs",2);
		_rep[0].text = cInput.GetText ("rep",1);
		_rep[1].text = cInput.GetText ("rep",2);
		_ast1[0].text = cInput.GetText ("ast1",1);
		_ast1[1].text = cInput.GetText ("ast1",2);
		_ast2[0].text = cInput.GetText ("ast2",1);
		_ast2[1].text = cInput.GetText ("ast2",2);
		_ast3[0].text = cInput.GetText ("ast3",1);
		_ast3[1].text = cInput.GetText ("ast3",2);
		_back[0].text = cInput.GetText ("back",1);
		_back[1].text = cInput.GetText ("back",2);
		_camSwitch[0].text = cInput.GetText ("camSwitch",1);
		_camSwitch[1].text = cInput.GetText ("camSwitch",2);
		_camLeft[0].text = cInput.GetText ("camLeft",1);
		_camLeft[1].text = cInput.GetText ("camLeft",2);
		_camRight[0].text = cInput.GetText ("camRight",1);
		_camRight[1].text = cInput.GetText ("camRight",2);
		// This overload takes no slot number, matching the single-slot ChangeKey("pause") call in
		// setKey18s; only label index 1 is written.
		_pause[1].text = cInput.GetText ("pause");
		_ui[0].text = cInput.GetText ("ui",1);
		_ui[1].text = cInput.GetText ("ui",2);
		_css[0].text = cInput.GetText ("css",1);
		_css[1].text = cInput.GetText ("css",2);
	}

	/// <summary>
	/// Subscribing in OnEnable and removing the handler in OnDisable pairs each add with a remove.
	/// Without the removal, a disabled or unloaded object could still receive key-change callbacks.
	/// </summary>
	void OnEnable () { cInput.OnKeyChanged += updateKey; }

	void OnDisable () { cInput.OnKeyChanged -= updateKey; }

	/// <summary>
	/// Called by cInput after a binding change; it only schedules hiding the wait screen, because
	/// labels refresh on their own in Update.
	/// </summary>
	void updateKey () {
		Debug.Log ("update key setting");
		StartCoroutine(waitScreenDelay());
	}

	/// <summary>
	/// Waits three frames before hiding waitScreen, so the blocking overlay stays up briefly after
	/// the new key is stored. While it stays active, the activeInHierarchy guard in every setKey
	/// handler keeps rejecting presses.
	/// </summary>
	IEnumerator waitScreenDelay(){
		yield return null;
		yield return null;
		yield return null;
		waitScreen.SetActive (false);		
	}

	/// <summary>
	/// Unloads the scene named "keyAssign" asynchronously, so the scene is gone on a later frame,
	/// not when this call returns.
	/// </summary>
	public void unloadCurrentScene(){
		SoundManager.Instance.PlaySE (2);
		SceneManager.UnloadSceneAsync ("keyAssign");
	}

	/// <summary>
	/// Restores cInput's bindings; the changed text appears through the Update polling on the next
	/// frame, with no extra refresh call here.
	/// </summary>
	public void resetKey(){
		SoundManager.Instance.PlaySE (0);
		cInput.ResetInputs();
	}

	/// <summary>
	/// Handlers come in pairs: the p variant rebinds slot 1 and the s variant slot 2 of the named
	/// action. Each one returns early while waitScreen is active. Otherwise it shows the overlay
	/// before calling ChangeKey, so the guard is already set for any press that arrives before
	/// OnKeyChanged. The overlay is hidden only by waitScreenDelay, after OnKeyChanged fires.
	/// </summary>
	public void setKey01p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("left", 1);}
	public void setKey01s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("left", 2);}
	public void setKey02p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("right", 1);}
	public void setKey02s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("right", 2);}
	public void setKey03p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("brake", 1);}
	public void setKey03s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("brake", 2);}
	public void setKey04p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("Latk", 1);}
	public void setKey04s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("Latk", 2);}
	public void setKey05p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("Ratk", 1);}
	public void setKey05s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("Ratk", 2);}
	public void setKey06p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("boost", 1);}
	public void setKey06s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("boost", 2);}
	public void setKey07p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("sboost", 1);}
	public void setKey07s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("sboost", 2);}
	public void setKey08p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("override", 1);}
	public void setKey08s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("override", 2);}
	public void setKey09p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("rs", 1);}
	public void setKey09s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("rs", 2);}
	public void setKey10p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("rep", 1);}
	public void setKey10s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("rep", 2);}
	public void setKey11p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast1", 1);}
	public void setKey11s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast1", 2);}
	public void setKey12p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast2", 1);}
	public void setKey12s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast2", 2);}
	public void setKey13p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast3", 1);}
	public void setKey13s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ast3", 2);}
	public void setKey14p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("back", 1);}
	public void setKey14s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("back", 2);}
	public void setKey15p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camSwitch", 1);}
	public void setKey15s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camSwitch", 2);}
	public void setKey16p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camLeft", 1);}
	public void setKey16s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camLeft", 2);}
	public void setKey17p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camRight", 1);}
	public void setKey17s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("camRight", 2);}
	/// <summary>
	/// Has an empty body, so pressing it changes nothing and shows no wait screen.
	/// </summary>
	public void setKey18p(){}
	/// <summary>
	/// Uses the single-slot ChangeKey overload, matching the one-key SetKey call for "pause" in
	/// keyAssignSetup.
	/// </summary>
	public void setKey18s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("pause");}
	public void setKey19p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ui", 1);}
	public void setKey19s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("ui", 2);}
	public void setKey20p(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("css", 1);}
	public void setKey20s(){if(waitScreen.activeInHierarchy){return;}waitScreen.SetActive (true);SoundManager.Instance.PlaySE (0);cInput.ChangeKey ("css", 2);}


}
//EOF
