namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Names under which the waveform view registers its two layouts.
    /// </summary>
    public static class LayoutName
    {
        public const string RFEnvelopeLayout = "RFEnvelopeLayout";
        public const string IQTraceLayout = "IQTraceLayout";
    }
}
