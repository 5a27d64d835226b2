using UnityEngine;

public class ControlHome : MonoBehaviour {
	public Transform gameObjectTobe;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Closes a deltaTime fraction of the gap each frame, so it only approaches 1.
		gameObjectTobe.localScale = Vector3.Lerp(gameObjectTobe.localScale,new Vector3(1f,1f,1f),Time.deltaTime * 1f);
	}
}
