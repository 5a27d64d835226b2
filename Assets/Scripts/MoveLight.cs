/*
 * Drives a start screen in which a light sweeps across repeatedly. To start the game, a ray from
 * the camera toward pointHit must stay on a collider for more than three seconds. Starting plays a
 * clip and then loads the Game scene, or, on a one-in-three roll, first shows a special picture,
 * plays its sound and fades it out.
 */
using UnityEngine;

public class MoveLight : MonoBehaviour {

	public Transform lighting;
	public AudioClip playSound;
	public AudioClip playSoundSpecial;
	public AudioClip playSoundStartGame;
	public Transform pointHit;
	public Transform planeStart;
	public Transform mCamera;
	bool isStartmove = true;
	Vector3 originEulerAngles;
	Quaternion originRotation;
	float shake_decay;
	float shake_intensity;
	float counterTime;
	bool startGame;
	public GameObject objectSpecial;
	bool hidePicture;
	float _TimeRealAlpha = 1f;
	Color _CurrentColor ;
	// Use this for initialization
	void Start () {
		if(objectSpecial != null)
		_CurrentColor = objectSpecial.GetComponent<Renderer>().material.color;
		originEulerAngles = planeStart.eulerAngles;
		originRotation = planeStart.rotation;
		shake_intensity = 10;
		shake_decay = 0.002f;
		Invoke("delaySound",1.5f);
		hidePicture = false;
		counterTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(hidePicture){
			objectSpecial.GetComponent<Renderer>().material.color = new Color(_CurrentColor.r ,_CurrentColor.g, _CurrentColor.b, 1f - (Time.time - _TimeRealAlpha)/2.5f);
		}
		if(isStartmove){		
			// Past x = -2 the light jumps back to x = 22 and waits 2, 3 or 4 s, because the
			// integer Random.Range excludes its upper bound.
			if(lighting.position.x < -2f){
				lighting.position = new Vector3(22f,lighting.position.y,lighting.position.z);
				isStartmove = false;
				
				Invoke("waitingLighting",Random.Range(2,5));
				return;
			}else{
				lighting.position = lighting.position - lighting.right * 5f * Time.deltaTime;
			}
		}
		if(!startGame){
			Debug.DrawRay(mCamera.position, pointHit.position - mCamera.position, Color.red);
			RaycastHit hit;
			if (Physics.Raycast (mCamera.position, pointHit.position - mCamera.position, out hit, 100))
			{	
				if(Time.time - counterTime> 3){
					startGame = true;
					AudioSource.PlayClipAtPoint(playSoundStartGame,Camera.main.transform.position);
					// Gives 1, 2 or 3. Only 3 takes the special path, which begins halfway through
					// the start clip.
					int random =  Random.Range(1,4);
					if(random == 3){
						Invoke("startSpecial",playSoundStartGame.length/2);
					}else{
						Invoke("startScreenGame",playSoundStartGame.length);
					}

				}
				rotatePlaneStart();
			}else{
				// A miss restarts the count, so the three seconds must be continuous.
				counterTime = Time.time;
			}
		}else{
			planeStart.position = planeStart.position - Vector3.right*Time.deltaTime*5;
		}
	}

	void startScreenGame(){
		Application.LoadLevel("Game");
	}

	void rotatePlaneStart(){
		// Intensity starts at 10 and gains 20 per second of gaze, giving a yaw jitter of ±2
		// degrees at first and ±6 after one second. It is never reset.
		shake_intensity += 20f * Time.deltaTime;
		planeStart.eulerAngles = new Vector3(originEulerAngles.x, originEulerAngles.y + Random.Range(-shake_intensity,shake_intensity) * .2f, originEulerAngles.z);
	}
	void waitingLighting(){
		isStartmove = true;
	
		Invoke("delaySound",1.5f);
	}
	void startSpecial(){
		objectSpecial.SetActive(true);
		AudioSource.PlayClipAtPoint(playSoundSpecial,Camera.main.transform.position);
		Invoke("startHidePicture",playSoundSpecial.length);
	}
	void startHidePicture(){
		_TimeRealAlpha = Time.time;
		hidePicture = true;
		Invoke("startScreenGame",3);
	}

	void delaySound(){
		if(!startGame)
		AudioSource.PlayClipAtPoint(playSound,Camera.main.transform.position);
	}
}
