/*
 * Drives a ball's tilt, a point light's brightness and a second ball's colour from the audio
 * spectrum each frame.
 */
using UnityEngine;

public class SpectrumData : MonoBehaviour {

public int numSamples = 1024;
public AudioListener music;
public float speed = 100;
public Color colorStart = Color.red;
public Color colorEnd = Color.blue;
public float duration = 1.0F;
public int channel;
public float freqf = 10;
public int freq;
public GameObject ball;
public GameObject ball2;
public float[] number;
private Quaternion target ;
public float rotationX = 25;
public float rotationY = 25;
public float rotationZ = 25;
public Light pointLight;

	void Update () {
		float[] spectrum = GetComponent<AudioSource> ().GetSpectrumData (numSamples, channel, FFTWindow.Blackman);

		// Each pass writes the same objects, so the colour left is the one from
		// spectrum[numSamples - 1].
		for (int i = 1; i < numSamples - 1; ) {
			target = Quaternion.Euler (0, 0, 30 + spectrum [0] * rotationZ);

			
			// Light intensity is 0.7 plus 1.2 times the bin at index freq, so freq must be below
			// numSamples.
			pointLight.GetComponent<Light>().intensity = 0.7f + (spectrum[freq] * 1.2f);
				
				

			i++;
			// PingPong folds the level into 0 to duration, and dividing by duration maps it to 0
			// to 1 for the colour blend.
			float t = Mathf.PingPong (spectrum[i], duration) / duration;
			 ball2.GetComponent<Renderer>().material.color = Color.Lerp (colorStart, colorEnd, t);
		}
		ball.transform.localRotation = Quaternion.Lerp ( ball.transform.rotation,  target, Time.deltaTime * speed );
		


	}
	
}
