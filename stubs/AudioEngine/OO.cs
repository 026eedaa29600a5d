// Stand-in for the native audio engine's settings block, which JO, WO and CO take. The stand-ins
// apply no effects, so nothing reads these values. A short name that the callers assign with
// more than one type keeps one of them; the others have the names ActorView gives them.
namespace A
{
    public sealed class OO
    {
        public float G;
        public int FrameSize;
        public int Z;
        public float Offset;
        public float U;
        public int HopSize;
        public int J;
        public bool Enabled;
        public int K;
        public bool Normalize;
        public bool Mono;
        public float Threshold;
        public float S;
        public float[] Window;
        public bool UseWindow;
    }
}
