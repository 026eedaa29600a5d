// Stand-in for the outside licensing library's licence states. Z is the licensed (activated)
// state; the other named states are the ones the About box tells apart. ETO, needs activation, is
// what the stand-in always answers; it comes first, so a state never set is no licence either.
namespace A
{
    public enum WS
    {
        ETO,
        Z,
        ERWTO,
        EWLIC,
        ERWOTO,
        ETI,
    }
}
