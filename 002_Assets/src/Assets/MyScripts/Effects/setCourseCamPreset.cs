/*
 * Applies a camera look for each course at startup. Start reads the global course number and calls
 * one preset, which sets eye adaptation and, except on course 1, color grading. The preset then
 * activates one course particle object. Numbers outside 1–6 leave the grading and particles
 * unchanged.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class setCourseCamPreset : MonoBehaviour {

	public TonemappingColorGrading _grading;
	public GameObject[] _corseParticle;


	void Start()
	{
		if(commonVariables._currentCourseNumber == 1) {
			setCourse01();
		}
		else if(commonVariables._currentCourseNumber == 2) {
			setCourse02();
		}
		else if(commonVariables._currentCourseNumber == 3) {
			setCourse03();
		}
		else if(commonVariables._currentCourseNumber == 4) {
			setCourse04();
		}
		else if(commonVariables._currentCourseNumber == 5) {
			setCourse05();
		}
		else if(commonVariables._currentCourseNumber == 6) {
			setCourse06();
		}
	}


	private void setCourse01()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		aa.middleGrey = 0.04f;
		// Course 1 changes no color grading and keeps whatever grading the component already had.
		aa.min = -2f;
		aa.max = 2f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		// This only guards an empty array; a non-empty array needs index 1 for course 2 and index
		// 2 for courses 4 and 5.
		if(_corseParticle.Length != 0) {
			_corseParticle[0].SetActive(true);
		}
	}

	private void setCourse02()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		// Course 2 has the brightest middle grey and is the only course using particle slot 1.
		aa.middleGrey = 0.15f;
		aa.min = -2f;
		aa.max = 2f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		TonemappingColorGrading.ColorGradingSettings cc = _grading.colorGrading;
		cc.basics.saturation = 1.15f;
		cc.basics.value = 1.05f;
		_grading.colorGrading = cc;

		if(_corseParticle.Length != 0) {
			_corseParticle[1].SetActive(true);
		}
	}

	private void setCourse03()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		aa.middleGrey = 0.09f;
		// Courses 3 and 4 narrow the adaptation range to -1..1.
		aa.min = -1f;
		aa.max = 1f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		TonemappingColorGrading.ColorGradingSettings cc = _grading.colorGrading;
		cc.basics.saturation = 1.1f;
		cc.basics.value = 1.05f;
		_grading.colorGrading = cc;

		if(_corseParticle.Length != 0) {
			_corseParticle[0].SetActive(true);
		}
	}

	private void setCourse04()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		aa.middleGrey = 0.1f;
		aa.min = -1f;
		aa.max = 1f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		TonemappingColorGrading.ColorGradingSettings cc = _grading.colorGrading;
		cc.basics.saturation = 1.1f;
		cc.basics.value = 1.05f;
		// Only course 4 also sets contrast, gain and gamma.
		cc.basics.contrast = 1.05f;
		cc.basics.gain = 1;
		cc.basics.gamma = 1;
		_grading.colorGrading = cc;

		if(_corseParticle.Length != 0) {
			_corseParticle[2].SetActive(true);
		}
	}

	private void setCourse05()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		aa.middleGrey = 0.04f;
		aa.min = -2f;
		aa.max = 2f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		TonemappingColorGrading.ColorGradingSettings cc = _grading.colorGrading;
		cc.basics.saturation = 1.1f;
		cc.basics.value = 1.05f;
		_grading.colorGrading = cc;

		if(_corseParticle.Length != 0) {
			_corseParticle[2].SetActive(true);
		}
	}

	private void setCourse06()
	{
		// ヒストグラムを鍵とするアイアダプテーションの明るさ値範囲
		TonemappingColorGrading.EyeAdaptationSettings aa = _grading.eyeAdaptation;
		// Course 6 has the lowest middle grey and the highest saturation.
		aa.middleGrey = 0.03f;
		aa.min = -2f;
		aa.max = 2f;
		aa.speed = 1.5f;  //アイアダプテーションの明暗順応速度
		_grading.eyeAdaptation = aa;

		TonemappingColorGrading.ColorGradingSettings cc = _grading.colorGrading;
		cc.basics.saturation = 1.2f;
		cc.basics.value = 1.0f;
		_grading.colorGrading = cc;

		if(_corseParticle.Length != 0) {
			_corseParticle[0].SetActive(true);
		}
	}
}
