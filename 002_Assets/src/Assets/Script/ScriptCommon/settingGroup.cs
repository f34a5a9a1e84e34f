/*
 * Drives an in-game settings menu: it reads the static `config` values, shows them as localized
 * text in UI labels, and lets left/right button handlers step each option within fixed bounds.
 * Label text comes from `_charMaster`, a string table chosen by `config._language`. `Start` must
 * pick that table before `defaultSettings` repaints every label. Most handlers write straight to
 * `config` and some also change Unity's quality or audio at once. Resolution and window mode are
 * kept only in this component until `gApplyResolution`. `saveSettings` writes `config` to
 * PlayerPrefs, then repaints so a changed language takes effect.
 */
using UnityEngine;

public class settingGroup : MonoBehaviour {

    public UIButton _gTab01Btn;
    public UIButton _gTab02Btn;

    public GameObject _gTab01Inner;
    public GameObject _gTab02Inner;

    /// <summary>
    /// Shows base quality on the first tab; `_gT02C01value` shows the same value on the second tab,
    /// and both are always written together.
    /// </summary>
    public UILabel _gT01C01value;

    public UILabel _gT02C01value;
    public UILabel _gT02C02value;
    public UILabel _gT02C03value;
    public UILabel _gT02C04value;
    public UILabel _gT02C05value;
    public UILabel _gT02C06value;
    public UILabel _gT02C07value;
    public UILabel _gT02C08value;

    /// <summary>
    /// Starts at 0 and becomes 2 or 1 once either tab is switched, so base-quality presets spill
    /// into the detailed options only while it is still 0.
    /// </summary>
    private int _gCurrentSelect;

    public UILabel _gResLabel;
    public UILabel _gWinLabel;
    /// <summary>
    /// True means windowed; `gApplyResolution` passes the negation as Unity's full-screen flag.
    /// </summary>
    private bool _gWinCurrentMode;
    /// <summary>
    /// Index into `_resoList`, or -1 when the screen width matches no row.
    /// </summary>
    private int _gResCurrentSize;
    /// <summary>
    /// Index of the row whose width equals the display's current resolution; it stays 0 if none
    /// match, and `gResRight` never goes to a smaller index than this.
    /// </summary>
    private int _gResMaxSize;

    public UILabel _sC01value;
    public UILabel _sC02value;
    public UILabel _sC03value;
    public UILabel _mC01value;
    public UILabel _mC02value;
    public UILabel _mC03value;
    public UILabel _mC04value;

    /// <summary>
    /// Slots as the code uses them: 0/1 on/off, 2–4 quality from high to low, 5 full screen, 6
    /// window, 10–14 language names in `config._language` order, 15 FXAA, 16/17 strong/weak, 18/19
    /// for the simple-effects option on/off.
    /// </summary>
    string[] _charMaster;
    
    string[] _charJP = { "あり", "なし", "きれい", "標準", "シンプル", "フルスクリーン", "ウインドウ","","","","日本語",
                        "English","繁體中文", "简体字", "한국","FXAA","強","弱","あり","なし"};
    string[] _charEN = { "Enabled", "Disabled", "Beautiful","Good","Simple","Full screen","Window","","","",
                        "日本語","English", "繁體中文","简体字","한국","FXAA","Strong","Weak","Simple","Complex"};
    string[] _charChT = { "啟用", "停用", "優質", "良好", "簡化", "全屏", "窗口", "", "", "",
                        "日本語", "English", "繁體中文", "简体字", "한국", "FXAA", "強", "弱", "啟用", "停用"};
    string[] _charChS = { "启用", "停用", "优质", "良好", "简化", "全屏", "窗口", "", "", "",
                        "日本語", "English", "繁體中文", "简体字", "한국", "FXAA", "強", "弱", "启用", "停用"};
    string[] _charKr = { "Enabled", "Disabled", "Beautiful","Good","Simple","Full screen","Window","","","",
                        "日本語","English", "繁體中文","简体字","한국","FXAA","강","약","Simple","Complex"};

