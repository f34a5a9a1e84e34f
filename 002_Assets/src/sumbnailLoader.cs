/*
 * Fills a scroll view with part thumbnail buttons for whichever category the builder UI requests.
 * Each public load method hands one fixed list of entry codes to loadSumbnail. That method
 * destroys the previous buttons, resets the scroll position and instantiates a prefab per visible
 * entry in a two-column grid. The first two characters of each code decide visibility and unlock
 * grade; the rest becomes both the button's name and its sprite, which partsSelectBtn reads on
 * click.
 */
using UnityEngine;

public class sumbnailLoader : MonoBehaviour {

	public GameObject _scrollview;
	/// <summary>
	/// Holds the last load's buttons by list index so the next load or deleteAllSumbs can destroy
	/// them; 50 slots cover the longest list, which has 32 entries.
	/// </summary>
	GameObject[] _sumbnailsBack = new GameObject[50];
	int _loadXpos;
	int _loadYpos;

	
	/// <summary>
	/// Code layout, traced through loadSumbnail: "04head03" has leading digit 0, so it is shown,
	/// needs grade 4 + 1 = 5, and becomes the button and sprite "head03".
	/// </summary>
	string[] _mHead = new string[]{

		"00head01", "01head04", "02head02", "04head03", "05head05", "06head07",
		"07head10", "10head09"

	};
	
	string[] _mPartsA01 = new string[]{
		
		"00A02_01", "00A02_02", "00A02_03", "00A02_04", "00A02_05",
		"00A02_06", "00A06_01", "00A06_02", "02A01_02", "02A01_03", "02A01_04",
		"02A01_05", "02A01_06", "02A02_07", "02A02_08", "02A02_09", "02A06_03",
		"02A08_01", "04A02_10", "04A07_01", "04A07_02", "06A08_02", "06A08_03",
		"08A09_01"
		
	};
	
	string[] _mPartsB01 = new string[]{
		
		"00B02_01", "00B02_04", "00B02_05", "00B02_03", "00B03_01", "02B04_01",
		"01B02_06", "03B02_08", "04B03_02", "04B02_07", "04B05_01"
		
	};
	
	string[] _mPartsJ01 = new string[]{
		
		"00J01_01", "00J01_02", "00J03_01", "00J03_02",
		"00J08_01", "00J14_01", "00M02_01", "00M04_01",
		"01J03_03", "01J15_01", "01J14_02", "02J03_04",
		"02J15_02", "02J12_01", "03J05_01", "01M10_01",
		"03J03_05", "03J06_01", "04J13_01", "04M11_01",
		"04J14_03", "05M10_02", "05J03_06", "06M04_02",
		"06J13_02", "07M16_01", "08M04_03"

	};

	string[] _mPartsS01 = new string[]{
		
		"00S02_01", "00S02_02", "00S04_01",
		"00S03_01", "02S03_02", "02S05_01",
		"03S05_02", "03S01_02", "04S02_03",
		"04S02_04", "06S01_01"
		
	};
	
	string[] _mPartsT01 = new string[]{
		
		"00T01_01", "00T01_02", "00T01_03",
		"00T02_01", "00T02_02", "00T02_04",
		"00T03_01", "00T04_01", "00T04_02",
		"00T04_03", "00T06_01", "00T06_02", 
		"02T02_05", "02T03_02", "02T06_03",
		"02T07_01", "04T02_06", "04T04_04",
		"04T05_01", "04T05_02", "04T07_02",
		"04T07_03", "06T07_04", "07T04_05"
		
	};
	
	
	
	string[] _mPartsI01 = new string[]{
		
		"00I01_01", "02I02_01", "03I08_01",
		"04I04_01", "04I04_02", "05I05_01",
		"05I06_01", "05I07_01", "06I03_01",
		"07I09_01", "08I12_01", "20I13_01"
		
	};
	
