/*
 * Steps a material's main texture offset through _texCount equal horizontal frames, advancing one
 * frame each time _animationSpeed seconds pass.
 */
using UnityEngine;

public class animationTextureCtrl : MonoBehaviour {
	[SerializeField]
	private Material _targetMaterial;
	private Vector2 _currentOffset;
	private float _currentValue = 1f;
	private float _timer;
	[SerializeField]
	private float _animationSpeed = 1f;//アニメーションスピード(秒)
	[SerializeField]
	private int _texCount = 2;//テクスチャの分割数

	void Start () {
	}

	void Update () {
		_timer = _timer + Time.deltaTime;
		//変数
		if(_timer > _animationSpeed){
			_timer = 0;
			// Mathf.Repeat wraps into [0,1). With _texCount 2 and a start of 1, the offset goes
			// 0.5, 0, 0.5, and so on.
			_currentValue = Mathf.Repeat(_currentValue +  1f / _texCount, 1f);	
			_currentOffset = new Vector2(_currentValue, 1);
			_targetMaterial.SetTextureOffset("_MainTex", _currentOffset);
		}

	}


}
