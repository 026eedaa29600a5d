using System;
using System.Globalization;

namespace A
{
    /// <summary>
    /// The format provider for numbers and dates written to and read from files.
    /// </summary>
    public static class FileCulture
    {
        public static IFormatProvider FormatProvider()
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