	string[] _mPresets = new string[]{
		
		"00preset001" ,"00preset002", "00preset003", "01preset202", "01preset301",
		"02preset201", "02preset102", "03preset302", "03preset203", "04preset101",
		"04preset303", "05preset103", "05preset004", "06preset204", "06preset104",
		"07preset304", "07preset205", "08preset005", "08preset007", "09preset006",
		"09preset305"

	};
	
	
	//weapon
	
	string[] _wPartsA01 = new string[]{
		
		"00A01_01", "00A01_02", "00A01_03", "00A01_04", "00A01_05",
		"00A02_01", "00A02_03", "01A02_02", "02A01_06", "02A01_07",
		"02A02_04", "03A02_05", "03A02_06", "05A02_07"
		
	};
	
	
	string[] _wPartsE01 = new string[]{
		
		"00E01_01", "02E02_01", "03E03_01", "04E05_01","90E08_01"
		
	};
	
	string[] _wPartsS01 = new string[]{
		
		"00S06_01","00S01_01", "01S02_01"
		
	};
	
	string[] _wPartsF01 = new string[]{
		
		"00F01_01", "00F02_01", "01F07_01", "01F12_01", "02F03_01", 
		"02F13_01", "03F04_01", "03F14_01", "04F10_01", "04F13_02", 
		"05F03_02", "05F03_03", "06F06_01", "07F07_02", "08F10_02", "90F10_03"
		
	};
	
	string[] _wPartsJ01 = new string[]{
		
		"00J05_01", "00J05_02", "00J07_01", "00J07_02", "00M03_01",
		"01J06_01", "01J06_02", "01J06_03", "01M01_01", "02J05_03",
		"02J07_05", "03J04_01", "03J07_03", "03J06_04", "04J05_04",
		"04M10_01", "05J07_04", "05J07_06", "05J07_07", "06M01_02",
		"06J04_02", "07M02_01", "07J07_08", "08M03_02"

	};
	
	string[] _wPartsEN01 = new string[]{
		
		"00G01_01", "00G05_01", "01G01_02", "02G05_02", "03G04_01",
		"03G01_04", "04G05_03", "05G04_02", "05G05_04", "06G01_03"

	};
	
	
	string[] _wPresets = new string[]{
		
		"00preset01" ,"00preset02","00preset03","01preset04","01preset09","01preset10",
		"02preset05","02preset08","02preset11","03preset12","03preset13","03preset14",
		"04preset06","04preset07","04preset15","04preset16","04preset30","05preset17",
		"05preset18","05preset19","05preset20","05preset31","06preset21","06preset22",
		"06preset23","06preset32","07preset24","07preset25","07preset26","08preset27",
		"08preset28","08preset29"
		
	};


