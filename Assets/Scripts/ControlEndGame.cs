/*
 * Eases the assigned transform toward half scale every frame and, eight seconds after Start, loads
 * the Splash scene.
 */
using UnityEngine;

public class ControlEndGame : MonoBehaviour {

	public Transform gameObjectTobe;

	// Use this for initialization
	void Start () {
		Invoke("startScreenHome",8);
	}
	
	void Update () {
		gameObjectTobe.localScale = Vector3.Lerp(gameObjectTobe.localScale,new Vector3(0.5f,0.5f,0.5f),Time.deltaTime * 1f);

	}

	void startScreenHome(){
     	Application.LoadLevel("Splash");
	}
}
