/*
 * Tilts and lifts a chair root and jitters this object's rotation after startShakeChair is called.
 * resetShakeChair eases the chair back, and it takes priority because Update tests the reset flag
 * first.
 */
using UnityEngine;

public class ControlChair : MonoBehaviour {

	Transform camTransform;
	
	Vector3 originPosition;
	Quaternion originRotation;
	
	float shake = 4f;
	
	float shake_decay;
	float shake_intensity;

	bool _StartChair;
	float _Power = 1.5f;
	
	// Use this for initialization
	void Start () {
		camTransform = transform;
		shake_intensity = .03f;
		shake_decay = 0.002f;
		originPosition = _RootChair.position;
		originRotation = transform.rotation;
	}
	
	public void startShakeChair(){
		_StartChair = true;
	}

	bool _ResetChair;
	public void resetShakeChair(){
		_StartChair = false;
		_ResetChair = true;
	}

	public Transform _RootChair;
	Quaternion _RotateTarget;
	float _TimeDelay;
	float _TargetAngle;

	// Update is called once per frame
	void Update () {
		if(_ResetChair){
			// Unwinds the pitch at 60 degrees per second, under half a second from the 25 degree
			// cap, while the position moves back by up to 0.5 units per frame.
			if(_TargetAngle > 0){
				_TargetAngle -= Time.deltaTime * 60f;
			}else {
				_TargetAngle = 0;
			}
			transform.localRotation = Quaternion.identity;
			_RootChair.eulerAngles = new Vector3(_TargetAngle,0,0);
			_RootChair.position = Vector3.MoveTowards(_RootChair.position,originPosition,0.5f);

		}else if(_StartChair){
			if(_TargetAngle < 25){
				_TargetAngle += Time.deltaTime * 5f;
			}
			_RootChair.eulerAngles = new Vector3(_TargetAngle,0,0);
			_RootChair.position = _RootChair.position + Vector3.up * Time.deltaTime * 0.05f;

			if(shake_intensity < 0.5f){
				shake_intensity += Time.deltaTime * 0.01f;
			}
			
			if (shake > 0)
			{
				// Picks a new target every 0.05 to 0.2 s. Each quaternion component shifts by up
				// to shake_intensity * _Power, which is 0.75 once the intensity reaches its 0.5
				// cap.
				if(Time.time - _TimeDelay > Random.Range(0.05f,0.2f)){
					_TimeDelay = Time.time;
					_RotateTarget = new Quaternion(originRotation.x + Random.Range(-shake_intensity,shake_intensity) * _Power,
					                               originRotation.y + Random.Range(-shake_intensity,shake_intensity) * _Power, 
					                               originRotation.z + Random.Range(-shake_intensity,shake_intensity) * _Power,
					                               originRotation.w + Random.Range(-shake_intensity,shake_intensity) * _Power);
				}
				
				transform.rotation = Quaternion.Lerp(transform.rotation,_RotateTarget,Time.deltaTime * 1f);
				// Targets are therefore relative to the drifted rotation, not to the rotation
				// cached in Start.
				originRotation = transform.rotation;
				// Decay is per frame, not per second: 4 / 0.002 gives 2000 frames of shaking.
				shake -= shake_decay;

			}
		}
	}
}
