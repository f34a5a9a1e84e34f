/*
 * Save-slot button named by its slot number. It shows that slot's saved name, with weight at
 * weapon places, and its PNG preview. It marks itself when the global selected slot matches its
 * number, and makes itself the selection on click.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class svldSumbBtn : MonoBehaviour {
	
	public GameObject selectedObj;
	private int _backNum;
	public UILabel _dataName;
	public UITexture _dataPic;
	private Texture2D _tex;

	void Start(){
		
		StartCoroutine(sumbLoad());
		
	}
	
	void Update(){
		
		// The marker is refreshed only when the global selection differs from the value seen last
		// frame.
		if(_backNum != commonVariables._currentSelectedSaveSlot){
			
			if(commonVariables._currentSelectedSaveSlot == int.Parse(gameObject.name)){
				selectedObj.SetActive(true);
			}else{
				selectedObj.SetActive(false);
			}
			
			_backNum = commonVariables._currentSelectedSaveSlot;
		}
		
	}
	
	public void svSumbDown(){
		commonVariables._currentSelectedSaveSlot = int.Parse(gameObject.name);
		commonVariables._sumbBtn = this;

	}
	public void reloadSumb(){
		StartCoroutine(sumbLoad());
	}
	
	System.Collections.IEnumerator sumbLoad(){
		
		string _key2 = string.Empty;

		//2-20 bugfix ロボ構築と武器構築で違うデータを表示してしまう
		string _key;
		if(commonVariables._currentPlace >= 4){
			_key = "wepSlot_" + gameObject.name + "_name";
			_key2 = "wepSlot_" + gameObject.name + "_weight";
		}else{
			_key = "slot_" + gameObject.name + "_name";
		}
		string _name = SaveData.GetString(_key,null);
		string _weight = string.Empty;
		
		if(commonVariables._currentPlace >= 4){
			_weight =  SaveData.GetString(_key2,null);
		}
		
		
		if(_name == null){
			
			_dataName.text = "Slot " + gameObject.name + ": no data";
			yield break;
			
		}else{
			
			if(commonVariables._currentPlace >= 4){
				_dataName.text = gameObject.name + ": " + _name + " (" + _weight + ")";
			}else{
				_dataName.text = "Slot " + gameObject.name + ": " + _name;
			}

			byte [] _img = null;

			if(commonVariables._currentPlace >= 4){
				// Read synchronously from the save folder; the PNG must exist whenever a name is
				// saved, or ReadAllBytes throws.
				_img = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/save/wepSlot" + gameObject.name + ".png");
			}else{
				_img = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/save/slot" + gameObject.name + ".png");
			}
			yield return new WaitForEndOfFrame();
			Texture2D tex = new Texture2D(0, 0);
			tex.LoadImage(_img);
			
			// Destroying the previous texture keeps reloads from piling up textures.
			Destroy(_tex);
			_tex = tex;
			_dataPic.mainTexture = tex;
		}
		
		yield return null;
		
		
		// The first slot of each page (1, 51, 101 and so on) selects itself after its saved data
		// loads; empty slots exit earlier.
		if(gameObject.name == "1" ||
		   gameObject.name == "51" ||
		   gameObject.name == "101" ||
		   gameObject.name == "151" ||
		   gameObject.name == "201" ||
		   gameObject.name == "251"){

			svSumbDown();
		}
	}
	
}