    /// <summary>
    /// Rows are {width, height}, ordered from largest to smallest, so a lower index means a higher
    /// resolution.
    /// </summary>
    int[,] _resoList = {
                           {3840,2160},{3200,1800},{2560,1440},{2048,1152},{1920,1080},{1600,900},
                           {1440,810},{1366,768},{1280,720},{1136,640},{1024,576}
                        };

	// Use this for initialization
	void Start () {
        // The first tab is the one shown at start, so its button is disabled.
        _gLockTab01();

        //screen settings
        if (Screen.fullScreen)
        {
            _gWinCurrentMode = false;
        }
        else
        {
            _gWinCurrentMode = true;
        }

        _gResCurrentSize = -1;
        // Only widths are compared. Example: a 1920-wide window on a 2560-wide display gives
        // current index 4 and max index 2.
        for (int i = 0; i < _resoList.GetLength(0); i++)
        {
            if(Screen.width == _resoList[i,0])
            {
                _gResCurrentSize = i;
            }

            if(Screen.currentResolution.width == _resoList[i,0])
            {
                _gResMaxSize = i;
            }
        }

        if(config._language == 0)
        {
            _charMaster = _charJP;
        }
        else if(config._language == 1)
        {
            _charMaster = _charEN;
        }
        else if (config._language == 2)
        {
            _charMaster = _charChT;
        }
        else if (config._language == 3)
        {
            _charMaster = _charChS;
        }
        else if (config._language == 4)
        {
            _charMaster = _charKr;
        }

        // Must come after the table selection above, because it indexes `_charMaster`.
        defaultSettings();
	}

    /// <summary>
    /// Keeps `_charMaster` in step with `config._language` every frame, but labels only change to
    /// the new language when `defaultSettings` runs again, such as after `saveSettings`.
    /// </summary>
    void Update()
    {
        if(config._language == 0)
        {
            _charMaster = _charJP;
        }
        else if (config._language == 1)
        {
            _charMaster = _charEN;
        }
        else if (config._language == 2)
        {
            _charMaster = _charChT;
        }
        else if (config._language == 3)
        {
            _charMaster = _charChS;
        }
        else if (config._language == 4)
        {
            _charMaster = _charKr;
        }
    }

