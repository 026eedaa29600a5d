/*
 * Defines the record layouts and enums exchanged with native code, plus the COM IFilter interface
 * and the structures it uses to read text and property chunks from documents. The Sequential
 * structs are passed to unmanaged functions field by field, so the order and size of every field
 * must match the native side. CharSet.Unicode makes their inline string buffers UTF-16. The
 * IFilter types follow the Windows indexing interface: Init comes first, then repeated GetChunk
 * calls, with GetText or GetValue reading the current chunk as its ChunkState flags allow.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace A
{
    /// <summary>
    /// The field order is the native layout. Reordering or inserting a field shifts the offset of
    /// every field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VoiceParams
    {
        public int Id;
        public int Mode;
        public float Rate;
        public float Volume;
        public int Channels;
        public float Gain;
        public int SampleRate;
        public int Flags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct EffectParams
    {
        public int Effect;
        public float Mix;
        public float Param1;
        public float Param2;
        public float Param3;
        public float Param4;
        public float Param5;
        public float Param6;
        public int Channels;
        public int Flags;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct NativeVoiceInfo
    {
        /// <summary>
        /// ByValTStr embeds a fixed buffer of SizeConst UTF-16 characters in the struct, one of
        /// them used by the terminator, so Name holds at most 127 characters. The six buffers total
        /// 2,496 characters, which is 4,992 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string Description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Vendor;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Language;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string Path;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Gender;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AnalysisData
    {
        public float Gain;
        public float Rate;
        public float Pitch;
        public int SampleRate;
        public int Channels;
        public float Duration;
        /// <summary>
        /// Each ByValArray is stored inline at its fixed length. The five 2048-float arrays and the
        /// 1024-float Formants array make this struct 45,132 bytes, almost all of it array data.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public float[] Samples;
        public int SampleCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public float[] Spectrum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public float[] Phase;
        public int SpectrumCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public float[] Envelope;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        public float[] Pitches;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public float[] Formants;
        public int FormantCount;
        public int PeakIndex;
        public float PeakValue;
        public float Energy;
        public int Flags;
        public int Mode;
        public int Start;
        public int End;
        public int Length;
        public float Threshold;
        public int Result;
    }

    public interface IAvailability
    {
        bool IsAvailable();
    }

    public enum QualityLevel : int
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3,
    }

    public enum ProcessStage : int
    {
        Idle = 0,
        Starting = 1,
        Running = 2,
        Pausing = 3,
        Stopping = 4,
        Done = 5,
    }

    public enum RecordMode : int
    {
        Normal = 0,
        Overdub = 1,
    }

    public enum RenderMode : int
    {
        Preview = 0,
        Final = 1,
    }

    public enum SelectionMode : int
    {
        Text = 0,
        Media = 1,
    }

    public enum ViewPane : int
    {
        Script = 0,
        Tracks = 1,
    }

    /// <summary>
    /// Thirty-five commands numbered 0 through 34, where each value equals its suffix.
    /// </summary>
    public enum ToolCommand : int
    {
        Command0 = 0,
        Command1 = 1,
        Command2 = 2,
        Command3 = 3,
        Command4 = 4,
        Command5 = 5,
        Command6 = 6,
        Command7 = 7,
        Command8 = 8,
        Command9 = 9,
        Command10 = 10,
        Command11 = 11,
        Command12 = 12,
        Command13 = 13,
        Command14 = 14,
        Command15 = 15,
        Command16 = 16,
        Command17 = 17,
        Command18 = 18,
        Command19 = 19,
        Command20 = 20,
        Command21 = 21,
        Command22 = 22,
        Command23 = 23,
        Command24 = 24,
        Command25 = 25,
        Command26 = 26,
        Command27 = 27,
        Command28 = 28,
        Command29 = 29,
        Command30 = 30,
        Command31 = 31,
        Command32 = 32,
        Command33 = 33,
        Command34 = 34,
    }

    /// <summary>
    /// The values mirror the native chunk-state bits, so a chunk can report text and value at once
    /// by OR-ing them.
    /// </summary>
    [Flags]
    public enum ChunkState : int
    {
        Text = 1,
        Value = 2,
        FilterOwnedValue = 4,
    }

    /// <summary>
    /// Each member is a single bit and they combine with |. They are not declared in value order:
    /// ApplyCrawlAttributes (256) sits between 16 and 32. Only the numbers matter to the native
    /// side.
    /// </summary>
    [Flags]
    public enum FilterInitFlags : int
    {
        None = 0,
        CanonParagraphs = 1,
        HardLineBreaks = 2,
        CanonHyphens = 4,
        CanonSpaces = 8,
        ApplyIndexAttributes = 16,
        ApplyCrawlAttributes = 256,
        ApplyOtherAttributes = 32,
        IndexingOnly = 64,
        SearchLinks = 128,
        FilterOwnedValueOk = 512,
    }

    [Flags]
    public enum FilterFlags : int
    {
        OleProperties = 1,
    }

    public enum ChunkBreakType : int
    {
        NoBreak = 0,
        EndOfWord = 1,
        EndOfSentence = 2,
        EndOfParagraph = 3,
        EndOfChapter = 4,
    }

    /// <summary>
    /// Kind selects which member of Value is meaningful. In the native PROPSPEC, 0 means the name
    /// pointer is used and 1 means the numeric property id.
    /// </summary>
    public struct PropSpec
    {
        public uint Kind;
        public PropSpecUnion Value;
    }

    /// <summary>
    /// The native PROPSPEC's union: the property id and the name pointer share one slot.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct PropSpecUnion
    {
        [FieldOffset(0)]
        public uint PropertyId;
        [FieldOffset(0)]
        public IntPtr Name;
    }

    public struct FullPropSpec
    {
        public Guid PropertySet;
        public PropSpec Property;
    }

    public struct FilterRegion
    {
        public uint IdChunk;
        public uint Start;
        public uint Extent;
    }

    public struct StatChunk
    {
        public uint IdChunk;
        /// <summary>
        /// U4 marshals each enum as a 32-bit unsigned value to match the width of the native field.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public ChunkBreakType BreakType;
        [MarshalAs(UnmanagedType.U4)]
        public ChunkState Flags;
        public uint Locale;
        [MarshalAs(UnmanagedType.Struct)]
        public FullPropSpec Attribute;
        public uint IdChunkSource;
        public uint StartSource;
        public uint LengthSource;
    }

    /// <summary>
    /// The Guid is the interface id of the Windows IFilter COM interface. With an IUnknown-based
    /// layout, the methods below must stay in vtable order.
    /// </summary>
    [ComImport]
    [Guid("89BCB740-6119-101A-BCB7-00DD010655AF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFilter
    {
        /// <summary>
        /// SizeParamIndex = 1 ties the length of attributes to attributeCount. resultFlags receives
        /// the filter's flag bits, which FilterFlags mirrors.
        /// </summary>
        void Init([MarshalAs(UnmanagedType.U4)] FilterInitFlags flags, uint attributeCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] FullPropSpec[] attributes, ref uint resultFlags);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT becomes an exception. The native end-of-chunks
        /// result therefore arrives here as a COMException that a read loop must catch.
        /// </summary>
        void GetChunk([MarshalAs(UnmanagedType.Struct)] out StatChunk chunk);

        /// <summary>
        /// PreserveSig returns the HRESULT instead of throwing, so end-of-text and no-more-text
        /// come back as codes to test. On entry, bufferLength is the StringBuilder's capacity in
        /// characters; on return, it is the number of characters written.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetText(ref uint bufferLength, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer);

        void GetValue(ref UIntPtr propValue);

        void BindRegion([MarshalAs(UnmanagedType.Struct)] FilterRegion origin, ref Guid riid, ref UIntPtr unknown);
    }
}
