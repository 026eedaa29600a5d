using System.IO;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace A
{
    /// <summary>
    /// Conversion of stored sound clips (WAV) to the raw PCM the output plays.
    /// </summary>
    public static class SoundClips
    {
        /// <summary>
        /// Whether the stream holds a WAV file. The position is left where it was.
        /// </summary>
        public static bool IsWave(Stream stream)
        {
            long position = stream.Position;
            byte[] header = new byte[12];
            stream.Seek(0, SeekOrigin.Begin);
            int read = stream.Read(header, 0, header.Length);
            stream.Position = position;
            return read == header.Length
                && header[0] == 'R' && header[1] == 'I' && header[2] == 'F' && header[3] == 'F'
                && header[8] == 'W' && header[9] == 'A' && header[10] == 'V' && header[11] == 'E';
        }

        /// <summary>
        /// The clip's samples as raw PCM of the given bits (16 or 24), channels and rate, rewound;
        /// null for another bit depth. A speed above 1 makes the clip play faster (and higher).
        /// </summary>
        public static Stream DecodeToPcm(Stream wave, double speed, int bits, int channels, double rate)
        {
            wave.Seek(0, SeekOrigin.Begin);
            using (WaveFileReader reader = new WaveFileReader(wave))
            {
                ISampleProvider samples = reader.ToSampleProvider();
                if (samples.WaveFormat.Channels == 1 && channels == 2)
                {
                    samples = new MonoToStereoSampleProvider(samples);
                }
                else if (samples.WaveFormat.Channels == 2 && channels == 1)
                {
                    samples = new StereoToMonoSampleProvider(samples);
                }
                int sampleRate = (int)(rate / speed);
                if (samples.WaveFormat.SampleRate != sampleRate)
                {
                    samples = new WdlResamplingSampleProvider(samples, sampleRate);
                }
                IWaveProvider output;
                if (bits == 16)
                {
                    output = new SampleToWaveProvider16(samples);
                }
                else if (bits == 24)
                {
                    output = new SampleToWaveProvider24(samples);
                }
                else
                {
                    return null;
                }
                MemoryStream pcm = new MemoryStream();
                byte[] buffer = new byte[65536];
                int read;
                while ((read = output.Read(buffer, 0, buffer.Length)) > 0)
                {
                    pcm.Write(buffer, 0, read);
                }
                pcm.Seek(0, SeekOrigin.Begin);
                return pcm;
            }
        }
    }
}
