/*
 * Switches a blur component on and off and drives a fisheye effect through a mode field that
 * Update checks every frame: 1 calls startEffect, 2 calls stopEffect, and any other value does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ActivateBlur : MonoBehaviour
{
	public Blur _blur;
	public Fisheye _FishEye;
	public int _StartFishEye;

	public ActivateBlur()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (_StartFishEye == 1)
		{
			_FishEye.startEffect();
		}
		else if (_StartFishEye == 2)
		{
			_FishEye.stopEffect();
		}
	}

	public virtual void startBlur()
	{
		_blur.enabled = true;
	}

	public virtual void startBlurHighIntensity()
	{
		_blur.enabled = true;
		_blur.changeIntensity();
	}

	public virtual void destroyBlur()
	{
		_blur.enabled = false;
	}

	public virtual void startFisheye()
	{
		_StartFishEye = 1;
		_FishEye.enabled = true;
	}

	public virtual void resetFisheye()
	{
		// Only changes the mode, so stopEffect then runs on every frame until the mode changes
		// again.
		_StartFishEye = 2;
	}

	public virtual void destroyFisheye()
	{
		// The mode goes to 0 before the component is destroyed, so Update stops calling into it.
		_StartFishEye = 0;
		UnityEngine.Object.Destroy(_FishEye);
	}

	public virtual void Main()
	{
	}
}
