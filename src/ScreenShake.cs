/*
 * Moves a main axis toward a target and shakes a child axis around its starting local position.
 * The component enables itself when Move or Shake starts and disables itself once neither motion
 * is left, so Update runs only while something moves. The shake's base position is read once, in
 * Start.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
	public Transform MainAxis;
	public Transform ShakeAxis;
	public float MoveSpeed = 10f;
	public float SnapDistance = 0.25f;
	private Vector3 _newPosition;
	private float _currentMoveSpeed;
	private bool _isShaking;
	private int _shakeCount;
	private float _shakeIntensity;
	private float _shakeSpeed;
	private float _baseX;
	private float _baseY;
	private Vector3 _nextShakePosition;

	public bool IsMoving
	{
		get;
		private set;
	}

	private void Start()
	{
		enabled = false;
		_baseX = ShakeAxis.localPosition.x;
		_baseY = ShakeAxis.localPosition.y;
	}

	private void Update()
	{
		if (IsMoving)
		{
			MainAxis.position = Vector3.MoveTowards(MainAxis.position, _newPosition, Time.deltaTime * _currentMoveSpeed);
            // Once closer than SnapDistance, the axis snaps to the target, and only the x and y
            // distance counts.
            if (Vector2.Distance(MainAxis.position, _newPosition) < SnapDistance)
			{
				MainAxis.position = _newPosition;
				IsMoving = false;
				if (!_isShaking)
				{
					enabled = false;
				}
			}
		}
		if (_isShaking)
		{
			ShakeAxis.localPosition = Vector3.MoveTowards(ShakeAxis.localPosition, _nextShakePosition, Time.deltaTime * _shakeSpeed);
			// A shake target counts as reached within a fifth of the intensity. Example:
			// Shake(0.5, 3, s) reaches a random offset within 0.1, and the count drops to 2, so it
			// picks another. At 1 the target becomes the base, and at 0 the axis snaps to the base
			// and shaking stops.
			if (Vector2.Distance(ShakeAxis.localPosition, _nextShakePosition) < _shakeIntensity / 5f)
			{
				_shakeCount--;
				if (_shakeCount <= 0)
				{
					_isShaking = false;
					ShakeAxis.localPosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);
					if (!IsMoving)
					{
						enabled = false;
					}
				}
				else if (_shakeCount <= 1)
				{
					_nextShakePosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);
				}
				else
				{
					DetermineNextShakePosition();
				}
			}
		}
	}

	public void Move(float x, float y, float speed = 0f)
	{
		if (speed > 0f)
		{
			_currentMoveSpeed = speed;
		}
		else
		{
			_currentMoveSpeed = MoveSpeed;
		}
		// The target is taken relative to this object's position but applied to MainAxis.
		_newPosition = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);
		IsMoving = true;
		enabled = true;
	}

	public void SetPosition(Vector2 position)
	{
		MainAxis.position = new Vector3(position.x, position.y, MainAxis.position.z);
	}

	public void Shake(float intensity, int shakes, float speed)
	{
		enabled = true;
		_isShaking = true;
		_shakeCount = shakes;
		_shakeIntensity = intensity;
		_shakeSpeed = speed;
		DetermineNextShakePosition();
	}

	private void DetermineNextShakePosition()
	{
		// Each offset is drawn separately in x and y within plus or minus the intensity around
		// local zero, not around the base.
		_nextShakePosition = new Vector3(Random.Range(-_shakeIntensity, _shakeIntensity), Random.Range(-_shakeIntensity, _shakeIntensity), ShakeAxis.localPosition.z);
	}
}
