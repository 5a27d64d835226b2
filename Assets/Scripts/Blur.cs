using System;
using UnityEngine;

// The eye camera's blur: the strength that the renderer would draw it with.
[Serializable]
public partial class Blur : MonoBehaviour
{
	public float strength = 1f;

	/// <summary>
	/// Raises strength only. startBlurHighIntensity enables the component first.
	/// </summary>
	public virtual void changeIntensity()
	{
		strength = 2f;
	}
}
