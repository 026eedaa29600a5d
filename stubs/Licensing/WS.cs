// Stand-in for the outside licensing library's licence states. Z is the licensed (activated)
// state; the other named states are the ones the About box tells apart. None, no licence, is
// what the stand-in always answers.
namespace A
{
    public enum WS
    {
        None,
        Z,
        ERWTO,
        EWLIC,
        ERWOTO,
        ETI,
        ETO,
    }
}
