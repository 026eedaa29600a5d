// Stand-in for the native audio engine's decode callback: SO calls it with the number of bytes
// it has just put into the caller's buffer, and with 0 once the file has ended.
namespace A
{
    public delegate void LW(int bytesRead);
}
