// Stand-in for the native audio engine's output with the voice effects (a patch opened with a
// format, then fed PCM). No device is driven and no effect is applied: it takes the PCM as it is
// given, keeps the level the meters read, paces like a device (once started, a call waits while
// more than a second is queued), and appends what it plays to the WAV file named by the
// environment variable SCREENPLAY_AUDIO_OUT when that is set (one file for the whole run, in the
// format of the first output opened).
using System;
using System.Runtime.InteropServices;
using System.Threading;
using NAudio.Wave;
using ZalriDor.SVGlue;

namespace A
{
    public class JO
    {
        private static WaveFileWriter played;

        private WaveFormat format;
        private bool started;
        private long queuedTicks;
        private long playedUntil;
        private int peak;

        public bool a_
        {
            get { return started; }
        }

        // The format the output was last opened with; null before it is opened.
        public WaveFormat Format
        {
            get { return format; }
        }

        // The peak sample (0 to 32768) of what is playing; 0 when nothing is.
        public int Level
        {
            get { return started && DateTime.Now.Ticks < playedUntil ? peak : 0; }
        }

        public bool G(string patchPath, int bits, int channels, int rate)
        {
            format = new WaveFormat(rate, bits, channels);
            started = false;
            queuedTicks = 0;
            string path = Environment.GetEnvironmentVariable("SCREENPLAY_AUDIO_OUT");
            if (played == null && !string.IsNullOrEmpty(path))
            {
                played = new WaveFileWriter(path, format);
            }
            return true;
        }

        public void G(IntPtr pcm, int byteCount)
        {
            byte[] data = new byte[byteCount];
            Marshal.Copy(pcm, data, 0, byteCount);
            // The top 16 bits of each little-endian sample.
            int step = format.BitsPerSample / 8;
            int max = 0;
            for (int i = step - 2; i + 1 < byteCount; i += step)
            {
                max = Math.Max(max, Math.Abs((int)(short)(data[i] | data[i + 1] << 8)));
            }
            peak = max;
            long ticks = byteCount * TimeSpan.TicksPerSecond / format.AverageBytesPerSecond;
            if (started)
            {
                long ahead = playedUntil - DateTime.Now.Ticks;
                if (ahead > TimeSpan.TicksPerSecond)
                {
                    Thread.Sleep(TimeSpan.FromTicks(ahead - TimeSpan.TicksPerSecond));
                }
                playedUntil = Math.Max(playedUntil, DateTime.Now.Ticks) + ticks;
            }
            else
            {
                queuedTicks += ticks;
            }
            if (played != null)
            {
                played.Write(data, 0, byteCount);
                played.Flush();
            }
        }

        // Start: what was queued before plays from now.
        public void Z()
        {
            started = true;
            playedUntil = DateTime.Now.Ticks + queuedTicks;
        }

        // Close.
        public void G()
        {
            started = false;
        }

        // Release.
        public void S()
        {
            G();
        }

        // The settings and the voice effects: nothing here applies them.
        public void G(OO settings)
        {
        }

        public void G(float pitch)
        {
        }

        public void O(float timbre, float strength)
        {
        }

        public void J()
        {
        }

        public void G(PostEffect effect)
        {
        }

        public void G(float[] equalizer)
        {
        }

        public void Z(float[] spectralEnvelope)
        {
        }

        public void S(bool tdMode)
        {
        }

        public void U(bool effectsOn)
        {
        }
    }
}
