/*
 * Gives access to the in-band emission resource strings. Each property looks up its own key in one
 * shared ResourceManager, using Culture.
 */
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// The in-band emission screen's own strings (view names, time axis keys, the title), read from
    /// IbemResources.resx beside this file.
    /// </summary>
    public static class IbemResources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager
        {
            // The manager is created on first use and cached in s_resourceManager for every later
            // lookup.
            get { return s_resourceManager ?? (s_resourceManager = new ResourceManager(typeof(IbemResources))); }
        }

        /// <summary>
        /// Culture is null by default, and ResourceManager.GetString then uses the thread's current
        /// UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null if the key is missing from the resources.
        /// </summary>
        public static string MeasTitle_PDPSK { get { return ResourceManager.GetString("MeasTitle_PDPSK", Culture); } }
        public static string RFEnvelope { get { return ResourceManager.GetString("RFEnvelope", Culture); } }
        public static string RfSpectrum { get { return ResourceManager.GetString("RfSpectrum", Culture); } }
        public static string XRefValueSoftkey { get { return ResourceManager.GetString("XRefValueSoftkey", Culture); } }
        public static string XScalePerDivSoftkey { get { return ResourceManager.GetString("XScalePerDivSoftkey", Culture); } }
    }
}