    /// <summary>
    /// Repaints every label from the current `config` values and sets the localization language.
    /// The first call in the process also plays the welcome voice.
    /// </summary>
    void defaultSettings()
    {
        if(config._language == 0)
        {
            Localization.language = "Japanese";
        }
        else if(config._language == 1)
        {
            Localization.language = "English";
        }
        else if (config._language == 2)
        {
            Localization.language = "ChinaT";
        }
        else if (config._language == 3)
        {
            Localization.language = "ChinaS";
        }
        else if (config._language == 4)
        {
            Localization.language = "Korean";
        }

        // An unlisted size is shown as the actual screen dimensions.
        if(_gResCurrentSize == -1)
        {
            _gResLabel.text = Screen.width + "*" + Screen.height;
        }
        else
        {
            _gResLabel.text = _resoList[_gResCurrentSize, 0] + "*" + _resoList[_gResCurrentSize, 1];
        }

        if (Screen.fullScreen)
        {
            _gWinLabel.text = _charMaster[5];
        }
        else
        {
            _gWinLabel.text = _charMaster[6];
        }

        //graphic settings
        _gT01C01value.text = _charMaster[4 - config._gBaseQuality];
        // `4 - quality` maps 2→slot 2, 1→slot 3, 0→slot 4, so higher quality shows a better tier
        // name.
        _gT02C01value.text = _charMaster[4 - config._gBaseQuality];

        // Blur 2 shows the top tier, 1 the lowest tier and 0 disabled. Any other value leaves the
        // label as it was.
        if (config._gMotionBlur == 2)
        {
            _gT02C02value.text = _charMaster[2];
        }
        else if(config._gMotionBlur == 1)
        {
            _gT02C02value.text = _charMaster[4];
        }
        else if(config._gMotionBlur == 0)
        {
            _gT02C02value.text = _charMaster[1];
        }

        if(config._gSSAO)
        {
            _gT02C03value.text = _charMaster[0];
        }
        else
        {
            _gT02C03value.text = _charMaster[1];
        }

        // Unlike motion blur, any value other than 1 or 2 shows as disabled.
        if(config._gShadow == 2)
        {
            _gT02C04value.text = _charMaster[2];
        }
        else if (config._gShadow == 1)
        {
            _gT02C04value.text = _charMaster[4];
        }
        else
        {
            _gT02C04value.text = _charMaster[1];
        }

        if (config._gAntialias)
        {
            _gT02C05value.text = _charMaster[15];
        }
        else
        {
            _gT02C05value.text = _charMaster[1];
        }

        if(config._gAlwaysSimple)
        {
            _gT02C06value.text = _charMaster[18];
        }
        else
        {
            _gT02C06value.text = _charMaster[19];
        }

        if(config._gBreakEffects)
        {
            _gT02C07value.text = _charMaster[0];
        }
        else
        {
            _gT02C07value.text = _charMaster[1];
        }

        if(config._gLightEffects)
        {
            _gT02C08value.text = _charMaster[16];
        }
        else
        {
            _gT02C08value.text = _charMaster[17];
        }

        //sound settings
        _sC01value.text = config._sBGMvol.ToString();
        _sC02value.text = config._sSEvol.ToString();
        _sC03value.text = config._sVOICEvol.ToString();

        //misc settings
        _mC01value.text = _charMaster[10 + config._language];
        // Only types 1 and 2 have text; any other value leaves the label unchanged.
        if(config._uiType == 1)
        {
            _mC03value.text = "type-01(Small)";
        }
        else if(config._uiType == 2)
        {
            _mC03value.text = "type-02(Large)";
        }

        // -1 means no voice, 0 is labeled EN and every other number JP.
        if(config._voiceType == -1)
        {
            _mC02value.text = "No voice";
        }
        else if(config._voiceType == 0)
        {
            _mC02value.text = config._voiceType.ToString() + " (EN)";
        }
        else
        {
            _mC02value.text = config._voiceType.ToString() + " (JP)";
        }

        if(config._forcefeedback)
        {
            _mC04value.text = _charMaster[0];   //ch_enable
        }
        else
        {
            _mC04value.text = _charMaster[1];
        }

        // The static flag makes the welcome voice (clip 19) play once per run, not on every
        // repaint.
        if(!commonVariables._welcomeVoiceOnce)
        {
            commonVariables._welcomeVoiceOnce = true;
            SoundManager.Instance.PlayVoice(config._voiceType, 19);
        }
    }

    /// <summary>
    /// Booleans are stored as 0/1 ints. Resolution and window mode are not part of what is saved
    /// here. The repaint after saving applies any language change to both `Localization` and the
    /// labels.
    /// </summary>
    public void saveSettings()
    {
        PlayerPrefs.SetInt("cfgLang",config._language);
        PlayerPrefs.SetInt("cfgVoiceType",config._voiceType);
        PlayerPrefs.SetInt("cfgUi",config._uiType);

        PlayerPrefs.SetInt("cfgBaseQuality",config._gBaseQuality);
        PlayerPrefs.SetInt("cfgBlur", config._gMotionBlur);
        PlayerPrefs.SetInt("cfgAntialias", System.Convert.ToInt32(config._gAntialias));
        PlayerPrefs.SetInt("cfgSsao", System.Convert.ToInt32(config._gSSAO));
        PlayerPrefs.SetInt("cfgShadow", config._gShadow);
        PlayerPrefs.SetInt("cfgSeff",System.Convert.ToInt32(config._gAlwaysSimple));
        PlayerPrefs.SetInt("cfgBeff",System.Convert.ToInt32(config._gBreakEffects));
        PlayerPrefs.SetInt("cfgLight",System.Convert.ToInt32(config._gLightEffects));

        PlayerPrefs.SetInt("cfgBgm",config._sBGMvol);
        PlayerPrefs.SetInt("cfgSe",config._sSEvol);
        PlayerPrefs.SetInt("cfgVoice",config._sVOICEvol);

        PlayerPrefs.SetInt("cfgVib",System.Convert.ToInt32(config._forcefeedback));

        defaultSettings();

        SoundManager.Instance.PlayVoice(config._voiceType, 20);
    }

