// Plain stand-in for the Standard Assets image effect MotionBlur: it keeps its amount and draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
