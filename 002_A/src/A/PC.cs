using System;
using System.Globalization;

namespace A
{
    /// <summary>
    /// The format provider for numbers and dates written to and read from files.
    /// </summary>
    public static class PC
    {
        public static IFormatProvider G()
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
