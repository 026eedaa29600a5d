// Stand-in for the outside licensing library's system information calls: they give empty values.
namespace A
{
    public static class Sys
    {
        public static string GetLastDebugString(int productId)
        {
            return string.Empty;
        }

        public static void GetWindowsVersion(int productId, ref string osInfo, ref int version)
        {
            osInfo = string.Empty;
            version = 0;
        }
    }
}
