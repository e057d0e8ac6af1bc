using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every pickup. The renderer is shown only within showDistance of the main camera, and
/// the held-pickup picture and the particles are made from the prefabs set here.
/// </summary>
public class ObjectBase : MonoBehaviour {
	public bool entered; //set when the ball takes the pickup
	public bool enableDistancing = true; //cleared when taken, so the renderer stays hidden
	public PickupGroup pickupGroup; //set by SplineDIstribute
	public float showDistance = 150; //distance from the main camera within which it is shown
	public GameObject particlePrefab; //made where the pickup is when taken
	public PickupImage pickupImage; //picture of the held pickup

	public virtual void Start() {
		StartCoroutine(checkDistance());
	}

	/// <summary>
	/// Checks once a frame for as long as enableDistancing holds.
	/// </summary>
	public IEnumerator checkDistance() {
		while (enableDistancing) {
			if (renderer && Camera.main) {
				renderer.enabled = (transform.position - Camera.main.transform.position).magnitude <= showDistance;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Shows this pickup's picture; PlayerData scales out the one shown before.
	/// </summary>
	public void ImageEffect(Vector3 position) {
		if (pickupImage) {
			PickupImage image = (PickupImage)Instantiate(pickupImage, position, Quaternion.identity);
			PlayerData.SetImageEffect(image);
		}
	}

	public void ParticleEffect() {
		if (particlePrefab) {
			Instantiate(particlePrefab, transform.position, Quaternion.identity);
		}
	}

	public virtual void Main() {
	}
}
