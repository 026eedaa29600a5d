/*
 * Gathers numeric constants: uint values with a wd prefix named after story types, and int HRESULT
 * codes named after the IFilter interface. DocumentFilterReader compares GetText results with
 * FILTER_S_LAST_TEXT.
 */
namespace A
{
    public sealed class FilterCodes
    {
        public const uint wdMainTextStory = 2;
        public const uint wdSmallCapsRun = 3;
        public const uint wdAllCapsRun = 4;
        public const uint wdEndnotesStory = 5;
        public const uint wdEvenPagesHeaderStory = 6;
        public const uint wdPrimaryFooterStory = 7;
        public const uint wdFirstPageHeaderStory = 8;
        public const uint wdFootnotesStory = 9;
        public const uint wdTextFrameStory = 10;
        public const uint wdFirstPageFooterStory = 11;
        public const uint wdHeaderStory = 12;
        public const uint wdCommentsStory = 13;
        public const uint wdPrimaryHeaderStory = 14;
        public const uint wdFooterStory = 15;
        public const uint wdEvenPagesFooterStory = 16;
        public const uint wdEndnoteContinuationNoticeStory = 17;

        public const uint wdFootnoteContinuationSeparatorStory = 19;
        public const uint wdEndnoteSeparatorStory = 20;

        /// <summary>
        /// unchecked lets these hexadecimal values above int.MaxValue become negative ints, so they
        /// compare directly with int results from calls such as GetText.
        /// </summary>
        public const int FILTER_E_END_OF_CHUNKS = unchecked((int)0x80041700);
        public const int FILTER_E_NO_MORE_TEXT = unchecked((int)0x80041701);
        public const int FILTER_E_NO_MORE_VALUES = unchecked((int)0x80041702);
        public const int FILTER_E_NO_TEXT = unchecked((int)0x80041705);
        public const int FILTER_E_NO_VALUES = unchecked((int)0x80041706);

        /// <summary>
        /// A positive success code; DocumentFilterReader keeps reading text when GetText returns
        /// it.
        /// </summary>
        public const int FILTER_S_LAST_TEXT = (int)0x00041709;

        public FilterCodes()
        { }
    }
}
