/*
 * Runs a timed camera, light and effect sequence keyed to the attached AudioSource's playback
 * position, passing work to ControlChair and to both camera objects through SendMessage. Each
 * frame, Update runs one time band, checking the latest band first. Each one-off action is guarded
 * by _StartCameraStep, so it fires once as the step advances from 1 to 9. The switch then moves
 * this transform according to the current step and adds a decaying random shake. Past 60 seconds
 * the audio and light fade out and the video scene loads.
 */
using UnityEngine;

public class ControllCamera : MonoBehaviour {
	AudioSource _Audio;

	public GameObject _Camera1;
	public GameObject _Camera2;

	public Transform _TargetChair;

	float _SpeedStep1 = 0.08f;
	float _SpeedStep2 = 0.2f;
	float _SpeedStep3 = 0.5f;
	float _SpeedStep4 = 5f;
	float _SpeedStep5 = 0.2f;
	float _SpeedStep5Forward = 0.08f;
	float _SpeedStep6 = 0.5f;

	public Transform _TargetCamera2;
	public Transform _TargetCamera3;
	public GameObject _Lamp;
	public GameObject _LampTemp;

	public CardboardHead _CardboardHead;

	public Light _Light1;
	public Light _Light2;

	public ControlChair _ControlChair;

	bool _StartCamera;
	int _StartCameraStep;
	float _RealTime;
	float _RealTime1;
	float _RealTime2;
	float _RealTime3;
	float _RealTime4;
	float _CurrentIntensity1;
	float _TempIntensity;
	Transform camTransform;
	/// <summary>
	/// Seconds of shake left. Each case subtracts deltaTime * decreaseFactor, so a value of 4 lasts
	/// four seconds at the default factor of 1.
	/// </summary>
	public float shake = 0f;
	void Start() {
		stopGame = false;
		Application.targetFrameRate = 45;
		_CurrentIntensity1 = _Light1.intensity;
		camTransform = transform;
		originalPos = camTransform.localPosition;
		_Audio = GetComponent<AudioSource>();

		
	}

