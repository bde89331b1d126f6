using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its object (the camera) with shrinking random offsets, then puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeDuration = 0.3f;
	public float shakeAmount = 0.3f;

	private bool shaking;
	private Vector3 originalPos;

	public void Shake () {
		if (!shaking) {
			StartCoroutine(Shaking());
		}
	}

	IEnumerator Shaking () {
		shaking = true;
		originalPos = transform.position;
		float timer = 0;
		while (timer < shakeDuration) {
			float amount = shakeAmount * (1 - timer / shakeDuration);
			transform.position = originalPos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			timer += Time.deltaTime;
			yield return null;
		}
		transform.position = originalPos;
		shaking = false;
	}
}
