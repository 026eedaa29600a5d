using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;

namespace MelvoTor
{
    //! Resource Resolution Marker Class
    sealed class SolidBlocks
    {
        static readonly Assembly embeddedAssembly;

        /// <summary>
        /// Both resolve handlers are registered before the Assembly.Load below, because that load
        /// is itself served by OnAssemblyResolve.
        /// </summary>
        static SolidBlocks()
        {
            AppDomain currDomain = AppDomain.CurrentDomain;
            currDomain.ResourceResolve += new ResolveEventHandler(OnResolveResource);
            currDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

            Assembly currAssembly = Assembly.GetExecutingAssembly();
            string assemblyName = GetAssemblyName(currAssembly);
            embeddedAssembly = Assembly.Load(assemblyName);
        }

        public SolidBlocks() {}
        internal static void Nop() {}

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly currAssembly = Assembly.GetExecutingAssembly();
            string assemblyNamePrefix = GetAssemblyName(currAssembly);
            // Any requested name beginning with the prefix is served from the single resource
            // named by the prefix itself.
            if(e.Name.StartsWith(assemblyNamePrefix))
            {
                Stream stream = currAssembly.GetManifestResourceStream(assemblyNamePrefix);
                byte[] blob = BlobDecoder.Load(97L, stream);
                return Assembly.Load(blob);
            }
            return null;
        }

        private static string GetAssemblyName(Assembly currAssembly)
        {
            string currAssemblyName = currAssembly.FullName;
            int delim = currAssemblyName.IndexOf(',');
            if(delim >= 0)
                currAssemblyName = currAssemblyName.Substring(0, delim);
            return currAssemblyName + '&';
        }

        private static Assembly OnResolveResource(object sender, ResolveEventArgs e)
        {
            // Before the embedded assembly exists there is nothing to offer, and this returns
            // null.
            if(embeddedAssembly == null)
                return embeddedAssembly;
            
            // Search through the resource names
            string[] assemblyNames = embeddedAssembly.GetManifestResourceNames();
            for(int index = 0; index < assemblyNames.Length; index++)
            {
                // Look for a matching name
                if(e.Name == assemblyNames[index])
                    return embeddedAssembly;
            }
            return null;
        }
    }
}
