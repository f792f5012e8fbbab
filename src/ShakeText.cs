/*
 * Shakes the object around its starting position with growing strength, or slides it left and then
 * snaps it back. Shake and MoveOut set flags that Update reads each frame, and shaking is checked
 * first. Reset puts the object back in place and clears both flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShakeText : MonoBehaviour 
{
	float currentLerpTime = 0;
	float currentSpeed = 0;

	float timeToShakeFor;
	float timeLeft = 0;
	private Vector3 originalPosition;
	private bool isShaking = false;
	private bool isMovingLeft = false;

	private float X_FREQUENCY = 40.0f;
	private float Y_FREQUENCY = 1000.0f;

	void Start () 
	{
		originalPosition = transform.position;
		Reset();
	}


	void Reset()
	{
		currentSpeed = timeToShakeFor = timeLeft = currentLerpTime = 0;
		transform.position = originalPosition;
		isShaking = isMovingLeft = false;
	}
	public void Shake(float time)
	{
		if(!isShaking)
		{
			isShaking = true;
			timeToShakeFor = timeLeft = time;
		}
	}
	public void Cancel()
	{
		if(!isMovingLeft)
		{
			Reset();
		}
	}
	public void MoveOut()
	{
		if(!isMovingLeft)
		{
			Reset();
			isMovingLeft = true;
		}
	}
	void Update() 
	{
		if(isShaking)
		{
		currentLerpTime += Time.deltaTime;
		float lerpTime = currentLerpTime/timeToShakeFor;
		// Squaring the progress makes the amplitude grow slowly at first. Halfway through,
		// lerpTime is 0.25, so the amplitude is 1.25; after the full time, Lerp clamps it at 5.
		lerpTime *= lerpTime;
		currentSpeed = Mathf.Lerp(0,5.0f,lerpTime);
		transform.position = new Vector3(originalPosition.x +currentSpeed * Mathf.Sin (Time.time * X_FREQUENCY), originalPosition.y +
			currentSpeed * Mathf.Sin (Time.time * Y_FREQUENCY), 0);

			timeLeft -= Time.deltaTime;
			if(timeLeft <0)
			{
				isShaking = false;
			}
		}
		else if(isMovingLeft)
		{
			transform.position = new Vector3(transform.position.x - Time.deltaTime * 222, transform.position.y, transform.position.z);
			// At 222 units per second, the object passes 220 units left after about one second,
			// and Reset snaps it back.
			if(transform.position.x <  originalPosition.x - 220)
			{

				Reset();
			}
		}
	}
}
