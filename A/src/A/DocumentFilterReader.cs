/*
 * Extracts plain text from a document file through the Windows IFilter COM interface. The file is
 * loaded through IPersistFile and the filter is initialised. Each text chunk is then read in
 * pieces of up to 1000 characters, which are appended to one string. COM errors are written to the
 * console instead of being thrown, and whatever text was gathered is returned through sTextOut.
 */
using System;
using System.Text;

namespace A
{
    public sealed class DocumentFilterReader
    {
        public DocumentFilterReader()
        {
        }

        public void LoadDoc(string sFilename, ref string sTextOut)
        {
            string sText = "";
            int nTextLen = 0;

            try
            {
                // The same COM object is cast both to IFilter and to IPersistFile.
                IFilter wordDocument = (IFilter)new QR();
                ((System.Runtime.InteropServices.ComTypes.IPersistFile)wordDocument).Load(sFilename, 0);

                uint uiUnitsToRange = 0;
                StatChunk unitTraits;
                unitTraits = default(StatChunk); /* Initialize StatChunk (struct) to 0/false/null. */
                wordDocument.Init(FilterInitFlags.None, 0, null, ref uiUnitsToRange);

                int hResult = 0;

                // hResult is not reassigned inside the loop, so leaving it depends on GetChunk
                // throwing a COMException that the outer catch handles.
                while (hResult == 0)
                {
                    wordDocument.GetChunk(out unitTraits); /* unitTraits -> Output variable. */

                    // Only chunks whose Flags equal ChunkState.Text are read for text.
                    if (unitTraits.Flags == ChunkState.Text)
                    {
                        uint uiCharSize;
                        int hResult2;
                    
                        uiCharSize = 1000;
                        hResult2 = 0; 
                
                        
                        // Reading goes on after S_OK or FILTER_S_LAST_TEXT; any negative code,
                        // such as FILTER_E_NO_MORE_TEXT, stops the loop without appending.
                        while (hResult2 == FilterCodes.FILTER_S_LAST_TEXT || hResult2 == 0) 
                        {
                            try
                            {
                                // Reset on every pass because GetText overwrites it with the count
                                // actually written, which then bounds the ToString call.
                                uiCharSize = 1000;
                                var tempBuilder = new System.Text.StringBuilder((int)uiCharSize); 
                                hResult2 = wordDocument.GetText(ref uiCharSize, tempBuilder);
                                if (hResult2 >= 0)
                                {
                                    sText += tempBuilder.ToString(0, (int)uiCharSize);
                                }
                                nTextLen++;
                            }
                            catch (System.Runtime.InteropServices.COMException comExc)
                            {
                                System.Console.WriteLine(comExc.Data + Messages.BLACKSLASH_N + comExc.Message + Messages.BLACKSLASH_N);
                                // Leaves only this chunk's text loop; the outer loop goes on to
                                // the next GetChunk.
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException comExc)
            {
                Console.WriteLine(comExc.Data + Messages.BLACKSLASH_N + comExc.Message + Messages.BLACKSLASH_N);
            }
            // After a COM failure this still returns the text read before it, which may be empty.
            sTextOut = sText;
        }
    }
}
