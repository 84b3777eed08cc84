/*
 * Defines public string constants that name the display layouts for the WLAN MIMO EVM measurement.
 * Each value is spelled exactly like its own field name. The class has no state or methods; it
 * only groups these keys.
 */
namespace Agilent.SA.Measurements.WlanEvmMimo
{
    /// <summary>
    /// Because these are const, their text is copied at compile time into any assembly that
    /// references them, so changing a value means rebuilding those callers too.
    /// </summary>
    public class WlanMimoEvmLayoutNames
    {
        // Layouts for WLAN measurement
        public const string WlanMimo2x2IqPolarLayout = "WlanMimo2x2IqPolarLayout";
        public const string WlanMimo3x3IqPolarLayout = "WlanMimo3x3IqPolarLayout";
        public const string WlanMimo4x4IqPolarLayout = "WlanMimo4x4IqPolarLayout";
        public const string WlanTwo80SisoIqPolarLayout = "WlanTwo80SisoIqPolarLayout";
        public const string WlanFreqRespLayout = "WlanFreqRespLayout";
        public const string WlanTwo80SisoFreqRespLayout = "WlanTwo80SisoFreqRespLayout";
        /// <summary>
        /// The per-carrier EVM keys here and the per-symbol EVM keys below, like the IQ polar keys
        /// above, come only in 2x2, 3x3 and 4x4 sizes; there is no 8x8 or 6x6 entry for them.
        /// </summary>
        public const string WlanMimo2x2EvmVsCarrierLayout = "WlanMimo2x2EvmVsCarrierLayout";
        public const string WlanMimo3x3EvmVsCarrierLayout = "WlanMimo3x3EvmVsCarrierLayout";
        public const string WlanMimo4x4EvmVsCarrierLayout = "WlanMimo4x4EvmVsCarrierLayout";
        public const string WlanMimo2x2EvmVsSymbolLayout = "WlanMimo2x2EvmVsSymbolLayout";
        public const string WlanMimo3x3EvmVsSymbolLayout = "WlanMimo3x3EvmVsSymbolLayout";
        public const string WlanMimo4x4EvmVsSymbolLayout = "WlanMimo4x4EvmVsSymbolLayout";

        /// <summary>
        /// Channel matrix has a plain key and a Dual4x4 key. The stream and channel summary keys
        /// below each have a default plus 8x8 and 6x6 variants.
        /// </summary>
        public const string WlanChannelMatrixLayout = "WlanChannelMatrixLayout";
        public const string WlanChannelMatrixLayoutDual4x4 = "WlanChannelMatrixLayoutDual4x4";
        public const string WlanStreamSummaryLayout = "WlanStreamSummaryLayout";
        public const string WlanStreamSummaryLayout8x8 = "WlanStreamSummaryLayout8x8";
        public const string WlanStreamSummaryLayout6x6 = "WlanStreamSummaryLayout6x6";
        public const string WlanChannelSummaryLayout = "WlanChannelSummaryLayout";
        public const string WlanChannelSummaryLayout8x8 = "WlanChannelSummaryLayout8x8";
        public const string WlanChannelSummaryLayout6x6 = "WlanChannelSummaryLayout6x6";
        /// <summary>
        /// Burst info has a base key plus Ac and Ax variants.
        /// </summary>
        public const string WlanBurstInfoLayout = "WlanBurstInfoLayout";
        public const string WlanAcBurstInfoLayout = "WlanAcBurstInfoLayout";
        public const string WlanAxBurstInfoLayout = "WlanAxBurstInfoLayout";

        public const string WlanEqImpRespLayout = "WlanEqImpRespLayout";
        public const string WlanTwo80SisoEqImpRespLayout = "WlanTwo80SisoEqImpRespLayout";
        /// <summary>
        /// In the SEM and flatness groups, 8x8 appears only as a Page2 key, next to the Siso80p80
        /// and the 2x2 through 4x4 keys.
        /// </summary>
        public const string WlanSiso80p80FftSemLayout = "WlanSiso80p80FftSemLayout";
        public const string WlanMimo2x2FftSemLayout = "WlanMimo2x2FftSemLayout";
        public const string WlanMimo3x3FftSemLayout = "WlanMimo3x3FftSemLayout";
        public const string WlanMimo4x4FftSemLayout = "WlanMimo4x4FftSemLayout";
        public const string WlanMimo8x8FftSemPage2Layout = "WlanMimo8x8FftSemPage2Layout";
        public const string WlanSiso80p80FlatnessLayout = "WlanSiso80p80FlatnessLayout";
        public const string WlanMimo2x2FlatnessLayout = "WlanMimo2x2FlatnessLayout";
        public const string WlanMimo3x3FlatnessLayout = "WlanMimo3x3FlatnessLayout";
        public const string WlanMimo4x4FlatnessLayout = "WlanMimo4x4FlatnessLayout";
        public const string WlanMimo8x8FlatnessPage2Layout = "WlanMimo8x8FlatnessPage2Layout";
        /// <summary>
        /// User info has a single key with no size or variant suffix.
        /// </summary>
        public const string WlanUserInfoLayout = "WlanUserInfoLayout";
    }
}
