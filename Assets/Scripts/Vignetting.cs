using System;
using UnityEngine;

// The eye camera's vignetting: once told, its strength counts down to none over 4 s.
[Serializable]
public partial class Vignetting : MonoBehaviour
{
	public float strength = 1f;
	public bool countDown;

	/// <summary>
	/// Only sets the flag. This class never clears it.
	/// </summary>
	public virtual void countDownVignetting()
	{
		countDown = true;
	}

	public virtual void Update()
	{
		if (countDown)
		{
			strength = Mathf.MoveTowards(strength, 0f, Time.deltaTime / 4f);
		}
	}
}
