/*
 * Spins its object each frame at a per-axis speed drawn once in Awake between the min and max
 * vectors, in degrees per second in the chosen Space; with _resetOnEnable, enabling restores the
 * rotation recorded in Awake.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	[SerializeField]
	private Vector3 _minSpeed;

	[SerializeField]
	private Vector3 _maxSpeed;

	[SerializeField]
	private Space _space;

	[SerializeField]
	private bool _resetOnEnable;

	private Quaternion _rotation;

	private Vector3 _speed;

	private void Awake()
	{
		_rotation = transform.rotation;
		_speed = new Vector3
		(
			Random.Range(_minSpeed.x, _maxSpeed.x),
			Random.Range(_minSpeed.y, _maxSpeed.y),
			Random.Range(_minSpeed.z, _maxSpeed.z)
		);
	}

	private void OnEnable()
	{
		if (_resetOnEnable)
			transform.rotation = _rotation;
	}

	private void Update()
	{
		transform.Rotate(_speed * Time.deltaTime, _space);
	}
}
