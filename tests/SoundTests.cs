/*
 * Tone builds a one-second, 48 kHz mono sine clip at half amplitude, and PlayOn plays a clip on an
 * object's source for 0.1 s. The test plays a 440 Hz clip as the music. It checks that Spectrum2's
 * 200–800 band reads far louder for that tone than for 5000 Hz and reads zero for silence, while
 * its ball turns toward angleY times speed. It also checks that SpectrumData's light and ball
 * follow the music.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The music visualizers in the game scene.</summary>
public class SoundTests
{
    static AudioClip Tone(float hertz)
    {
        float[] samples = new float[48000];
        // Worked example: at 440 Hz the phase advances by 2π·440/48000 per sample, so the clip
        // holds 440 full cycles.
        for (int i = 0; i < samples.Length; i++) samples[i] = 0.5f * (float)Math.Sin(2 * Math.PI * hertz * i / 48000);
        AudioClip clip = AudioClip.Create(hertz + " Hz", samples.Length, 1, 48000, false);
        clip.SetData(samples, 0);
        return clip;
    }

    static void PlayOn(GameObject o, AudioClip clip)
    {
        o.GetComponent<AudioSource>().clip = clip;
        o.GetComponent<AudioSource>().Play();
        Play.Run("wait 0.1");
    }

    [Fact]
    public void VisualizersFollowTheMusicsSpectrum()
    {
        Play.Start("", Tone(440));
        Play.ToMenu();
        Play.NewGame();
        Play.Run("wait 0.5");
        GameObject band = Play.Named("Spectrum2");
        Spectrum2 spectrum2 = band.GetComponent<Spectrum2>();
        float tone = spectrum2.BandVol(200, 800);
        Assert.NotEqual(0f, spectrum2.ball.transform.rotation.y);
        Play.Run("wait 4");
        Quaternion target = Quaternion.Euler(0, spectrum2.angleY * spectrum2.speed, 0);
        // The absolute values are compared because q and -q give the same rotation.
        Assert.Equal(System.Math.Abs(target.y), System.Math.Abs(spectrum2.ball.transform.rotation.y), 1);
        PlayOn(band, Tone(5000));
        float high = spectrum2.BandVol(200, 800);
        PlayOn(band, AudioClip.Create("silence", 48000, 1, 48000, false));
        Assert.Equal(0f, spectrum2.BandVol(200, 800));
        Assert.True(tone > 20 * high, tone + " against " + high);

        GameObject data = Play.Named("SpectrumData");
        SpectrumData spectrumData = data.GetComponent<SpectrumData>();
        spectrumData.freq = 19;
        Play.Run("wait 0.1");
        Assert.True(spectrumData.pointLight.intensity > 0.8f, "light " + spectrumData.pointLight.intensity);
        PlayOn(data, AudioClip.Create("silence", 48000, 1, 48000, false));
        Assert.Equal(0.7f, spectrumData.pointLight.intensity, 3);
        Assert.Equal(Color.red, spectrumData.ball2.GetComponent<Renderer>().material.color);
    }
}
