namespace SBUtility
{
	/// <summary>
	/// Describes one item to be written to an archive: a disk file, an in-memory buffer, or, when
	/// PassFromForeignFile is set, an entry copied out of another archive, looked up there by its
	/// FilePath when transferred (SBZIPInterface.TransferFromForeignZipFile) and by its ArchivePath by Create.
	/// </summary>
	public sealed class SBZIPFileTransferWithNaming
	{
        private string filePath;
        private string entryPath;
        private bool compressed;
        private byte[] byteArray;

		#region	Constructors
		public SBZIPFileTransferWithNaming(string _filePath)  
		{
            compressed = false;
            filePath = _filePath;
            // The entry name defaults to the bare file name, so "C:\data\report.txt" is stored as
            // "report.txt".
            entryPath = System.IO.Path.GetFileName(_filePath);
            byteArray = null;
		}    
        public SBZIPFileTransferWithNaming(string _filePath, string _entryPath)  
        {
            compressed = false;
            filePath = _filePath;
            entryPath = _entryPath;
            byteArray = null;
        }   
        public SBZIPFileTransferWithNaming(string _filePath, byte[] _byteArray)  
        {
            compressed = false;
            filePath = _filePath;
            entryPath = System.IO.Path.GetFileName(_filePath);
            byteArray = _byteArray;
        }   
		#endregion

        #region	Properties
        public string ArchivePath  
        {
            get {return entryPath;}
            set {entryPath = value;}
        }
        public string FilePath  
        {
            get {return filePath;}
        }
        public byte[] ByteArray  
        {
            get {return byteArray;}
        }
        public bool PassFromForeignFile  
        {
            get {return compressed;}  
            set {compressed = value;}  
        }
        public bool IsCompressed  
        {
            get {return compressed;}  
        }
        //! test for whether byte array member has an array to compress
        public bool IsByteArray  
        {
            // A non-null array, even a zero-length one, takes precedence over FilePath when the
            // archive is built.
            get {return (byteArray != null);}
        }
        #endregion
    }
}
