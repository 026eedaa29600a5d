using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Reflection;

namespace MelvoTor
{
    /// <summary>
    /// Decodes blobs laid out as a header, a flag byte, and a payload that may be DES-encrypted,
    /// deflated, both or neither. Returns the plain payload bytes.
    /// </summary>
    internal sealed class BlobDecoder
    {
        private static readonly object m_syncPad;
        private static readonly int m_maxBuffer;
        private static readonly int m_minBuffer;
        /// <summary>
        /// Reused across calls and guarded by m_syncPad. Results leave through ToArray, which
        /// copies, so callers never share these buffers.
        /// </summary>
        private static readonly MemoryStream m_decipherBuffer = null;
        private static readonly MemoryStream m_deflateBuffer = null;

        static BlobDecoder()
        {
            m_maxBuffer = Int32.MaxValue;
            m_minBuffer = Int32.MinValue;
            m_decipherBuffer = new MemoryStream(0);
            m_deflateBuffer = new MemoryStream(0);
            m_syncPad = new object();
        }

        public BlobDecoder()
        {
        }

        /// <summary>
        /// Builds an 8-byte key from the assembly's public key token.
        /// "PublicKeyToken=0123456789abcdef" parses to one 64-bit value; on a little-endian host,
        /// reversing GetBytes yields 01 23 45 67 89 ab cd ef, in the text's order. Returns null
        /// when there is no token or the token reads "null".
        /// </summary>
        private static byte[] GetTokenKey(Assembly callerAssembly)
        {
            try
            {
                String assemblyName = callerAssembly.FullName;
                int keyPos = assemblyName.IndexOf("PublicKeyToken=");
                if(keyPos < 0)
                    keyPos = assemblyName.IndexOf("publickeytoken=");

                // No Token Key
                if(keyPos < 0)
                {
                    System.Diagnostics.Debug.Fail("Caution: PublicKeyToken not found in assembly");
                    return null;
                }

                // 15 is the length of "PublicKeyToken=", so keyPos now points at the first token
                // character.
                keyPos += 15;

                if(assemblyName[keyPos] == 'n' || assemblyName[keyPos] == 'N')
                    return null;

                // Token Key Exists
                String keyString = assemblyName.Substring(keyPos, 16);
                long keyHex = long.Parse(keyString, System.Globalization.NumberStyles.HexNumber);
                byte[] tokenKey = BitConverter.GetBytes(keyHex);
                Array.Reverse(tokenKey);
                return tokenKey;
            }
            catch(System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Problem with Assembly Token Key: " + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Decoding is serialized because the decipher and deflate buffers are static and are
        /// overwritten on every call.
        /// </summary>
        internal static byte[] Load(System.IO.Stream inStream)
        {
            byte[] buf = null;

            // The shared buffers are guarded against concurrent use.
            lock(m_syncPad) 
            {
                buf = Unpack(97L, inStream);
            }
            return buf;
        }

        /// <summary>
        /// key is ignored and 97 is always passed on. If HostProtectionException escapes, the
        /// stream is decoded again without taking the lock.
        /// </summary>
        internal static byte[] Load(long key, System.IO.Stream inStream)
        {
            try
            {
                return Load(inStream);
            }
            catch(System.Security.HostProtectionException ex)
            {
                System.Diagnostics.Debug.WriteLine("Load(): "+ex.ToString());
            }
            return BlobDecoder.Unpack(97L, inStream);
        }

        //! The key passed in has no significance here except ensuring
        //! the same signature with all routines using the one class.
        internal static byte[] Unpack(long key, System.IO.Stream inStream)
        {
            // Stream layout: three skipped bytes, one inverted flag byte, then for encrypted data
            // an 8-byte IV and an 8-byte key before the ciphertext. Decryption runs first and
            // feeds the inflater. The stream must be seekable, because Length and Position are
            // read.
            System.IO.Stream xorBuf = inStream;
            System.IO.MemoryStream uncompStream = null;
            int inByte;

            // Skip the first three header bytes
            for(inByte = 1; inByte < 4; inByte++) 
            {
                inStream.ReadByte();
            }

            ushort flags = (ushort)inStream.ReadByte();
            // The flag byte is stored inverted. A stored 0xF5 becomes 0xFF0A, which sets both 0x2
            // (encrypted) and 0x8 (deflated). At end of stream ReadByte's -1 inverts to 0, so
            // neither flag is set.
            flags = (ushort)~flags;
            // At this point, flags describes the assembly states through a bitfield: 
            // compressed or uncompressed - and encrypted or unencrypted.

            if((flags & 0x2) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider provider = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] bytesIV = new byte[8];
                // The IV comes before the key in the stream.
                inStream.Read(bytesIV, 0, 8);
                provider.IV = bytesIV;

                byte[] bytesXorKey = new byte[8];
                inStream.Read(bytesXorKey, 0, 8);
                bool pubTokenNil = true;
                foreach(byte b in bytesXorKey)
                {
                    if(b != 0)
                    {
                        pubTokenNil = false;
                        break;
                    }
                }

                if(pubTokenNil)
                    bytesXorKey = GetTokenKey(System.Reflection.Assembly.GetExecutingAssembly());

                provider.Key = bytesXorKey;

                if(m_decipherBuffer == null)
                {
                    if(m_maxBuffer == Int32.MaxValue)
                        m_decipherBuffer.Capacity = (int)inStream.Length;
                    else
                        m_decipherBuffer.Capacity = m_maxBuffer;
                }
                // The shared buffer is reset rather than reallocated, so it keeps the capacity it
                // grew to in earlier calls.
                m_decipherBuffer.SetLength(0);
                m_decipherBuffer.Position = 0;

                System.Security.Cryptography.ICryptoTransform cryptTransform = provider.CreateDecryptor();
                int inBuf = cryptTransform.InputBlockSize;
                byte[] bytesIn = new byte[cryptTransform.OutputBlockSize];
                byte[] bytesOut = new byte[cryptTransform.InputBlockSize];

                int priorPosition = (int)inStream.Position;
                // Whole blocks are transformed while more than one block remains, and the rest
                // goes to TransformFinalBlock, which strips the padding. With 24 ciphertext bytes
                // the loop handles the first 16 and the final call gets the last 8. The strict <
                // keeps the final block non-empty.
                while((priorPosition + inBuf) < inStream.Length)
                {
                    inStream.Read(bytesOut, 0, inBuf);
                    int outBytes = cryptTransform.TransformBlock(bytesOut, 0, inBuf, bytesIn, 0);
                    m_decipherBuffer.Write(bytesIn, 0, outBytes);
                    priorPosition += inBuf;
                }
                inStream.Read(bytesOut, 0, (int)(inStream.Length - priorPosition));
                byte[] decipherBytes = cryptTransform.TransformFinalBlock(bytesOut, 0, (int)(inStream.Length - priorPosition));
                m_decipherBuffer.Write(decipherBytes, 0, decipherBytes.Length);

                // Move the Inflate stream to the buffered stream without copying
                xorBuf = m_decipherBuffer;
                // Rewound so the inflater reads the decrypted bytes from the start.
                xorBuf.Position = 0;
                uncompStream = m_decipherBuffer;
            }

            // When both flags are set, the inflater reads the decrypted buffer. When only this
            // flag is set, it reads straight from inStream after the flag byte.
            if((flags & 0x8) != 0)
            {
                if(m_deflateBuffer == null)
                {
                    if(m_minBuffer == Int32.MinValue)
                        m_deflateBuffer.Capacity = (int)xorBuf.Length * 2;
                    else
                        m_deflateBuffer.Capacity = m_minBuffer;
                }
                m_deflateBuffer.SetLength(0);
                m_deflateBuffer.Position = 0;

                // DeflateStream expects raw deflate data with no zlib or gzip header.
                System.IO.Compression.DeflateStream inflate = new System.IO.Compression.DeflateStream(xorBuf, System.IO.Compression.CompressionMode.Decompress);
                int chunkSize = 1000;
                byte[] deflateChunks = new byte[chunkSize];

                int read = 0;
                do 
                {
                    read = inflate.Read(deflateChunks, 0, chunkSize);
                    if(read > 0)
                        m_deflateBuffer.Write(deflateChunks, 0, read);
                } while(read > 0);

                // When both flags are set, this replaces the decrypted result.
                uncompStream = m_deflateBuffer;
            }

            // Check the decoded stream - it stays empty if both are turned off
            if(uncompStream != null)
            {
                // Transfer the decoded stream to a byte array of content only
                return uncompStream.ToArray();
            }

            // Transfer the uncompressed CIL and metadata to a byte array with no waste
            byte[] cilMetaBytes = new byte[inStream.Length - inStream.Position];
            // With neither flag set, the rest of inStream after the flag byte is returned
            // unchanged.
            inStream.Read(cilMetaBytes, 0, cilMetaBytes.Length);
            return cilMetaBytes;
        }
	}
}
