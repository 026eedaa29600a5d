using System;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;

namespace MelvoTor
{
    /// <summary>
    /// Takes one string but keeps nothing from it; only its use in metadata remains.
    /// </summary>
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
