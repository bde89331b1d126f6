// Engine stand-in: sound. Nothing is heard; a source keeps its play state and position, keeps the
// one-shots it played, and reads the magnitude spectrum of its clip around the play position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FFTWindow { Blackman, BlackmanHarris }

    public class AudioClip : Object
    {
        public int frequency, channels, samples;
        internal float[] data;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        /// <summary>Interleaved samples, written from sample offsetSamples on.</summary>
        public bool SetData(float[] values, int offsetSamples)
        {
            Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        /// <summary>The one-shot clips played, in order.</summary>
        public List<AudioClip> oneShots = new List<AudioClip>();
        double position;

        public void Play() { isPlaying = true; position = 0; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => oneShots.Add(clip);

        /// <summary>The music plays on at its pitch and starts again at its end.</summary>
        internal void Advance(float seconds)
        {
            if (!isPlaying || clip == null || clip.samples == 0) return;
            position = (position + seconds * pitch * clip.frequency) % clip.samples;
        }

        public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
        {
            float[] result = new float[numSamples];
            GetSpectrumData(result, channel, window);
            return result;
        }

        /// <summary>The magnitude spectrum, from 0 to half the sample rate over the bins, of the
        /// clip's samples around the play position, with the window asked for.</summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || clip == null || clip.samples == 0) return;
            int n = samples.Length * 2;
            double[] re = new double[n], im = new double[n];
            double sum = 0;
            for (int i = 0; i < n; i++)
            {
                double x = 2 * Math.PI * i / (n - 1);
                double w = window == FFTWindow.Blackman
                    ? 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x)
                    : 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
                long s = ((long)position - n / 2 + i) % clip.samples;
                if (s < 0) s += clip.samples;
                re[i] = clip.data[s * clip.channels + Math.Min(channel, clip.channels - 1)] * w;
                sum += w;
            }
            Fft(re, im);
            for (int k = 0; k < samples.Length; k++)
                samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / sum);
        }

        /// <summary>In-place radix-2 transform; the length is a power of two.</summary>
        static void Fft(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j ^= bit;
                if (i < j) { (re[i], re[j]) = (re[j], re[i]); (im[i], im[j]) = (im[j], im[i]); }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double a = -2 * Math.PI / len;
                for (int i = 0; i < n; i += len)
                    for (int k = 0; k < len / 2; k++)
                    {
                        double c = Math.Cos(a * k), s = Math.Sin(a * k);
                        int p = i + k, q = p + len / 2;
                        double tr = re[q] * c - im[q] * s, ti = re[q] * s + im[q] * c;
                        re[q] = re[p] - tr; im[q] = im[p] - ti;
                        re[p] += tr; im[p] += ti;
                    }
            }
        }
    }
}
