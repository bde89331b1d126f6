/*
 * Parses a RIFF/WAVE file chunk by chunk. The fmt chunk gives the channel count, rate and bit
 * depth, and the first data chunk after it becomes a clip named after the file. Other chunks are
 * skipped, and bad input throws InvalidDataException.
 */
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>Reads a 16-bit PCM WAV file into a clip.</summary>
public static class Wav
{
    public static AudioClip Read(string path)
    {
        using BinaryReader r = new BinaryReader(File.OpenRead(path));
        if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF") throw new InvalidDataException("not a RIFF file");
        // This is the RIFF size, which is unused because the loop stops at the end of the stream.
        r.ReadInt32();
        if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE") throw new InvalidDataException("not a WAVE file");
        int channels = 0, rate = 0, bits = 0;
        while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
        {
            string id = Encoding.ASCII.GetString(r.ReadBytes(4));
            int size = r.ReadInt32();
            // Chunks are padded to an even length, so size 7 moves next to position + 8.
            long next = r.BaseStream.Position + size + (size & 1);
            if (id == "fmt ")
            {
                int format = r.ReadInt16();
                channels = r.ReadInt16();
                rate = r.ReadInt32();
                // Skips the byte rate (4 bytes) and the block align (2 bytes).
                r.ReadBytes(6);
                bits = r.ReadInt16();
                if (format != 1 || bits != 16) throw new InvalidDataException("not 16-bit PCM");
            }
            else if (id == "data")
            {
                if (channels == 0) throw new InvalidDataException("data before format");
                float[] samples = new float[size / 2];
                // Dividing by 32768 maps -32768 to -1 and 32767 to just under 1. The channels stay
                // interleaved.
                for (int i = 0; i < samples.Length; i++) samples[i] = r.ReadInt16() / 32768f;
                // The clip length is counted in frames per channel, so 96000 stereo samples give
                // 48000.
                AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(path), samples.Length / channels, channels, rate, false);
                clip.SetData(samples, 0);
                return clip;
            }
            r.BaseStream.Position = next;
        }
        throw new InvalidDataException("no data chunk");
    }
}