	/// <summary>
	/// Channels are written as 0-255 values divided by 255 to fit Unity's 0-1 colour range.
	/// </summary>
	Color _color1 = new Color(250f/255f,255f/255f,189f/255f,255f/255f);
	Color _color2 = new Color(255f/255f,202f/255f,202f/255f,255f/255f);
	Color _color3 = new Color(236f/255f,255f/255f,169f/255f,255f/255f);
	Color _color4 = new Color(210f/255f,216f/255f,190f/255f,255f/255f);
	public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;
	Vector3 originalPos;
	bool stopGame;
	void Update () {
		if(stopGame){
			return;
		}
		// The fade factor 1 - elapsed/4 counts from _RealTime, last refreshed in the 56-60 band.
		// It scales the light's current intensity, so the dimming compounds each frame. Once the
		// factor drops below zero, about four seconds in, the scene changes and stopGame halts
		// Update.
		if(_Audio.time > 60){
			
			float _T = (1f - (Time.time - _RealTime)/4f) * _Light1.intensity;
			_Audio.volume = 1f - (Time.time - _RealTime)/4f;
			if( 1f - (Time.time - _RealTime)/4f >= 0){
				_Light1.intensity = _T;
			}else{
				changeSceneGame();
				stopGame = true;
			}
		}else if(_Audio.time > 56){
			_RealTime = Time.time;
			if(_StartCameraStep == 8){
				_Camera1.SendMessage("resetFisheye");
				_Camera2.SendMessage("resetFisheye");
				_StartCameraStep = 9;
			}
		}else if(_Audio.time > 53){
			if(_StartCameraStep == 6){
				_StartCameraStep = 7;
				shake = 4f;
			}
			if(_Audio.time > 55.5 && _StartCameraStep == 7){
				_Camera1.SendMessage("startFisheye");
				_Camera2.SendMessage("startFisheye");
				_StartCameraStep = 8;
			}
		}else if(_Audio.time > 43.4f){
			if(_StartCameraStep == 5){
				_StartCameraStep = 6;
				_SpeedStep5Forward = 0f;
				shake = 4f;
			}
			if(_Audio.time > 46){
				_SpeedStep5Forward = 0.08f;
			}
		}else if(_Audio.time > 40){
			// 50-7 and 50-8 are 43 and 42. The chain flickers the light between full, a third and
			// a half of its Start intensity, changing by at most 0.1 per frame.
			if(_Audio.time > 50-7){
				if(_StartCameraStep == 4){
					_ControlChair.resetShakeChair();
					_StartCameraStep = 5;
					_Camera1.SendMessage("destroyBlur");
					_Camera2.SendMessage("destroyBlur");
					_Light1.color = _color4;
				}
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1,0.1f);
			}else if(_Audio.time > 42.8f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1/3f,0.1f);
			}else if(_Audio.time > 42.7f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1,0.1f);
			}else if(_Audio.time > 42.6f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1/3f,0.1f);
			}else if(_Audio.time > 42.5f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1,0.1f);
			}else if(_Audio.time >= 42.3f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1/3f,0.1f);
			}else if(_Audio.time > 50-8){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1,0.1f);
			}else if(_Audio.time >= 41.5f){
				_Light1.intensity = Mathf.MoveTowards(_Light1.intensity,_CurrentIntensity1/2f,0.1f);
			}
		}else if(_Audio.time > 35){
			if(_StartCameraStep == 3){
				shake = 2f;
				_StartCameraStep = 4;
			}
			_Light1.color = _color3;
		}else if(_Audio.time > 31){
			
			if(_StartCameraStep == 2){
				shake = 2f;
				_StartCameraStep = 3;
				transform.position = _TargetChair.position;
				transform.rotation = _TargetChair.rotation;
				
				_Camera1.SendMessage("startBlur");
				_Camera2.SendMessage("startBlur");
				_ControlChair.startShakeChair();
				_Light1.color = _color2;
			}
			// _RealTime is not refreshed between 27 and 31 s, so elapsed time counts from about 27
			// s of audio. With audio and game time in step, elapsed is near 4 s here, so 4/3 of
			// the Start intensity is clamped to the Start intensity.
			float _T = (Time.time - _RealTime)/3 * _CurrentIntensity1;
			if(_T < _CurrentIntensity1){
				_Light1.intensity = _T;
			}else{
				_Light1.intensity = _CurrentIntensity1;
			}
			_Light1.color = Color.Lerp(_Light1.color,_color3,Time.deltaTime * 0.5f);
		}else if(_Audio.time > 27){
			_StartCameraStep = 2;
			// Multiplies the intensity by a shrinking factor every frame, so it falls faster than
			// linearly toward zero by 31 s.
			_Light1.intensity = (1f - (Time.time - _RealTime)/4f) * _Light1.intensity;
		}else if(_Audio.time > 10){
			// Runs once to start the vignetting countdown. Four seconds later it enables head
			// tracking, removes the undistortion effects, sets step 1 and starts a two-second
			// shake.
			if(!_StartCamera){
				_StartCamera = true;
				_Camera1.SendMessage("countDownVignetting");
				_Camera2.SendMessage("countDownVignetting");
			
				Invoke("destroyRadialUndistortionEffect",4);
			}
			// Kept current through this band so the fade from 27 s measures elapsed time from that
			// band's start.
			_RealTime = Time.time;
		}
		
		switch(_StartCameraStep){
		case 9:
		case 8:
		case 7:
			camTransform.position = Vector3.Lerp(camTransform.position, _TargetCamera3.position, Time.deltaTime * _SpeedStep6);
			if (shake > 0)
		    {
				// camTransform is this same transform, so each shake offset adds to the last
				// position rather than to a fixed origin.
				camTransform.position = transform.position + Random.insideUnitSphere * 0.005f;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		case 6:
			transform.position =  transform.position - transform.right * Time.deltaTime * _SpeedStep5 + transform.forward * Time.deltaTime * _SpeedStep5Forward;
			if (shake > 0)
		    {
				camTransform.position = transform.position + Random.insideUnitSphere * 0.005f;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		case 5:
			camTransform.position = Vector3.Lerp(camTransform.position, _TargetCamera2.position, Time.deltaTime * _SpeedStep4);
			if (shake > 0)
		    {
				camTransform.position = transform.position + Random.insideUnitSphere * 0.01f;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		case 4:
			transform.position = transform.position + transform.right * Time.deltaTime * _SpeedStep3 + transform.forward * Time.deltaTime * _SpeedStep2;
			if (shake > 0)
		    {
				camTransform.position = transform.position + Random.insideUnitSphere * 0.005f;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		case 3:
			transform.position =  transform.position - transform.right * Time.deltaTime *_SpeedStep2 - transform.up * Time.deltaTime * _SpeedStep2;
			if (shake > 0)
		    {
				camTransform.position = transform.position + Random.insideUnitSphere * 0.005f;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		case 2:
		case 1:
			// Steps 1 and 2 drift right and forward at 0.08 units per second with random vertical
			// jitter. Their shake radius, shakeAmount, is far larger than the radius later steps
			// use.
			transform.position = transform.position + transform.right * Time.deltaTime * _SpeedStep1 + transform.up * Time.deltaTime * Random.Range(-0.2f,0.2f) + transform.forward * Time.deltaTime * _SpeedStep1;
		 	if (shake > 0)
		    {
				camTransform.position = transform.position + Random.insideUnitSphere * shakeAmount;
		        shake -= Time.deltaTime * decreaseFactor;
		    }
			break;
		}
		
	}
	void changeSceneGame(){
		Application.LoadLevel("video");
	}
	void destroyRadialUndistortionEffect(){
		_CardboardHead.enabled = true;
		Destroy(_Camera1.GetComponent<RadialUndistortionEffect>());
		Destroy(_Camera2.GetComponent<RadialUndistortionEffect>());
		shake = 2f;
		_StartCameraStep = 1;
	}
}
