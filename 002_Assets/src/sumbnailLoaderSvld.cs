/*
 * Builds the save/load slot grid. Opening it freezes camera and building input and starts a
 * coroutine that destroys the old buttons. The coroutine then adds one button per slot on the
 * selected 50-slot page, up to the first slot without a saved name. Page buttons only set
 * _currentSelectSlot and reset the scroll view; closing records the scroll position separately for
 * machine and weapon places.
 */
using UnityEngine;
using System.Collections;

public class sumbnailLoaderSvld : MonoBehaviour {

	public GameObject _scrollview;
	private int _loadXpos;
	private int _loadYpos;
	public int _loadCount;

	GameObject[] _loadedSumbs = new GameObject[51];

	public static int _currentSelectSlot = 0;

	//rearrange用
	public UIScrollView _svScrollView;
	private float _svScrollPosMachine;
	private float _svScrollPosWep;


	public void openSvld(){
		openSvldCommonProcess();
	}

	public void openSvldSlot1(){
		_currentSelectSlot = 0;
		_svScrollView.ResetPosition();
	}
	public void openSvldSlot2(){
		_currentSelectSlot = 1;
		_svScrollView.ResetPosition();
	}
	public void openSvldSlot3(){
		_currentSelectSlot = 2;
		_svScrollView.ResetPosition();
	}
	public void openSvldSlot4(){
		_currentSelectSlot = 3;
		_svScrollView.ResetPosition();
	}
	public void openSvldSlot5(){
		_currentSelectSlot = 4;
		_svScrollView.ResetPosition();
	}
	public void openSvldSlot6(){
		_currentSelectSlot = 5;
		_svScrollView.ResetPosition();
	}

	void openSvldCommonProcess(){
		
		commonVariables._cameraActionStop = true;
		commonVariables._fleezeBuilding = true;

		if(commonVariables._currentPlace >= 4){
			_svScrollView.ResetPosition();
		}else{
			_svScrollView.ResetPosition();
		}

		StartCoroutine(loadSumbnail());

	}

	public void closeSvld(){

		commonVariables._cameraActionStop = false; 

		if(commonVariables._currentPlace >= 4){
			_svScrollPosWep = _scrollview.transform.localPosition.y;
		}else{
			_svScrollPosMachine = _scrollview.transform.localPosition.y;
		}


	}


	System.Collections.IEnumerator loadSumbnail(){
		
		
		// Raised for the whole load, so code waiting for _fleezeControl to reach 0 waits for the
		// grid.
		commonVariables._fleezeControl++;

		foreach(GameObject _sob in _loadedSumbs){
			
			Destroy(_sob);
			
		}
		yield return null;
		


		for(int a = 1; _loadedSumbs.Length > a; a++){
			
			_loadedSumbs[a] = null;
			
		}
		Resources.UnloadUnusedAssets();

		_loadXpos = -386;
		_loadYpos = 377;
		float _width = _scrollview.GetComponent<UIPanel>().width;
		// Each row holds as many 500-wide thumbnails as the panel fits, with leftover width split
		// into equal gaps: width 1600 gives 3 columns and gaps of 100 / 4 = 25.
		int _horNum = Mathf.FloorToInt(_width / 500f);
		int _spaceSize = Mathf.RoundToInt(_width - _horNum * 500f) / (_horNum + 1);
		int _horCounter = 0;


		for(int a = 1; 50 >= a; a++){

			yield return null;

			GameObject _ob = Instantiate(Resources.Load("UI/sumbnailSvld"), Vector3.zero, Quaternion.identity) as GameObject;
			_ob.transform.parent = _scrollview.transform;
			_ob.transform.localPosition = new Vector3(_loadXpos,_loadYpos,0);
			_ob.transform.localScale = new Vector3(1,1,1);
			// Names are absolute slot numbers: slot 3 on page index 2 is 3 + 2 * 50 = 103, which
			// svldSumbBtn uses in its save keys.
			_ob.name = (a + _currentSelectSlot * 50).ToString();
			_loadedSumbs[a] = _ob;
	


			_loadXpos += 500 + _spaceSize;
			
			_horCounter++;
			if(_horCounter >= _horNum){
				_horCounter = 0;
				_loadYpos -= 316;
				_loadXpos = -386;
			}



			string _keyName = string.Empty;
			if(commonVariables._currentPlace <= 3){
				_keyName = SaveData.GetString("slot_" + (a + _currentSelectSlot * 50) + "_name",null);
			}else{
				_keyName = SaveData.GetString("wepSlot_" + (a + _currentSelectSlot * 50) + "_name",null);
			}

			// The first empty slot stores its number in _loadCount and ends the loop by pushing a
			// past 50; its button is kept except at place 0.
			if(_keyName == null){
				_loadCount = a;
				a = 999;

				if(commonVariables._currentPlace == 0){

					Destroy(_ob);
				}
			}



			yield return null;
		}

		commonVariables._fleezeControl--;
		yield return null;


	}



}
