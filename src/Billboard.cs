/// <summary>
/// Used to continually direct a object towards its camera (used by billboard cloud).
/// Prone to anomaly when only one camera and instantiating new prefabs.
/// </summary>
[System.Serializable]
public class Billboard : UnityEngine.MonoBehaviour {
	public Billboard(){
	}

	public void Update() //This is what will be executed on every frame
	{
		// Note: the position of the face is <not> set - it is instead applied by the initial position in the
		// the scene (which should essentially correspond to the center of the scene).

		// Set the rotation of the scene to the same as the camera rotation. This quaternion manipulation
		// rotates the camera's back vector by the camera's current rotation, and its up vector.
		// We apply this to the vector pointing out the back of the face.
		transform.LookAt(transform.position + UnityEngine.Camera.main.transform.rotation * UnityEngine.Vector3.back,
		                 UnityEngine.Camera.main.transform.rotation * UnityEngine.Vector3.up);
		}
}