	/// <summary>
	/// Each code must start with two digits, as both are parsed with int.Parse.
	/// </summary>
	void loadSumbnail(string[] _array){

		foreach(GameObject _sob in _sumbnailsBack){

			Destroy(_sob);

		}

		// Clip offset and scroll view position return to fixed starting values, so each category
		// opens at the same place.
		UIPanel _pp = _scrollview.GetComponent<UIPanel>();
		_pp.clipOffset = new Vector2(0,2f);
		_scrollview.transform.localPosition = new Vector3(-71,370,0);


		// Two columns at x -25 and 187; rows start at y 20 and step down by 160.
		_loadXpos = -25;
		_loadYpos = 20;


		for(int a = 0; _array.Length > a; a++){

			string _imgname = "UI/sumbnail";
			// Places 4 and above use the "UI/sumbnailWep" prefab instead.
			if(commonVariables._currentPlace >= 4){
				
				_imgname = "UI/sumbnailWep";		
			}

			int _loadedNum = int.Parse(_array[a].Substring(0,1));
			int _unlockLv = int.Parse(_array[a].Substring(1,1)) + 1;

			// Debug mode sets the required grade to 0, enabling every button for any non-negative
			// grade.
			if(config._usingDebug){
				_unlockLv = 0;
			}


			// A leading 0 is always shown. 1, 2 and 9 are shown only when _keepSecret is off and
			// the save key secret01, secret02 or jkr holds 1. Debug mode with _keepSecret off
			// shows every code, and other leading digits stay hidden.
			if(config._usingDebug && !config._keepSecret){
				_loadedNum = 0;
			}else{
				if(_loadedNum == 1 && !config._keepSecret){
					
					if(SaveData.GetInt("secret01",0) == 1){
						_loadedNum = 0;
					}
					
				}else if(_loadedNum == 2 && !config._keepSecret){
					
					if(SaveData.GetInt("secret02",0) == 1){
						_loadedNum = 0;
					}
					
				}else if(_loadedNum == 9 && !config._keepSecret){
					
					if(SaveData.GetInt("jkr",0) == 1){
						_loadedNum = 0;
					}
					
				}

			}
			
			// Hidden codes create nothing and move neither column nor row.
			if(_loadedNum == 0){

				GameObject _ob = Instantiate(Resources.Load(_imgname), Vector3.zero, Quaternion.identity) as GameObject;
				_ob.transform.parent = _scrollview.transform;
				_ob.transform.localPosition = new Vector3(_loadXpos,_loadYpos,0);
				_ob.transform.localScale = new Vector3(1,1,1);
				_ob.name = _array[a].Substring(2);
				_sumbnailsBack[a] = _ob;
				
				UISprite _s = _ob.GetComponent<UISprite>();
				_s.spriteName = _array[a].Substring(2);
				// Buttons above the player's grade get only the unlock label and stay inactive.
				if(_unlockLv > playerParameter._currentGrade){
					_ob.GetComponent<partsSelectBtn>().lockLvWrite(_unlockLv);
				}else{
					_ob.GetComponent<partsSelectBtn>().enableBtn();
				}
				
				if(_loadXpos == -25){
					_loadXpos = 187;
				}else{
					_loadXpos = -25;
				}
				
				// Rows advance on the list index, not on buttons placed: if indices 0 and 1 are
				// both shown they share y 20 and the next one starts at y -140.
				if(a % 2 != 0){
					_loadYpos -= 160;
				}
			}
	
		}
	}

	/// <summary>
	/// The category methods below differ only in which fixed list they pass.
	/// </summary>
	public void loadMachineHead(){
		loadSumbnail(_mHead);
	}

	public void loadMachineArmor(){
		loadSumbnail(_mPartsA01);
	}

	public void loadMachineBoost(){
		loadSumbnail(_mPartsB01);
	}

	public void loadMachineJoint(){
		loadSumbnail(_mPartsJ01);
	}

	public void loadMachineSystem(){
		loadSumbnail(_mPartsS01);
	}

	public void loadMachineThuruster(){
		loadSumbnail(_mPartsT01);
	}
	
	public void loadMachineAssist(){
		loadSumbnail(_mPartsI01);
	}

	public void loadMachinePreset(){
		loadSumbnail(_mPresets);
	}
	
	
	//weapon
	public void loadWepArmor(){
		loadSumbnail(_wPartsA01);
	}
	
	public void loadWepEmitter(){
		loadSumbnail(_wPartsE01);
	}
	
	public void loadWepSystem(){
		loadSumbnail(_wPartsS01);
	}
	
	public void loadWepAmp(){
		loadSumbnail(_wPartsF01);
	}
	
	public void loadWepJoint(){
		loadSumbnail(_wPartsJ01);
	}

	public void loadWepEnergy(){
		loadSumbnail(_wPartsEN01);
	}

	public void loadWepPreset(){
		loadSumbnail(_wPresets);
	}


	//delete all sumbs

	public void deleteAllSumbs(){
		// Empties the grid without loading another list.
		foreach(GameObject _sob in _sumbnailsBack){
			Destroy(_sob);
		}
	}


}
