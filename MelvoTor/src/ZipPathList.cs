using System;
using System.IO;
using System.Collections;
using System.Threading;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace SBZipUtil
{
    /// <summary>
    /// Read-only view of one zip package, which is a disk file, a copy of a held memory stream, or
    /// a manifest resource. Every call reopens the source and scans entries from the start.
    /// </summary>
    public sealed class ZipPathList
    {
        #region Properties

        // handles resource based zip file package
        private string zipPath;
        private MemoryStream zipMemoryStream;
        private System.Reflection.Assembly zipAssembly;

        public string PackagePath
        {
            get {return zipPath;}
        }

        public bool Empty
        {
            // True for instances built from a MemoryStream, whose path is set to an empty string.
            get {return (zipPath.Length == 0);}
        }

        #endregion

        #region	Constructors
        public ZipPathList(string zipfile)  
        {
            zipPath = zipfile;
            zipMemoryStream = null;
            InitCodePage();
        }    
        public ZipPathList(MemoryStream zipfile)  
        {
            zipMemoryStream = zipfile;
            zipPath = "";
            InitCodePage();
        }    
        #endregion

        //! Set a default zip package code page (ansi or wide char)
        private void InitCodePage()
        {
            // Sets SharpZipLib's process-wide default code page, so constructing any instance
            // changes entry-name decoding for every archive opened afterwards. Whichever of 437 or
            // 1252 appears first in Encoding.GetEncodings() wins; the culture's code page is kept
            // only when neither is listed.
            int codePage = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage;
            if(1 == codePage)
            {
                codePage = System.Text.Encoding.Default.CodePage;
            }
            System.Text.EncodingInfo[] encodings = System.Text.Encoding.GetEncodings();
            foreach(System.Text.EncodingInfo encoding in encodings)
            {
                if(encoding.CodePage == 437)
                {
                    codePage = 437;
                    break;
                }
                else if(encoding.CodePage == 1252)
                {
                    codePage = 1252;
                    break;
                }
            }
            ZipConstants.DefaultCodePage = codePage;
        }

        public void Assembly(System.Reflection.Assembly assembly)
        {
            zipAssembly = assembly;
        }

        private Stream GetZipStream()
        {
            Stream readStream = null;
            // A fresh copy is made on every call so the caller can close or consume it without
            // disturbing the held stream; WriteTo copies the whole buffer whatever its position.
            if(zipMemoryStream != null)
            {
                readStream = new System.IO.MemoryStream();
                zipMemoryStream.WriteTo(readStream);
                readStream.Seek(0, SeekOrigin.Begin);
            }
            else if(File.Exists(zipPath))
            {
                readStream = File.OpenRead(zipPath);
            }
            else 
            {
                // Falls back to a manifest resource named by zipPath, in the assembly set through
                // Assembly() or else the entry assembly. A missing resource gives a null stream.
                if(zipAssembly == null)
                    zipAssembly = System.Reflection.Assembly.GetEntryAssembly();
                readStream = zipAssembly.GetManifestResourceStream(zipPath);
            }
            return readStream;
        }

        /// <summary>
        /// Returns the names of all entries that contain search as a substring, in archive order.
        /// The match is culture-sensitive and not an equality test.
        /// </summary>
        public string[] Enumerate(string search) 
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            ZipInputStream zipIn = new ZipInputStream(GetZipStream());
            ZipEntry entry = null;

            try
            {
                while((entry = zipIn.GetNextEntry()) != null)
                {
                    if(entry.Name.IndexOf(search) >= 0)
                    {
                        al.Add(entry.Name);
                    }
                }
            }
            finally
            {
                zipIn.Close();
            }

            return al.ToArray(typeof(System.String)) as string[];
        }

        /// <summary>
        /// Same substring test as Enumerate, stopping at the first match.
        /// </summary>
        public bool Contains(string search) 
        {
            bool bMatch = false;
            ZipInputStream zipIn = new ZipInputStream(GetZipStream());
            ZipEntry entry = null;

            try
            {
                while((entry = zipIn.GetNextEntry()) != null)
                {
                    if(entry.Name.IndexOf(search) >= 0)
                    {
                        bMatch = true;
                        break;
                    }
                }
            }
            finally
            {
                zipIn.Close();
            }

            return bMatch;
        }

        /// <summary>
        /// Returns the first entry whose name contains search, fully decompressed and rewound to
        /// position 0. Returns null when no entry matches or search is empty.
        /// </summary>
        public MemoryStream Read(string search) 
        {
            MemoryStream outStream = null;
            if(search != string.Empty)
            {
                ZipInputStream zipIn = new ZipInputStream(GetZipStream());
                ZipEntry entry = null;
                int size = 0;
                int buf_size = 2048;
                byte[] data = new byte[buf_size];

                try
                {
                    while((entry = zipIn.GetNextEntry()) != null)
                    {
                        if(entry.Name.IndexOf(search) >= 0)
                        {
                            outStream = new MemoryStream();
                            while((size = zipIn.Read(data, 0, data.Length)) > 0) 
                            {
                                outStream.Write(data, 0, size);
                            }
                            outStream.Flush();
                            outStream.Seek(0, SeekOrigin.Begin);
                            break;
                        }
                    }
                }
                finally
                {
                    zipIn.Close();
                }
            }

            return outStream;
        }

        /// <summary>
        /// Read, under the name the project reader (this[name]) calls it by.
        /// </summary>
        public MemoryStream this[string search]
        {
            get {return Read(search);}
        }

        /// <summary>
        /// On a match the returned stream is the open ZipInputStream positioned at that entry's
        /// data, and the caller must close it. streamLength comes from the entry header and is -1
        /// when the header does not record the size.
        /// </summary>
        public Stream FindStream(string search, out long streamLength) 
        {
            Stream retStream = null;
            streamLength = 0;
            if(search != string.Empty)
            {
                ZipInputStream zipIn = new ZipInputStream(GetZipStream());
                ZipEntry entry = null;
                try
                {
                    while((entry = zipIn.GetNextEntry()) != null)
                    {
                        if(entry.Name.IndexOf(search) >= 0)
                        {
                            streamLength = entry.Size;
                            retStream = zipIn;
                            break;
                        }
                    }
                }
                finally
                {
                    // 1st check done - Close up if stream wasn't found
                    if(retStream == null)
                        zipIn.Close();
                }
            }
            return retStream;
        }

        public void Extract(string entryName, string extractPath) 
        {
            if(entryName != string.Empty)
            {
                ZipInputStream zipIn = new ZipInputStream(GetZipStream());
                ZipEntry entry = null;
                int size = 0;
                int buf_size = 65536;
                byte[] data = new byte[buf_size];

                try
                {
                    while((entry = zipIn.GetNextEntry()) != null)
                    {
                        // Unlike the other lookups, this requires an exact name match. An existing
                        // file at extractPath is overwritten.
                        if(entry.Name == entryName)
                        {
                            FileStream outFile = new FileStream(extractPath, FileMode.Create, FileAccess.Write);
                            try
                            {
                                while((size = zipIn.Read(data, 0, data.Length)) > 0) 
                                {
                                    outFile.Write(data, 0, size);
                                }
                                outFile.Flush();
                            }
                            finally
                            {
                                outFile.Close();
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    zipIn.Close();
                }
            }
        }
    }
}
