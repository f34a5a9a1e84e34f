/*
 * Thumbnail button in the part picker; it ignores clicks and hovers until enableBtn runs.
 */
using UnityEngine;

public class partsSelectBtn : MonoBehaviour {
	
	private bool _enable;
	public UILabel _unlockLabel;
	
	
	public void enableBtn(){
		
		_enable = true;
		UIButton _img = this.GetComponent<UIButton>();
		_img.defaultColor = Color.white;
	}
	
	public void lockLvWrite(int num){
		
		// A number such as 3 shows as "UNLOCK GRADE" with "03" on the next line.
		_unlockLabel.text = "UNLOCK GRADE\n0" + num;
		
	}
	
	public void selectParts(){

		

		if(_enable && commonVariables._partsCollisionError == 0){

			// Clicks count only while no part overlaps are counted. The name prefix picks the
			// route: "head", "pre" (the preset name after six characters, so "preset001" gives
			// "001"), or anything else as the part selection.
			if(gameObject.name.Substring(0,4) == "head"){
				machineDesign._currentSelectHead = gameObject.name;
				machineDesign._headRefresh = true;
			}else if(gameObject.name.Substring(0,3) == "pre"){
				machineDesign._presetLoadName = gameObject.name.Substring(6,gameObject.name.Length - 6);
				machineDesign._presetLoadTrigger = true;
			}else{
				commonVariables._currentSelectPartsName = gameObject.name;
				machineDesign._partsSelecting = true;
				commonVariables._markerReady = false;
			}
		}
	}

	public void OnMouseAct(){
		
		if(_enable){
			commonVariables._cameraActionStop = true;
			commonVariables._currentOnMousePartsName = gameObject.name;
		}
		
	}

	public void OutMouseAct(){
		
		if(_enable){
			commonVariables._cameraActionStop = false;
			commonVariables._currentOnMousePartsName = string.Empty;
		}
		
	}
	
}
