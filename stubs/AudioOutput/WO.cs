// Stand-in for the native export encoder. It encodes nothing: whatever format and preset are
// asked for, the audio it is given is written as PCM WAV, in the format set first, into the
// output file. Video frames, metadata, settings and voice effects are dropped. Each of the
// formats 1 to 5 lists one preset, named for what is written and the format's number (the export
// dialog lists them side by side); the video format's preset keeps frames of 320 x 240 at 24 bits.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using NAudio.Wave;
using ZalriDor.SVGlue;

namespace A
{
    public class WO
    {
        private const string Preset = "PCM WAV";

        private WaveFormat format;
        private WaveFileWriter file;
        private bool started;

        public bool IsStarted
        {
            get { return started; }
        }

        public static List<NO> bip(int format)
        {
            List<NO> presets = new List<NO>();
            if (format >= 1 && format <= 5)
            {
                presets.Add(new NO { G = Preset + " " + format });
            }
            return presets;
        }

        public bool G(int bits, int channels, int rate)
        {
            format = new WaveFormat(rate, bits, channels);
            return true;
        }

        public bool G(int outputFormat, string preset, out int bitsPerPixel, out int width, out int height)
        {
            bitsPerPixel = 24;
            width = 320;
            height = 240;
            return bip(outputFormat).Exists(p => p.G == preset);
        }

        public bool G(string outputFile, string auxFile, string preset, int bitsPerPixel, int width, int height, long frameTicks, int outputFormat)
        {
            try
            {
                file = new WaveFileWriter(outputFile, format);
            }
            catch (Exception)
            {
                return false;
            }
            started = false;
            return true;
        }

        public void G(IntPtr pcm, int byteCount)
        {
            byte[] data = new byte[byteCount];
            Marshal.Copy(pcm, data, 0, byteCount);
            file.Write(data, 0, byteCount);
        }

        // Start.
        public void Z()
        {
            started = true;
        }

        // Close: the file is complete once this returns.
        public void G()
        {
            if (file != null)
            {
                file.Dispose();
                file = null;
            }
            started = false;
        }

        // What is dropped.
        public void G(string title, string description, string writer, DateTime timeStamp, string notes, string copyright)
        {
        }

        public void G(Bitmap frame, long start, long end)
        {
        }

        public void G(OO settings)
        {
        }

        public void Z(bool effectsOn)
        {
        }

        public void G(double pitch)
        {
        }

        public void Z(float timbre, float strength)
        {
        }

        public void U()
        {
        }

        public void G(PostEffect effect)
        {
        }

        public void G(float[] equalizer)
        {
        }

        public void U(bool tdMode)
        {
        }

        public void Z(float[] spectralEnvelope)
        {
        }
    }
}
