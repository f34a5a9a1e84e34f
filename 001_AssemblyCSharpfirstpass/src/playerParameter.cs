using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class playerParameter : MonoBehaviour
{
    #region proprity
    public static string _steamID;
    public static string _networkName = "Trial player";
    public static int _currentRating = 1000;
    public static int _currentGrade = 1;
    public static int _currentMoney;
    #endregion

    #region about player machine[std parameter]
    public static float _maxWeight = 12500.00f;
    public static float _currentWeight = 10000.00f;
    public static int _maxHealth = 20000;
    public static int _currentHealth = 20000;
    public static float _maxEnergy = 515.00f;
    public static float _defaultGenerator = 100.00f;
    public static float _boostForce = 1025.00f;
    public static float _sideBoostForce = 1000.00f;
    public static float _corneringForce = 500.00f;
    public static float _maxSpeed = 160.00f;
    public static float _processingSpeed = 100.00f;
    public static float _lockonRange = 370.00f;
    #endregion

    #region about player machine[calc parameter]
    public static float _currentEnergy;
	public static float _energyRecharge;
	public static float _boostAccel;
	public static float _boostConsume;
	public static float _sideBoostAccel;
	public static float _sideBoostConsume;
	public static float _cornerring;
	public static float _thrust;
	public static float _acceleration;
	public static float _currentOrGage;
	public static float _absorbEnergy;
    #endregion

    #region about player machine[add calc parameter]
	public static float _addEnergyRecharge;
	public static float _addBoostAccel;
	public static float _addBoostConsume;
	public static float _addSideBoostAccel;
	public static float _addSideBoostConsume;
	public static float _addCornerring;
	public static float _addThrust;
	public static float _addAcceleration;
	public static float _addAbsorbEnergy;
    #endregion

    #region about player set parts and machine[add parameter]
    public static float _addMaxWeight = 12000.00f;
    public static float _addCurrentWeight = 10000.00f;
    public static int _addMaxHealth = 20000;
    public static float _addMaxEnergy = 500.00f;
    public static float _addDefaultGenerator = 100.00f;
    public static float _addBoostForce = 1000.00f;
    public static float _addSideBoostForce = 1000.00f;
    public static float _addCorneringForce = 500.00f;
    public static float _addMaxSpeed = 150.00f;
    public static float _addProcessingSpeed = 100.00f;
    public static float _addLockonRange = 370.00f;
    #endregion

    #region about player weapon
    public static string _wName = string.Empty;
    public static float _wCapacity = 15.00f;
    public static float _wGeneration = 10.00f;
    public static float _wBaseCooling = 10.00f;
    public static float _wUsage = 5.00f;
    public static float _wHeat = 5.00f;
    public static float _wFireUsage = 10.00f;
    public static float _wFireHeat = 10.00f;
    public static float _wShield;
	public static float _wShieldL;
	public static float _wShieldR;
	public static float _wPow;
	public static float _wBasePow;
	public static float _wSpd;
	public static float _wBaseSpd;
	public static float _wRecharge;
	public static float _wCooling;
	public static int _wType;
	public static int _wHomingType;
	public static float _wTime;
	public static float _wBaseTime;
	public static float _wBaseBulletSize;
	public static float _wBulletSize;
	public static float _wBaseBulletWeight;
	public static float _wBulletWeight;
	public static float _wBulletImpact;
	public static float _wWeightL;
	public static float _wWeightR;

	public static float _wPowCoe;
	public static float _wSpdCoe;
	public static float _wWeightCoe;
	public static float _wTimeCoe;
	public static float _wHeatCoe;
    #endregion

    #region about player weapon[add parameter]
	public static float _wAddWeight;
	public static float _wAddShield;
	public static float _wAddCapacity;
	public static float _wAddGeneration;
    public static float _wAddHeat;
    public static float _wAddUsage;
	public static float _wAddPow;
	public static float _wAddBasePow;
	public static float _wAddSpd;
	public static float _wAddBulletWeight;
	public static float _wAddTime;
	public static float _wAddBaseTime;
	public static float _wAddRecharge;
	public static float _wAddCooling;

	public static float _wAddBulletSize;
	public static float _wAddBulletImpact;
    public static float _wAddBaseCooling;
    public static float _wAddFireHeat;
    public static float _wAddFireUsage;

    public static float _wAddPowCoe;
	public static float _wAddSpdCoe;
	public static float _wAddWeightCoe;
	public static float _wAddTimeCoe;
	public static int _wAddHomingHalf;
	public static int _wAddHomingFull;

	public static float _wAddBaseBulletSize;
	public static float _wAddBaseSpd;
	public static float _wAddBaseBulletWeight;
    #endregion

    #region about player machine data
    public static string _machineNameMain = "CRITERIA - Type01";
    public static string _machineNameSub = "CRITERIA - Type02";
    public static string _partsCodeMain = "T1800301MVPREDALT2250102MVPREDALT1350102MVPREDALEDALEDALA1200203MVPREDALEDALT0600204MVPREDALEDALT3300601MVPREDALT1800301MVPREDALT1350102MVPREDALT2250102MVPREDALEDALEDALA2400203MVPREDALEDALT1200204MVPREDALEDALT0300601MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA2700201MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA0900201MVPREDALEDALEDALEDALS0000201MVPREDALS0000201MVPREDALS0000401MVPREDALS0000401MVPREDALEDALT0000602MVCDC1LDJ0900801MVCDC1LDA2850204C2LDT1950402MVPRC2LDJ2700801MVCDC1LDT1650402C2LDA0750205MVPRMVPRMVPREDALJ0001401MVCDC1LDB00002031000C2LDA0000202C3LDM0000401080B3070MVCDC1LDB18002010000MVPRC4LDM0000401080B3070MVCDC1LDB18002010000MVPRC5LDM0000401080B3070MVCDC1LDB18002010000MVPRMVPRMVPREDAL0101";
    public static string _partsCodeSub = "T1800301MVPREDALT2250102MVPREDALT1350102MVPREDALEDALEDALT0150403MVPREDALEDALT0600204MVPREDALEDALT3300601MVPREDALT1800301MVPREDALT1350102MVPREDALT2250102MVPREDALEDALEDALT3450403MVPREDALEDALT1200204MVPREDALEDALT0300601MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALJ3150801MVCDC1LDS0000301C2LDA0450206MVPRMVPREDALB09003010000MVPREDALT0900101MVPREDALEDALJ0450801MVCDC1LDA3150206C2LDS0000301MVPRMVPREDALEDALEDALEDALS0000201MVPREDALS0000201MVPREDALS0000401MVPREDALS0000401MVPREDALEDALJ0001401MVCDC1LDT1800401C3LDM0000401040N0000MVCDC1LDA0000602MVCDC1LDA0000601MVPRMVPRC4LDM0600401090N0000MVCDC1LDT0750602MVCDC1LDM1950401050N0000MVCDC1LDA3300205MVPRMVPRMVPRC5LDM3000401090N0000MVCDC1LDT2850602MVCDC2LDM1650401050N0000MVCDC1LDA0300204MVPRMVPRMVPRMVPRMVPREDALJ0001401MVCDC1LDB00002031000C2LDA0000202C3LDM0000401080B3070MVCDC1LDB18002010000MVPRC4LDM0000401080B3070MVCDC1LDB18002010000MVPRC5LDM0000401080B3070MVCDC1LDB18002010000MVPRMVPRMVPREDAL0101";
    public static string _wepRCodeMain = "C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public static string _wepLCodeMain = "C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public static string _wepRCodeSub = "C1LDA1950104C2LDA1650105C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000201MVCDC1LDF0000101MVPRMVPRC4LDG0000101MVCDC1LDJ0900701MVCDC1LDA0900201C2LDG0000501MVPRC2LDG1800102MVCDC1LDS1800101MVPRC3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public static string _wepLCodeSub = "C1LDA1950104C2LDA1650105C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000201MVCDC1LDF0000101MVPRMVPRC4LDG0000101MVCDC1LDJ0900701MVCDC1LDA0900201C2LDG0000501MVPRC2LDG1800102MVCDC1LDS1800101MVPRC3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public static string _colorMain = "100100100080080080040040040100085030020075100";
    public static string _colorSub = "100100100080080080040040040100085030020075100";
    #endregion

#region Load&Save player status
    public static void savePlayerData()
    {
		if(config._isGameSaving == true)
        {
            SaveData.SetInt("pLv",_currentGrade);
            SaveData.SetInt("pMoney",_currentMoney);

			if(_currentRating > 3000) _currentRating= 3000;
			else if(_currentRating < 500) _currentRating = 500;
			
			SaveData.SetInt("pRating",_currentRating);
        }
    }
    public static void loadPlayerData()
    {
        _currentGrade = SaveData.GetInt("pLv",1);
        _currentMoney = SaveData.GetInt("pMoney",0);
        _currentRating = SaveData.GetInt("pRating",1000);
    }
    public static void deletePlayerData()
    {
        SaveData.Remove("pLv");
        SaveData.Remove("pMoney");
        SaveData.Remove("pRating");
        _currentGrade = SaveData.GetInt("pLv",1);
        _currentMoney = SaveData.GetInt("pMoney",0);
        _currentRating = SaveData.GetInt("pRating",1000);
        SaveData.Remove("SBT");
        SaveData.Remove("RGP");
        SaveData.Remove("secret01");
        SaveData.Remove("secret02");
		SaveData.Remove("jkr");
		SaveData.Remove("acvSpd");
        SaveData.Remove("acvPastTime");
        SaveData.Remove("acvBreakCount");
        SaveData.Remove("chkAutoControl");
	}
#endregion

#region Load&Save single data
	public static void saveSingleData(bool isGp, string stage, int rank)
	{
		if(config._isGameSaving == true)
		{
			if(rank == 0 || rank >= 4) 
			{
				return;
			}

			int beforeRank = loadSingleData(isGp,stage);

			if(beforeRank > rank || beforeRank == 0)
			{
				if(isGp == true)
				{
					SaveData.SetInt("gp_"+stage, rank );
				}
				else
				{
					SaveData.SetInt("ur_"+stage, rank );
				}
			}
		}
	}
	public static int loadSingleData(bool isGp, string stage)
	{
		if(isGp == true)
		{
				return SaveData.GetInt("gp_"+stage, 0 );
		}
		else
		{
				return SaveData.GetInt("ur_"+stage, 0 );
		}
	}
	public static string loadSingleDataText(bool isGp, string stage)
	{
		string s = "[No Record]";
		int data = loadSingleData(isGp,stage);
		
		if(data == 1)
		{
			s = "[Record: 1st]";
		}
		else if(data == 2)
		{
			s = "[Record: 2nd]";
		}
		else if(data == 3)
		{
			s = "[Record: 3rd]";
		}

		return s;
	}
#endregion

#region Load&Save last player machine
	public static void saveLastPlayerMachine()
	{
		SaveData.SetString("lpd_name_main",_machineNameMain);
		SaveData.SetString("lpd_code_main",_partsCodeMain);
        SaveData.SetString("lpd_Lwep_main",_wepLCodeMain);
        SaveData.SetString("lpd_Rwep_main",_wepRCodeMain);
        SaveData.SetString("lpd_color_main",_colorMain);

		SaveData.SetString("lpd_name_sub",_machineNameSub);
		SaveData.SetString("lpd_code_sub",_partsCodeSub);
        SaveData.SetString("lpd_Lwep_sub",_wepLCodeSub);
        SaveData.SetString("lpd_Rwep_sub",_wepRCodeSub);
        SaveData.SetString("lpd_color_sub",_colorSub);
	}
    public static void loadLastPlayerMachine()
    {
		if(SaveData.GetString("lpd_name_main", string.Empty) == string.Empty)
		{
			Debug.Log("Not set last machine data.");
			return;
		}
		
		_machineNameMain = SaveData.GetString("lpd_name_main", string.Empty);
		_partsCodeMain = SaveData.GetString("lpd_code_main", string.Empty);
		_wepLCodeMain = SaveData.GetString("lpd_Lwep_main", string.Empty);
		_wepRCodeMain = SaveData.GetString("lpd_Rwep_main", string.Empty);
        _colorMain = SaveData.GetString("lpd_color_main", string.Empty);

		_machineNameSub = SaveData.GetString("lpd_name_sub", string.Empty);
		_partsCodeSub = SaveData.GetString("lpd_code_sub", string.Empty);
		_wepLCodeSub = SaveData.GetString("lpd_Lwep_sub", string.Empty);
		_wepRCodeSub = SaveData.GetString("lpd_Rwep_sub", string.Empty);
        _colorSub = SaveData.GetString("lpd_color_sub", string.Empty);
	}
#endregion
	
#region Deleted player data

	public static void deleteAllSingleData()
	{
        for (int i = 1; i <= 10; i++)
        {
            SaveData.Remove("gp_" + i+"_1");

            for (int j = 1; j <= 4; j++)
            {
                SaveData.Remove("ur_" + i + "_" + j);
            }
        }
	}
#endregion

#region check about completed value
	public static int checkPlayableClass(bool isGp)
	{
        int i, j, n = 0;
        int tmpClassValue = 0;

		for (i = 1; i <= 10; i++)
        {
			if(isGp == true)
            {
                tmpClassValue = SaveData.GetInt("gp_" + i + "_1", 0);
				if (tmpClassValue == 1)
				{
					tmpClassValue = 3;
				}
				else if (tmpClassValue == 3)
				{
					tmpClassValue = 1;
				}
				else if (tmpClassValue >= 4)
				{
					tmpClassValue = 0;
				}
				n += tmpClassValue;
			}
			else
			{
                for (j = 1; j <= 4; j++)
				{
					tmpClassValue = SaveData.GetInt("ur_"+i+"_"+j,0);
						if (tmpClassValue == 1)
						{
							tmpClassValue = 3;
						}
						else if (tmpClassValue == 3)
						{
							tmpClassValue = 1;
						}
						else if (tmpClassValue >= 4)
						{
							tmpClassValue = 0;
						}
						n += tmpClassValue;
				}
			}
		}
		return n;
	}
	public static bool checkSecretParts01()
	{
		if(SaveData.GetInt("ur_1_4",0) != 1)
		{
            return false;
		}

		if(SaveData.GetInt("gp_2_1",0) != 1)
		{
            return false;
		}

		if(config._keepSecret == true) 
		{
			return false;
		}
		else
		{
            SaveData.SetInt("secret01", 1);
			return true;
		}
	}
	public static bool checkSecretParts02()
	{
		if(_acvBreakCount < 333)
		{
			return false;
		}
		
		if(config._keepSecret == true) 
		{
			return false;
		}
		else
		{
			SaveData.SetInt("secret02", 1);
			return true;
		}
	}
	public static bool checkExrace()
	{
		if(checkPlayableClass(false) < 104)
		{
			return false;
		}
		
		if(checkPlayableClass(true) < 27)
		{
			return false;
		}
		
		if(config._keepSecret == true) 
		{
			return false;
		}
		else
		{
			SaveData.SetInt("exrace", 1);
			return true;
		}
	}
	public static bool checkSecretJkr()
	{
		if(SaveData.GetInt("ur_10_4",0) != 1)
		{
			return false;
		}
		
		if(config._keepSecret == true) 
		{
			return false;
		}
		else
		{
			SaveData.SetInt("jkr",1);
			return true;
		}
	}
    #endregion

    #region achivement data
    public static float _acvMaxSpeed;
    public static float _acvDesignPastTime;
    public static int _acvBreakCount;
	public static void saveAcvData()
	{
		if(config._isGameSaving == true)
		{
			SaveData.SetString("acvSpd", _acvMaxSpeed.ToString("f0"));
			SaveData.SetString("acvPastTime", _acvDesignPastTime.ToString("f0"));
			SaveData.SetInt("acvBreakCount", _acvBreakCount);
		}
	}
	public static void loadAcvData()
	{
		_acvMaxSpeed = float.Parse(SaveData.GetString("acvSpd", "0"));
		_acvDesignPastTime = float.Parse(SaveData.GetString("acvPastTime", "0"));
		_acvBreakCount = SaveData.GetInt("acvBreakCount", 0);
	}
    #endregion

}
