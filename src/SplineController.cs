using UnityEngine;
using System.Collections;

/// <summary>
/// Catmull-Rom spline through the children of root, in order, run over Duration seconds.
/// SplineDIstribute lays items along it, and FollowSpline moves this object along it.
/// </summary>
public class SplineController : MonoBehaviour {
	public Transform root; //its children, in order, are the nodes
	public float Duration = 10; //time in seconds to run the whole spline
	public bool mIsActive; //true while FollowSpline runs

	/// <summary>
	/// The point at time t, from 0 at the first node to Duration at the last.
	/// </summary>
	public Vector3 GetPositionAtTime(float t) {
		return GetPosition(GetNodePositions(), t);
	}

	/// <summary>
	/// Moves this object along the spline over Duration, facing the way it goes.
	/// </summary>
	public void FollowSpline() {
		StopAllCoroutines();
		StartCoroutine(RunSpline());
	}

	/// <summary>
	/// Stops any run and destroys the nodes and this component.
	/// </summary>
	public void CleanUpNow() {
		StopAllCoroutines();
		mIsActive = false;
		if (root) {
			Transform[] nodes = new Transform[root.childCount];
			for (int i = 0; i < nodes.Length; i++) {
				nodes[i] = root.GetChild(i);
			}
			foreach (Transform node in nodes) {
				Destroy(node.gameObject);
			}
		}
		Destroy(this);
	}

	private IEnumerator RunSpline() {
		mIsActive = true;
		// The nodes are read once, so a run is not thrown off if they move with this object.
		Vector3[] points = GetNodePositions();
		float time = 0;
		transform.position = GetPosition(points, 0);
		while (time < Duration) {
			yield return null;
			time = Mathf.Clamp(time + Time.deltaTime, 0, Duration);
			Vector3 position = GetPosition(points, time);
			Vector3 direction = position - transform.position;
			if (direction != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation(direction);
			}
			transform.position = position;
		}
		mIsActive = false;
	}

	private Vector3[] GetNodePositions() {
		Vector3[] points = new Vector3[root.childCount];
		for (int i = 0; i < points.Length; i++) {
			points[i] = root.GetChild(i).position;
		}
		return points;
	}

	private Vector3 GetPosition(Vector3[] points, float t) {
		if (points.Length == 0) {
			return root.position;
		}
		if (points.Length == 1) {
			return points[0];
		}
		// Each segment gets the same time; the end points are repeated for the outer tangents.
		int last = points.Length - 1;
		float u = (Duration > 0 ? Mathf.Clamp(t / Duration, 0, 1) : 0) * last;
		int i = (int)u;
		if (i > last - 1) {
			i = last - 1;
		}
		float s = u - i;
		Vector3 p0 = points[i > 0 ? i - 1 : 0];
		Vector3 p1 = points[i];
		Vector3 p2 = points[i + 1];
		Vector3 p3 = points[i + 2 <= last ? i + 2 : last];
		return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s) + (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
	}
}
