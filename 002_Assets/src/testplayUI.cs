/*
 * Setup screen for an offline test race. Arrow handlers step course, CPU count, CPU level and
 * fixed rank between fixed bounds. Each handler refreshes the matching label and plays one sound
 * on a change and another at a limit. playStart copies the choices into commonVariables and loads
 * the "loading" scene with the race scene name queued in _loadSceneName.
 */
using UnityEngine;

public class testplayUI : MonoBehaviour {

	/// <summary>
	/// Starts at 20 and moves by 2 between 10 and 40; the equality checks on the bounds hold
	/// because every reachable value is even.
	/// </summary>
	private int _cpuLevel = 20;
	private int _currentCourseNumber = 1;

	private int _cpuNum;
	private int _spRules;
	
	private int _lockRank;

	/// <summary>
	/// Labels indexed by CPU count (0 to 5) and by fixed rank (0 to 6).
	/// </summary>
	private string[] _cpuNumNames = new string[]{

		"none","1","2","3","4","5","6"

	};


	public UILabel _value01;
	public UILabel _value02;
	public UILabel _value03;
	public UILabel _value04;
	public UILabel _value05;
	public UISprite _coursePic;
	
	public void playStart(){

		playerParameter.saveLastPlayerMachine();
		commonVariables.initVarBeforeRace();

		// All six CPU slots get the same level.
		commonVariables._cpuLevel = new int[]{_cpuLevel,_cpuLevel,_cpuLevel,_cpuLevel,_cpuLevel,_cpuLevel};
		commonVariables._currentCourseNumber = _currentCourseNumber;
		
		// Stores the selected index plus one as the racer count, e.g. label "3" gives 4.
		_cpuNum += 1;
		commonVariables._currentRacingPlayerNumbers = _cpuNum;
		
		commonVariables._lockRank = _lockRank;

		commonVariables._raceMode = 0;
		commonVariables._maxLap = 999;
		commonVariables._currentPlace = 1;
		commonVariables._useReverseshift = true;

		// Pads to two digits, so course 4 loads scene "raceC04".
		string _tr = _currentCourseNumber.ToString();
		if(_tr.Length == 1){
			_tr = "0" + _tr;
		}

		PhotonNetwork.offlineMode = true;
		commonVariables._isOnline = false;
		commonVariables._cpuUsing = new string[]{string.Empty, "001", "002", "003", "101", "201"};
		commonVariables._onlinePlayerBuildingData = new string[6, 5];
		commonVariables._loadSceneName = "raceC" + _tr;
		UnityEngine.SceneManagement.SceneManager.LoadScene("loading");

	}
	
	public void courseLeft(){
		
		if(_currentCourseNumber != 1){
			_currentCourseNumber -= 1;
			// The sprite name is "c0" plus the number, kept to one digit by the 1 to 6 bounds.
			_value01.text = singleData._courseData[_currentCourseNumber,0];
			_coursePic.spriteName = "c0" + _currentCourseNumber;
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
	public void courseRight(){
		
		if(_currentCourseNumber != 6){
			_currentCourseNumber += 1;
			
			_value01.text = singleData._courseData[_currentCourseNumber,0];
			_coursePic.spriteName = "c0" + _currentCourseNumber;
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
	public void cpuNumLeft(){
		
		if(_cpuNum != 0){
			_cpuNum -= 1;
			_value02.text = _cpuNumNames[_cpuNum];
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
	public void cpuNumRight(){
		
		if(_cpuNum != 5){
			_cpuNum += 1;
			_value02.text = _cpuNumNames[_cpuNum];
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}


	public void cpuLevelLeft(){
		
		if(_cpuLevel != 10){
			_cpuLevel -= 2;
			_value03.text = _cpuLevel.ToString();
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
	public void cpuLevelRight(){
		
		if(_cpuLevel != 40){
			_cpuLevel += 2;
			_value03.text = _cpuLevel.ToString();
			
			SoundManager.Instance.PlaySE(3);
		}else{
			SoundManager.Instance.PlaySE(2);
		}
	}

	public void fixedRankLeft(){
		
		if(_lockRank != 0){
			_lockRank -= 1;
			_value05.text = _cpuNumNames[_lockRank];
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
	public void fixedRankRight(){
		
		if(_lockRank != 6){
			_lockRank += 1;
			_value05.text = _cpuNumNames[_lockRank];
			
			SoundManager.Instance.PlaySE(3);
		}else{
			
			SoundManager.Instance.PlaySE(2);
			
		}
	}
	
}