    public void gSwitchTab01()
    {
        _gTab01Inner.SetActive(true);
        _gTab02Inner.SetActive(false);

        _gLockTab01();

        // A non-zero value turns off the preset cascade in the base-quality handlers.
        _gCurrentSelect = 2;
    }

    public void gSwitchTab02()
    {
        _gTab01Inner.SetActive(false);
        _gTab02Inner.SetActive(true);

        _gLockTab02();

        _gCurrentSelect = 1;
    }

    /// <summary>
    /// Steps base quality down 2→1→0 and moves Unity's quality level down one step each time. At 0
    /// it does nothing except play the click. While `_gCurrentSelect` is 0 it also overwrites the
    /// detailed options with that tier's preset.
    /// </summary>
    public void gT01C01left()
    {
        if (config._gBaseQuality == 2)
        {
            config._gBaseQuality--;
            _gT01C01value.text = _charMaster[3];
            _gT02C01value.text = _charMaster[3];

            QualitySettings.DecreaseLevel();

            // Middle preset: simple effects on, break effects on, medium shadows, no SSAO, blur 2,
            // antialiasing on.
            if(_gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = true;
                config._gShadow = 1;
                config._gSSAO = false;
                config._gMotionBlur = 2;
                config._gAntialias = true;
                QualitySettings.shadowResolution = ShadowResolution.Medium;
                _gT02C06value.text = _charMaster[18];
                _gT02C07value.text = _charMaster[0];
                _gT02C04value.text = _charMaster[4];
                _gT02C03value.text = _charMaster[1];
                _gT02C02value.text = _charMaster[2];
                _gT02C05value.text = _charMaster[15];
            }
        }
        else if(config._gBaseQuality == 1)
        {
            config._gBaseQuality--;
            _gT01C01value.text = _charMaster[4];
            _gT02C01value.text = _charMaster[4];

            QualitySettings.DecreaseLevel();

            // Lowest preset: every detailed option off or at its lowest, with low shadow
            // resolution.
            if (_gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = false;
                config._gShadow = 0;
                config._gSSAO = false;
                config._gMotionBlur = 0;
                config._gAntialias = false;
                QualitySettings.shadowResolution = ShadowResolution.Low;
                _gT02C06value.text = _charMaster[18];
                _gT02C07value.text = _charMaster[1];
                _gT02C04value.text = _charMaster[1];
                _gT02C03value.text = _charMaster[1];
                _gT02C02value.text = _charMaster[1];
                _gT02C05value.text = _charMaster[1];
            }
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Mirror of `gT01C01left`: steps 0→1→2, raises Unity's quality level, and at tier 2 applies
    /// the full preset with SSAO, high shadows and simple effects off.
    /// </summary>
    public void gT01C01right()
    {
        if (config._gBaseQuality == 0)
        {
            config._gBaseQuality++;
            _gT01C01value.text = _charMaster[3];
            _gT02C01value.text = _charMaster[3];
            QualitySettings.IncreaseLevel();

            if (_gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = true;
                config._gShadow = 1;
                config._gSSAO = false;
                config._gMotionBlur = 2;
                config._gAntialias = true;
                QualitySettings.shadowResolution = ShadowResolution.Medium;
                _gT02C06value.text = _charMaster[18];
                _gT02C07value.text = _charMaster[0];
                _gT02C04value.text = _charMaster[4];
                _gT02C03value.text = _charMaster[1];
                _gT02C02value.text = _charMaster[2];
                _gT02C05value.text = _charMaster[15];
            }
        }
        else if (config._gBaseQuality == 1)
        {
            config._gBaseQuality++;
            _gT01C01value.text = _charMaster[2];
            _gT02C01value.text = _charMaster[2];
            QualitySettings.IncreaseLevel();

            if (_gCurrentSelect == 0)
            {
                config._gAlwaysSimple = false;
                config._gBreakEffects = true;
                config._gShadow = 2;
                config._gSSAO = true;
                config._gMotionBlur = 2;
                config._gAntialias = true;
                QualitySettings.shadowResolution = ShadowResolution.High;
                _gT02C06value.text = _charMaster[19];
                _gT02C07value.text = _charMaster[0];
                _gT02C04value.text = _charMaster[2];
                _gT02C03value.text = _charMaster[0];
                _gT02C02value.text = _charMaster[2];
                _gT02C05value.text = _charMaster[15];
            }
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Motion blur steps within 0..2; only `config` and the label change here.
    /// </summary>
    public void gT02C02left()
    {
        if (config._gMotionBlur == 2)
        {
            config._gMotionBlur--;
            _gT02C02value.text = _charMaster[4];
        }
        else if(config._gMotionBlur == 1)
        {
            config._gMotionBlur--;
            _gT02C02value.text = _charMaster[1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C02right()
    {
        if(config._gMotionBlur == 0)
        {
            config._gMotionBlur++;
            _gT02C02value.text = _charMaster[4];
        }
        else if(config._gMotionBlur == 1)
        {
            config._gMotionBlur++;
            _gT02C02value.text = _charMaster[2];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C03left()
    {
        if (config._gSSAO)
        {
            config._gSSAO = false;
            _gT02C03value.text = _charMaster[1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C03right()
    {
        if (!config._gSSAO)
        {
            config._gSSAO = true;
            _gT02C03value.text = _charMaster[0];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Shadow steps 2→1→0 and sets Unity's shadow resolution right away: 1 is medium, 0 is low.
    /// </summary>
    public void gT02C04left()
    {
        if (config._gShadow == 2)
        {
            config._gShadow--;
            _gT02C04value.text = _charMaster[4];
            QualitySettings.shadowResolution = ShadowResolution.Medium;
        }
        else if(config._gShadow == 1)
        {
            config._gShadow--;
            _gT02C04value.text = _charMaster[1];
            QualitySettings.shadowResolution = ShadowResolution.Low;
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Shadow steps 0→1→2, setting medium then high shadow resolution right away.
    /// </summary>
    public void gT02C04right()
    {
        if (config._gShadow == 0)
        {
            config._gShadow++;
            _gT02C04value.text = _charMaster[4];
            QualitySettings.shadowResolution = ShadowResolution.Medium;
        }
        else if(config._gShadow == 1)
        {
            config._gShadow++;
            _gT02C04value.text = _charMaster[2];
            QualitySettings.shadowResolution = ShadowResolution.High;
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Antialiasing on is shown as the FXAA slot, not the generic enabled slot.
    /// </summary>
    public void gT02C05left()
    {
        if (config._gAntialias)
        {
            config._gAntialias = false;
            _gT02C05value.text = _charMaster[1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C05right()
    {
        if (!config._gAntialias)
        {
            config._gAntialias = true;
            _gT02C05value.text = _charMaster[15];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Left turns the option off (slot 19) and right turns it on (slot 18). Pressing toward a side
    /// already set only plays the click.
    /// </summary>
    public void gT02C06left()
    {
        if (config._gAlwaysSimple)
        {
            config._gAlwaysSimple = false;
            _gT02C06value.text = _charMaster[19];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C06right()
    {
        if(!config._gAlwaysSimple)
        {
            config._gAlwaysSimple = true;
            _gT02C06value.text = _charMaster[18];
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Break effects use the plain on/off slots 0 and 1.
    /// </summary>
    public void gT02C07left()
    {
        if (config._gBreakEffects)
        {
            config._gBreakEffects = false;
            _gT02C07value.text = _charMaster[1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C07right()
    {
        if(!config._gBreakEffects)
        {
            config._gBreakEffects = true;
            _gT02C07value.text = _charMaster[0];
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Light effects use the strong/weak slots rather than on/off.
    /// </summary>
    public void gT02C08left()
    {
        if (config._gLightEffects)
        {
            config._gLightEffects = false;
            _gT02C08value.text = _charMaster[17];
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C08right()
    {
        if(!config._gLightEffects)
        {
            config._gLightEffects = true;
            _gT02C08value.text = _charMaster[16];
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Left moves to a smaller resolution, meaning a higher index, and stops at the last row
    /// (1024*576).
    /// </summary>
    public void gResLeft()
    {
        // From an unlisted size, it first finds the largest row not wider than the screen.
        // Example: max index 4 (1920) and screen width 1700 start at 3, advance to 4 because 1920
        // > 1700, stop because 1600 is not, then the step below moves to 5 (1600*900).
        if(_gResCurrentSize == -1)
        {
            _gResCurrentSize = _gResMaxSize - 1;
            while(_gResCurrentSize < (_resoList.GetLength(0) - 2) && _resoList[_gResCurrentSize + 1, 0] > Screen.width)
            {
                _gResCurrentSize++;
            }
        }
        if(_gResCurrentSize < (_resoList.GetLength(0) - 1))
        {
            _gResCurrentSize++;
            _gResLabel.text = _resoList[_gResCurrentSize, 0] + "*" + _resoList[_gResCurrentSize, 1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Right moves to a larger resolution but never past the display's own row. At -1 the condition
    /// is false, so nothing changes.
    /// </summary>
    public void gResRight()
    {
        if(_gResCurrentSize > _gResMaxSize)
        {
            _gResCurrentSize--;
            _gResLabel.text = _resoList[_gResCurrentSize, 0] + "*" + _resoList[_gResCurrentSize, 1];
        }
        else
        {
            //no change
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Only records windowed mode and updates the label; the screen changes in `gApplyResolution`.
    /// </summary>
    public void gWinLeft()
    {
        _gWinCurrentMode = true;
        _gWinLabel.text = _charMaster[6];

        SoundManager.Instance.PlaySE(3);
    }

    public void gWinRight()
    {
        _gWinCurrentMode = false;
        _gWinLabel.text = _charMaster[5];

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// With an unlisted size only the full-screen flag changes and the current dimensions are kept.
    /// </summary>
    public void gApplyResolution()
    {
        if (_gResCurrentSize == -1)
        {
            Screen.SetResolution(Screen.width, Screen.height, !_gWinCurrentMode);
            return;
        }
        Screen.SetResolution(_resoList[_gResCurrentSize,0],_resoList[_gResCurrentSize,1],!_gWinCurrentMode);
    }

    /// <summary>
    /// Disables the active tab's button so it can't be chosen again and enables the other one.
    /// </summary>
    void _gLockTab01()
    {
        _gTab01Btn.isEnabled = false;
        _gTab02Btn.isEnabled = true;
    }

    void _gLockTab02()
    {
        _gTab02Btn.isEnabled = false;
        _gTab01Btn.isEnabled = true;
    }

    /// <summary>
    /// Volumes range 0..10. BGM and voice scale by 0.1 (7 → 0.7), and SE by 0.08, so SE peaks at
    /// 0.8.
    /// </summary>
    public void sC01left()
    {
        if (config._sBGMvol != 0)
        {
            config._sBGMvol--;
            _sC01value.text = config._sBGMvol.ToString();

            SoundManager.Instance.volume.BGM = config._sBGMvol * 0.1f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void sC01right()
    {
        if(config._sBGMvol != 10)
        {
            config._sBGMvol++;
            _sC01value.text = config._sBGMvol.ToString();

            SoundManager.Instance.volume.BGM = config._sBGMvol * 0.1f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void sC02left()
    {
        if (config._sSEvol != 0)
        {
            config._sSEvol--;
            _sC02value.text = config._sSEvol.ToString();

            SoundManager.Instance.volume.SE = config._sSEvol * 0.08f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void sC02right()
    {
        if (config._sSEvol != 10)
        {
            config._sSEvol++;
            _sC02value.text = config._sSEvol.ToString();

            SoundManager.Instance.volume.SE = config._sSEvol * 0.08f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void sC03left()
    {
        if (config._sVOICEvol != 0)
        {
            config._sVOICEvol--;
            _sC03value.text = config._sVOICEvol.ToString();

            SoundManager.Instance.volume.Voice = config._sVOICEvol * 0.1f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void sC03right()
    {
        if (config._sVOICEvol != 10)
        {
            config._sVOICEvol++;
            _sC03value.text = config._sVOICEvol.ToString();

            SoundManager.Instance.volume.Voice = config._sVOICEvol * 0.1f;
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Changes `config._language` within 0..4. The label uses the current table, whose
    /// language-name slots match across all tables; the rest of the UI switches language on the
    /// next `defaultSettings`.
    /// </summary>
    public void mC01left()
    {
        if(config._language != 0)
        {
            config._language--;
            _mC01value.text = _charMaster[10 + config._language];
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    public void mC01right()
    {
        if(config._language != 4)
        {
            config._language++;
            _mC01value.text = _charMaster[10 + config._language];
        }
        else
        {

        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Voice type ranges -1..11. Each change plays preview clip 2 with the new voice instead of the
    /// click sound, and pressing at a bound plays nothing.
    /// </summary>
    public void mC02left()
    {
        if(config._voiceType != -1)
        {
            config._voiceType--;

            if (config._voiceType == -1)
            {
                _mC02value.text = "No voice";
            }
            else if (config._voiceType == 0)
            {
                _mC02value.text = config._voiceType.ToString() + " (EN)";
            }
            else
            {
                _mC02value.text = config._voiceType.ToString() + " (JP)";
            }

            SoundManager.Instance.PlayVoice(config._voiceType, 2);
        }
        else
        {

        }
    }

    public void mC02right()
    {
        if (config._voiceType != 11)
        {
            config._voiceType++;

            if (config._voiceType == -1)
            {
                _mC02value.text = "No voice";
            }
            else if(config._voiceType == 0)
            {
                _mC02value.text = config._voiceType.ToString() + " (EN)";
            }
            else
            {
                _mC02value.text = config._voiceType.ToString() + " (JP)";
            }

            SoundManager.Instance.PlayVoice(config._voiceType, 2);
        }
        else
        {

        }
    }

    /// <summary>
    /// UI type toggles between 1 and 2.
    /// </summary>
    public void mC03left()
    {
        if(config._uiType == 2)
        {
            config._uiType--;

            _mC03value.text = "type-01(Small)";
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void mC03right()
    {
        if(config._uiType == 1)
        {
            config._uiType++;

            _mC03value.text = "type-02(Large)";
        }

        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Force feedback uses the plain on/off slots.
    /// </summary>
    public void mC04left()
    {
        if(config._forcefeedback)
        {
            config._forcefeedback = false;
            _mC04value.text = _charMaster[1];
        }

        SoundManager.Instance.PlaySE(3);
    }

    public void mC04Right()
    {
        if(!config._forcefeedback)
        {
            config._forcefeedback = true;
            _mC04value.text = _charMaster[0];
        }

        SoundManager.Instance.PlaySE(3);
    }
}
