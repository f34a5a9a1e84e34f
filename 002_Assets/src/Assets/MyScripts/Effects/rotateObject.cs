/*
 * Spins the target transform about its local axes at per-axis speeds in degrees per second. X uses
 * Vector3.left, so a positive speed turns the opposite way from +X.
 */
using UnityEngine;

public class rotateObject : MonoBehaviour
{
	[SerializeField]private bool _rotateX;
	[SerializeField]private float _spdX;
	[SerializeField]private bool _rotateY;
	[SerializeField]private float _spdY;
	[SerializeField]private bool _rotateZ;
	[SerializeField]private float _spdZ;
	public Transform _targetTransform;

	void Update()
	{
		if(_rotateX) {
			_targetTransform.Rotate(Vector3.left * Time.deltaTime * _spdX, Space.Self);
		}
		if(_rotateY) {
			_targetTransform.Rotate(Vector3.up * Time.deltaTime * _spdY, Space.Self);
		}
		if(_rotateZ) {
			_targetTransform.Rotate(Vector3.forward * Time.deltaTime * _spdZ, Space.Self);
		}
	}
}
