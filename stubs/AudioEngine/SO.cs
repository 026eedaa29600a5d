// Stand-in for the native audio engine's sound-file decoder. WAV files are decoded for real by
// NAudio's WaveFileReader, converted on request (channels, rate, 16 or 24 bits) through NAudio's
// sample providers; other files do not open. bin() decodes on the calling thread: each block is
// copied into the caller's pinned buffer and announced through the LW callback, then a callback
// with 0 marks the end.
using System;
using System.Runtime.InteropServices;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace A
{
    public sealed class SO
    {
        private WaveFileReader reader;
        private IWaveProvider source;
        private IntPtr buffer;
        private int bufferLength;
        private LW callback;

        public bool G(string path)
        {
            try
            {
                reader = new WaveFileReader(path);
            }
            catch (Exception)
            {
                return false;
            }
            source = reader;
            return true;
        }

        public void G(out int bits, out int channels, out int rate)
        {
            bits = source.WaveFormat.BitsPerSample;
            channels = source.WaveFormat.Channels;
            rate = source.WaveFormat.SampleRate;
        }

        // Converts the decoded audio to this format; false when it cannot. A WAVE_FORMAT_EXTENSIBLE
        // file is read as the plain PCM or float format it holds.
        public bool G(int bits, int channels, int rate)
        {
            WaveStream wave = reader;
            WaveFormatExtensible extensible = reader.WaveFormat as WaveFormatExtensible;
            if (extensible != null)
            {
                wave = new RawSourceWaveStream(reader, extensible.ToStandardWaveFormat());
            }
            ISampleProvider samples;
            try
            {
                samples = wave.ToSampleProvider();
            }
            catch (ArgumentException)
            {
                return false;
            }
            if (samples.WaveFormat.Channels == 1 && channels == 2)
            {
                samples = new MonoToStereoSampleProvider(samples);
            }
            else if (samples.WaveFormat.Channels == 2 && channels == 1)
            {
                samples = new StereoToMonoSampleProvider(samples);
            }
            if (samples.WaveFormat.Channels != channels)
            {
                return false;
            }
            if (samples.WaveFormat.SampleRate != rate)
            {
                samples = new WdlResamplingSampleProvider(samples, rate);
            }
            if (bits == 16)
            {
                source = new SampleToWaveProvider16(samples);
            }
            else if (bits == 24)
            {
                source = new SampleToWaveProvider24(samples);
            }
            else
            {
                return false;
            }
            return true;
        }

        public bool G(IntPtr buffer, int bufferLength, LW callback)
        {
            this.buffer = buffer;
            this.bufferLength = bufferLength;
            this.callback = callback;
            return true;
        }

        public bool bin()
        {
            byte[] block = new byte[bufferLength - bufferLength % source.WaveFormat.BlockAlign];
            int count;
            while ((count = source.Read(block, 0, block.Length)) > 0)
            {
                Marshal.Copy(block, 0, buffer, count);
                callback(count);
            }
            callback(0);
            return true;
        }

        // Ends processing: bin() has already decoded to the end, so nothing is left running.
        public void Z()
        {
        }

        public void G()
        {
            reader.Dispose();
        }

        // The length in milliseconds.
        public long bio()
        {
            return (long)reader.TotalTime.TotalMilliseconds;
        }
    }
}
