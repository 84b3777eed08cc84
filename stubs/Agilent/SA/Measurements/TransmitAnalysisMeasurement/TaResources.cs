// Stand-in for the transmit analysis engine's label catalog: the labels the transmit analysis panels read, from TaResources.resx beside this file.
using System.Resources;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public static class TaResources {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager {
            get { return resourceMan ?? (resourceMan = new ResourceManager(typeof(TaResources))); }
        }

        public static string AcquisitionTime { get { return ResourceManager.GetString("AcquisitionTime"); } }
        public static string AvgHoldNumBinaryLeftText { get { return ResourceManager.GetString("AvgHoldNumBinaryLeftText"); } }
        public static string AvgHoldNumBinaryRightText { get { return ResourceManager.GetString("AvgHoldNumBinaryRightText"); } }
        public static string AvgHoldNumLabelText1 { get { return ResourceManager.GetString("AvgHoldNumLabelText1"); } }
        public static string Demod { get { return ResourceManager.GetString("Demod"); } }
        public static string Numeric { get { return ResourceManager.GetString("Numeric"); } }
        public static string PacketTypeButton { get { return ResourceManager.GetString("PacketTypeButton"); } }
        public static string QuadView { get { return ResourceManager.GetString("QuadView"); } }
        public static string RFEnvelope { get { return ResourceManager.GetString("RFEnvelope"); } }
        public static string Results { get { return ResourceManager.GetString("Results"); } }
        public static string RfSpectrum { get { return ResourceManager.GetString("RfSpectrum"); } }
        public static string Waveform { get { return ResourceManager.GetString("Waveform"); } }
        public static string XRefValueSoftkey { get { return ResourceManager.GetString("XRefValueSoftkey"); } }
        public static string XScalePerDivSoftkey { get { return ResourceManager.GetString("XScalePerDivSoftkey"); } }
    }
}
