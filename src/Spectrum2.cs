using UnityEngine;

public class Spectrum2 : MonoBehaviour {
    public AudioClip audioClip;
    private float[] freqData;
    private int nSamples = 256;
    private int fMax = 24000;
    public float frqLow = 200;
    public float frqHigh = 800;
    public GameObject ball;
    private Quaternion target;
    public int speed = 1000;
    public int speed2 = 1;
    public float angleY;
    

    void Start() {
        freqData = new float[nSamples];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Mean spectrum level between fLow and fHigh Hz. For 200 to 800 Hz the bins are 200*256/24000
    /// = 2 to 8, an average over 7 bins. Clamping fHigh to at least fLow keeps the divisor at 1 or
    /// more, and keeping both below fMax keeps the top bin within the nSamples bins.
    /// </summary>
    public float BandVol(float fLow, float fHigh) {
        fLow = Mathf.Clamp(fLow, 20, fMax - 1);
        fHigh = Mathf.Clamp(fHigh, fLow, fMax - 1);
        GetComponent<AudioSource>().GetSpectrumData(freqData, 0, FFTWindow.BlackmanHarris);
        int n1 = Mathf.FloorToInt(fLow * nSamples / fMax);
        int n2 = Mathf.FloorToInt(fHigh * nSamples / fMax);
        float sum = 0;
        
        for (int i = n1; i <= n2; i++) {
            sum += freqData[i];
        }
        
        return sum / (n2 - n1 + 1);
    }

    void Update() {
		
		
        angleY = BandVol(frqLow, frqHigh);
        target = Quaternion.Euler(0, angleY * speed, 0);
        // Each frame moves part of the way toward the target, scaled by deltaTime.
        ball.transform.rotation = Quaternion.Slerp(ball.transform.rotation, target, Time.deltaTime * 1f);
    }
}
