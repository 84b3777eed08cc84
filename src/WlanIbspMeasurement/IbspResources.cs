/*
 * Each property looks up a string by its own name in one ResourceManager, created on first use for
 * the IbspResources type. Culture is passed to every lookup; when it is null, ResourceManager uses
 * the current UI culture. A missing key gives null rather than throwing.
 */
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    /// <summary>
    /// The in-band spurious screens' own strings (view names, time axis keys, the title, the averaging keys), read from
    /// IbspResources.resx beside this file.
    /// </summary>
    public static class IbspResources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager
        {
            // Created on first read and then reused by every property.
            get { return s_resourceManager ?? (s_resourceManager = new ResourceManager(typeof(IbspResources))); }
        }

        /// <summary>
        /// Setting this changes the language of every property read afterwards.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string MeasTitle_PDPSK { get { return ResourceManager.GetString("MeasTitle_PDPSK", Culture); } }
        public static string RFEnvelope { get { return ResourceManager.GetString("RFEnvelope", Culture); } }
        public static string RfSpectrum { get { return ResourceManager.GetString("RfSpectrum", Culture); } }
        public static string XRefValueSoftkey { get { return ResourceManager.GetString("XRefValueSoftkey", Culture); } }
        public static string XScalePerDivSoftkey { get { return ResourceManager.GetString("XScalePerDivSoftkey", Culture); } }
        public static string AvgHoldNumLabelText1 { get { return ResourceManager.GetString("AvgHoldNumLabelText1", Culture); } }
        public static string AvgHoldNumBinaryLeftText { get { return ResourceManager.GetString("AvgHoldNumBinaryLeftText", Culture); } }
        public static string AvgHoldNumBinaryRightText { get { return ResourceManager.GetString("AvgHoldNumBinaryRightText", Culture); } }
        public static string AvgModeLabelText1 { get { return ResourceManager.GetString("AvgModeLabelText1", Culture); } }
    }
}
