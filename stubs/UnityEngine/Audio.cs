// A plain stand-in for the Unity engine, not the engine: clips hold samples, sources sound them on game time, and the listener's spectrum is a DFT of what sounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FFTWindow
    {
        Rectangular
    }

    public class AudioClip : Object
    {
        float[] data;
        int channels, frequency;

        public float length => (float)data.Length / channels / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };

        public bool SetData(float[] data, int offsetSamples)
        {
            System.Array.Copy(data, 0, this.data, offsetSamples * channels, System.Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        // The first channel's sample at t seconds from the clip's start, silence outside it.
        internal float At(float t)
        {
            int i = (int)(t * frequency) * channels;
            return t >= 0 && i < data.Length ? data[i] : 0;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float start = float.NaN;
        readonly List<(AudioClip clip, float start, float volume)> oneShots = new List<(AudioClip, float, float)>();

        public bool isPlaying => clip && Time.time >= start && Time.time < start + clip.length;

        public void Play() => PlayDelayed(0);
        public void PlayDelayed(float delay) => start = Time.time + delay;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => oneShots.Add((clip, Time.time, volumeScale));

        internal float At(float t) => (clip ? clip.At(t - start) : 0) + oneShots.Sum(s => s.clip.At(t - s.start) * s.volume);
    }

    public static class AudioListener
    {
        const int outputRate = 44100;

        // Magnitudes of a DFT over the last 2 x samples.Length output samples, with no window weighting.
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            int n = samples.Length * 2;
            AudioSource[] sources = Host.Active<AudioSource>().ToArray();
            float[] sound = new float[n];
            for (int j = 0; j < n; j++)
            {
                float t = Time.time - (float)(n - 1 - j) / outputRate;
                sound[j] = sources.Sum(s => s.At(t));
            }
            for (int k = 0; k < samples.Length; k++)
            {
                double c = System.Math.Cos(2 * System.Math.PI * k / n), s = System.Math.Sin(2 * System.Math.PI * k / n);
                double wr = 1, wi = 0, re = 0, im = 0;
                for (int j = 0; j < n; j++)
                {
                    re += sound[j] * wr;
                    im -= sound[j] * wi;
                    (wr, wi) = (wr * c - wi * s, wr * s + wi * c);
                }
                samples[k] = (float)(System.Math.Sqrt(re * re + im * im) / n);
            }
        }
    }
}
