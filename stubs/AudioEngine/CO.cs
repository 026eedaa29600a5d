// Stand-in for the native audio engine's capture to a WAV file. There is no input device here:
// whatever device is named, it records silence for as long as it runs (between start and stop,
// less the paused spans), written as PCM in the format it was opened with.
using System;
using NAudio.Wave;

namespace A
{
    public sealed class CO
    {
        public const string DeviceName = "Silence";

        private WaveFileWriter file;
        private bool running;
        private DateTime runningSince;

        public bool G(string wavPath, string device, int bits, int channels, int rate, OO settings, int bufferMs, bool b)
        {
            file = new WaveFileWriter(wavPath, new WaveFormat(rate, bits, channels));
            running = false;
            return true;
        }

        public bool G()
        {
            running = true;
            runningSince = DateTime.Now;
            return true;
        }

        // Pause, or resume after a pause.
        public void bir()
        {
            if (running)
            {
                Record();
            }
            else
            {
                G();
            }
        }

        // The input level, 0 to 1: silence has none.
        public float bis()
        {
            return 0f;
        }

        public void Z()
        {
            if (running)
            {
                Record();
            }
            file.Dispose();
            file = null;
        }

        // Writes the silence of the span since the last start or resume.
        private void Record()
        {
            running = false;
            WaveFormat format = file.WaveFormat;
            long bytes = (long)((DateTime.Now - runningSince).TotalSeconds * format.AverageBytesPerSecond);
            bytes -= bytes % format.BlockAlign;
            byte[] silence = new byte[format.AverageBytesPerSecond];
            while (bytes > 0)
            {
                int count = (int)Math.Min(bytes, silence.Length);
                file.Write(silence, 0, count);
                bytes -= count;
            }
        }
    }
}
