// Stand-ins for two components of the Cardboard SDK for Unity: no head tracking, no lens undistortion.
using UnityEngine;

public class CardboardHead : MonoBehaviour { }

public class RadialUndistortionEffect : MonoBehaviour { }
