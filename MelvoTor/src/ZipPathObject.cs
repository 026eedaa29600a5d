using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using MelvoTor;
using SBZipUtil;
using SBPackage = SBUtility.SBZIPFileTransferWithNaming;

namespace SBUtility
{
    /// <summary>
    /// Collects SBPackage items and writes them into one zip archive, either the file at
    /// ArchivePath or a memory stream. Items flagged Compressed are copied from the archive set
    /// through Storage.
    /// </summary>
    public sealed class SBZIPInterface
    {
        #region	Properties
        private string zipPath;
        private SBPackageCollection fileList;
        private ZipPathList sourceFile;
        /// <summary>
        /// ArchivePath values already written during the current build. A later item with the same
        /// ArchivePath is skipped, so the first one wins.
        /// </summary>
        private Hashtable dirList;

        public ZipPathList Storage
        {
            get {return sourceFile;}
            set {sourceFile = value;}
        }

        public string ArchivePath
        {
            get {return zipPath;}
            set {zipPath = value;}
        }
        #endregion

        #region	Constructors
        public SBZIPInterface(string _zipfile)  
        {
            dirList = new Hashtable();
            zipPath = _zipfile;
            fileList = new SBPackageCollection();
            InitCodePage();
        }   

        /// <summary>
        /// ArchivePath must be set before Create is called; CreateMemoryStream does not use it.
        /// </summary>
        public SBZIPInterface()  
        {
            dirList = new Hashtable();
            fileList = new SBPackageCollection();
            InitCodePage();
        }   
        #endregion

