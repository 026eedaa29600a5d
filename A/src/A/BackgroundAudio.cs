using System;

namespace A
{
    /// <summary>
    /// The background audio the recorder can mix under a take, as 16-bit PCM in the output's
    /// format. Nothing in the program loads a background, so it is empty.
    /// </summary>
    public static class BackgroundAudio
    {
        private static byte[] background = new byte[0];

        public static byte[] GetSamples()
        {
            return background;
        }

        /// <summary>
        /// Adds the background from offset on into buffer, sample by sample, clipping at the
        /// 16-bit limits.
        /// </summary>
        public static void Mix(ref byte[] buffer, byte[] source, int offset)
        {
            for (int i = 0; i + 1 < buffer.Length && offset + i + 1 < source.Length; i += 2)
            {
                int sample = (short)(buffer[i] | buffer[i + 1] << 8) + (short)(source[offset + i] | source[offset + i + 1] << 8);
                sample = Math.Max(Math.Min(sample, short.MaxValue), short.MinValue);
                buffer[i] = (byte)sample;
                buffer[i + 1] = (byte)(sample >> 8);
            }
        }
    }
}
