using System;
using UnityEngine;

// The eye camera's fisheye: the strength that the renderer would draw it with, grown and shrunk frame by frame.
[Serializable]
public partial class Fisheye : MonoBehaviour
{
	public float strength;

	/// <summary>
	/// Strength moves by at most deltaTime per call, so 0 to 1 takes one second.
	/// </summary>
	public virtual void startEffect()
	{
		strength = Mathf.MoveTowards(strength, 1f, Time.deltaTime);
	}

	public virtual void stopEffect()
	{
		strength = Mathf.MoveTowards(strength, 0f, Time.deltaTime);
	}
}
