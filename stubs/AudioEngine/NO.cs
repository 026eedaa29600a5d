// Stand-in for the native export encoder's preset entry, as WO.bip lists them: G is the name.
namespace A
{
    public sealed class NO
    {
        public string G;
    }
}