        //! Set a default zip package code page (ansi or wide char)
        private void InitCodePage()
        {
            // Same setup as in ZipPathList: it sets SharpZipLib's process-wide default code page.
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

        /// <summary>
        /// Reset SBPackageCollection object.
        /// </summary>
        public void Clear()
        {
            fileList.Clear();
        }

        /// <summary>
        /// Add new SBPackage item to the list.
        /// </summary>
        public void Add(SBPackage pkgFile)
        {
            fileList.Add(pkgFile);
        }

        /// <summary>
        /// Add new SBPackage item to the list.
        /// </summary>
        public void Add(string file)
        {
            fileList.Add(new SBPackage(file));
        }

        /// <summary>
        /// Add new SBPackage item to the list.
        /// </summary>
        public void Add(string file, string path)
        {
            fileList.Add(new SBPackage(file, path));
        }

        /// <summary>
        /// Add new SBPackage item to the list.
        /// </summary>
        public void Add(string file, byte[] buffer)
        {
            fileList.Add(new SBPackage(file, buffer));
        }

        /// <summary>
        /// Stores a disk file under entryName. The package on disk is complete when this returns.
        /// </summary>
        public void StoreFile(string file, string entryName)
        {
            Add(file, entryName);
            Update();
        }

        /// <summary>
        /// Copies the entry of Storage named by the item's FilePath (its name there) into the package
        /// under its ArchivePath. The package on disk is complete when this returns.
        /// </summary>
        public void TransferFromForeignZipFile(SBPackage pkgFile)
        {
            Add(pkgFile);
            Update();
        }

        /// <summary>
        /// Packages are not signed: this program holds no signing key, so the package stays as it is.
        /// </summary>
        public void AuthorizeZIPFile()
        {
        }

        /// <summary>
        /// Writes the items added since the last call into the package at ArchivePath: the first
        /// call makes a new package (replacing any file there), later ones add to it in place.
        /// </summary>
        private void Update()
        {
            ZipFile zip = (dirList.Count == 0) ? ZipFile.Create(zipPath) : new ZipFile(File.Open(zipPath, FileMode.Open, FileAccess.ReadWrite));
            try
            {
                zip.BeginUpdate(new DiskArchiveStorage(zip, FileUpdateMode.Direct));
                foreach(SBPackage pkgfile in fileList)
                {
                    if(!dirList.Contains(pkgfile.ArchivePath))
                    {
                        if(pkgfile.IsCompressed)
                            zip.Add(new StreamSource(sourceFile.Read(pkgfile.FilePath)), pkgfile.ArchivePath);
                        else
                            zip.Add(pkgfile.FilePath, pkgfile.ArchivePath);
                        dirList.Add(pkgfile.ArchivePath, 0);
                    }
                }
                zip.CommitUpdate();
            }
            finally
            {
                zip.Close();
            }
        }

        private sealed class StreamSource : IStaticDataSource
        {
            private Stream stream;

            public StreamSource(Stream _stream)
            {
                stream = _stream;
            }

            public Stream GetSource()
            {
                return stream;
            }
        }

        /// <summary>
        /// Create Zip archive.
        /// </summary>
        public void Create() 
        {
            // Each build starts with an empty duplicate set, so the same list can be written more
            // than once.
            dirList = new Hashtable();
            ZipOutputStream zipOut = new ZipOutputStream(File.Create(zipPath));
            try
            {
                zipOut.SetLevel(5);   // 0 - store only to 9 - means best compression
                byte[] buffer = new byte[2048];

                // Loop through the fileList adding our files to our Zip file
                foreach(SBPackage pkgfile in fileList)
                {
                    if(!dirList.Contains(pkgfile.ArchivePath))
                    {
                        string readPath;
                        System.DateTime writeTime = System.DateTime.UtcNow;
                        long readSize = 0;
                        Stream readStream = null;
                        // A Compressed item with no Storage set, or one that Storage does not hold,
                        // falls through to the byte array or the disk file.
                        if(pkgfile.IsCompressed && sourceFile != null && (readStream = sourceFile.Read(pkgfile.ArchivePath)) != null)
                        {
                            // The source entry is found by substring match, so the first entry whose
                            // name contains ArchivePath is used. It is stored under its last path
                            // segment only, with "docs/a.txt" becoming "a.txt". The timestamp comes
                            // from a FileInfo built on that name, which resolves against the current
                            // directory.
                            FileInfo fileinfo = new FileInfo(pkgfile.ArchivePath);
                            readPath = fileinfo.Name;
                            writeTime = fileinfo.LastWriteTime;
                            readSize = readStream.Length;
                        }
                        else if(pkgfile.IsByteArray)
                        {
                            readStream = new MemoryStream(pkgfile.ByteArray, false);
                            readPath = pkgfile.ArchivePath;
                            readSize = readStream.Length;
                        }
                        else
                        {
                            // A disk file keeps its ArchivePath as the entry name and is stamped with
                            // the current UTC time, not with the file's own write time.
                            readPath = pkgfile.ArchivePath;
                            readStream = File.OpenRead(pkgfile.FilePath);
                            writeTime = System.DateTime.UtcNow;
                            readSize = readStream.Length;
                        }
                        try
                        {
                            // Then we create an entry in the ZipOutputStream to put our next file in.
                            ZipEntry zipEntry = new ZipEntry(readPath);

                            // set write time of source file to the zip entry header 
                            zipEntry.DateTime = writeTime;
                            zipEntry.Size = readSize;

                            // Compress and store loop
                            zipOut.PutNextEntry(zipEntry);
                            {
                                // Using a fixed size buffer here makes no noticeable difference for output
                                // but keeps a lid on memory usage.
                                int size = readStream.Read(buffer, 0, buffer.Length);
                                while(size > 0)
                                {
                                    zipOut.Write(buffer, 0, size);
                                    size = readStream.Read(buffer, 0, buffer.Length);
                                }
                            }
                        }
                        finally
                        {
                            readStream.Close();
                        }
                        // The path is recorded only after the entry has been fully written.
                        dirList.Add(pkgfile.ArchivePath, 0);
                    }
                }
                // Finish writes the central directory; without it the output is not a readable zip.
                zipOut.Finish();
            }
            finally
            {
                zipOut.Close();
            }
        }

        /// <summary>
        /// Create Zip archive.
        /// </summary>
        public MemoryStream CreateMemoryStream() 
        {
            dirList = new Hashtable();
            MemoryStream msWrite = new MemoryStream();
            ZipOutputStream zipOut = new ZipOutputStream(msWrite);
            zipOut.SetLevel(5);   // 0 - store only to 9 - means best compression
            byte[] buffer = new byte[2048];

            // Loop through the fileList adding our files to our Zip file
            foreach(SBPackage pkgfile in fileList)
            {
                // Items with an empty FilePath are skipped here, including byte arrays added under
                // an empty name.
                if(pkgfile.FilePath.Length > 0)
                {
                    if(!dirList.Contains(pkgfile.ArchivePath))
                    {
                        string readPath;
                        System.DateTime writeTime;
                        long readSize = 0;
                        Stream readStream = null;
                        if(pkgfile.IsCompressed && sourceFile != null && (readStream = sourceFile.Read(pkgfile.ArchivePath)) != null)
                        {
                            FileInfo fileinfo = new FileInfo(pkgfile.ArchivePath);
                            readPath = fileinfo.Name;
                            writeTime = fileinfo.LastWriteTime;
                            readSize = readStream.Length;
                        }
                        else if(pkgfile.IsByteArray)
                        {
                            readStream = new MemoryStream(pkgfile.ByteArray, false);
                            readPath = pkgfile.ArchivePath;
                            readSize = readStream.Length;
                            writeTime = System.DateTime.UtcNow;
                        }
                        else
                        {
                            // Unlike Create, a disk file is stored under its bare file name with
                            // its own last write time. ArchivePath serves only for duplicate
                            // detection.
                            FileInfo fileinfo = new FileInfo(pkgfile.FilePath);
                            readPath = fileinfo.Name;
                            readStream = File.OpenRead(pkgfile.FilePath);
                            writeTime = fileinfo.LastWriteTime;
                            readSize = readStream.Length;
                        }
                        // Then we create an entry in the ZipOutputStream to put our next file in.
                        ZipEntry zipEntry = new ZipEntry(readPath);

                        // set write time of source file to the zip entry header 
                        zipEntry.DateTime = writeTime;
                        zipEntry.Size = readSize;

                        // Compress and store loop
                        zipOut.PutNextEntry(zipEntry);
                        {
                            // Using a fixed size buffer here makes no noticeable difference for output
                            // but keeps a lid on memory usage.
                            int size = readStream.Read(buffer, 0, buffer.Length);
                            while(size > 0)
                            {
                                zipOut.Write(buffer, 0, size);
                                size = readStream.Read(buffer, 0, buffer.Length);
                            }
                        }
                        readStream.Close();
                        dirList.Add(pkgfile.ArchivePath, 0);
                    }
                }
            }
            zipOut.Finish();
            // By default, closing zipOut also closes msWrite, so the caller gets a closed stream
            // whose ToArray still returns the archive bytes.
            zipOut.Close();
            return msWrite;
        }
    }
}
