// Stand-in for the COM document filter (a registered IFilter coclass) that DocumentFilterReader creates to read a
// document's text. There is no COM here: the document loads, and the filter reports at once that
// it has no chunks (FILTER_E_END_OF_CHUNKS, as a COM call raises it), so DocumentFilterReader returns no text.
// Members DocumentFilterReader does not call are not supported.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace A
{
    public class QR : IFilter, IPersistFile
    {
        public void Load(string fileName, int mode)
        {
        }

        public void Init(FilterInitFlags flags, uint attributeCount, FullPropSpec[] attributes, ref uint resultFlags)
        {
        }

        public void GetChunk(out StatChunk chunk)
        {
            throw new COMException(null, FilterCodes.FILTER_E_END_OF_CHUNKS);
        }

        public int GetText(ref uint bufferLength, StringBuilder buffer)
        {
            return FilterCodes.FILTER_E_NO_MORE_TEXT;
        }

        public void GetValue(ref UIntPtr propValue)
        {
            throw new NotSupportedException();
        }

        public void BindRegion(FilterRegion origin, ref Guid riid, ref UIntPtr unknown)
        {
            throw new NotSupportedException();
        }

        public void GetClassID(out Guid classId)
        {
            throw new NotSupportedException();
        }

        public int IsDirty()
        {
            throw new NotSupportedException();
        }

        public void Save(string fileName, bool remember)
        {
            throw new NotSupportedException();
        }

        public void SaveCompleted(string fileName)
        {
            throw new NotSupportedException();
        }

        public void GetCurFile(out string fileName)
        {
            throw new NotSupportedException();
        }
    }
}
