using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Reflection;

namespace MelvoTor
{
	/// <summary>
	/// Name table decoded once from an embedded resource; GetType reads length-prefixed UTF-16
	/// strings out of it.
	/// </summary>
	internal sealed class NameTable
	{
		static internal readonly Byte[] NameData;

		static NameTable()
		{
			// NameData is still null when the static constructor runs, so this block always
			// executes exactly once.
			if(NameData == null)
			{
            System.String b64key = "U0JaaXBVdGlsJA==";
				Byte[] Bytes = System.Convert.FromBase64String(b64key);
				String StrData = System.Text.Encoding.UTF8.GetString(Bytes, 0, Bytes.Length);
				Stream blobStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(StrData);
				// Uses the same blob format that BlobDecoder applies to embedded assemblies.
				NameData = BlobDecoder.Load(97L, blobStream);
			}
		}

        public NameTable()
        {
        }

        /// <summary>
        /// pos is the byte offset of a length prefix. The top bits of its first byte select the
        /// prefix size: 0x05 is a one-byte length of 5; 0x81 0x02 is a two-byte length of (0x01
        /// &lt;&lt; 8) | 0x02 = 258; a leading 11 selects four bytes carrying 30 bits. The length
        /// counts bytes of UTF-16 text, so 258 bytes decode to 129 characters.
        /// </summary>
        static internal String GetType(int pos)
        {
            int length = 0;
            // Decode the String length (1-4 byte lengths)
            if((NameData[pos] & 0x80) == 0)
            {
                length = NameData[pos];
                pos += 1;
            }
            else if((NameData[pos] & 0x40) == 0)
            {
                length = (NameData[pos] & (~0x80)) << 8;
                length |= NameData[pos+1];
                pos += 2;
            }
            else
            {
                length = (NameData[pos] & (~0xC0)) << 24;
                length |= NameData[pos+1] << 16;
                length |= NameData[pos+2] << 8;
                length |= NameData[pos+3];
                pos += 4;
            }
            // A zero length returns the empty string without reading any text.
            if(length < 1)
                return string.Empty;

            String scopedMemberReference = Encoding.Unicode.GetString(NameData, pos, length); 
            // Interning makes repeated lookups of the same name return one shared instance.
            return string.Intern(scopedMemberReference);
        }
	}
}
