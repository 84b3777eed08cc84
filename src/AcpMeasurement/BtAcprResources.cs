/*
 * Gives typed access to a fixed set of strings. One ResourceManager over this type's resources is
 * created on first use and then reused, and each property looks its name up in Culture.
 */
using System.Globalization;
using System.Resources;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// The Bluetooth ACP screen's own strings (the time axis keys, the average keys, the title), read
    /// from BtAcprResources.resx beside this file.
    /// </summary>
    public static class BtAcprResources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return s_resourceManager ?? (s_resourceManager = new ResourceManager(typeof(BtAcprResources))); }
        }

        /// <summary>
        /// When left null, lookups use the current UI culture, as ResourceManager.GetString does
        /// with a null culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A name missing from the resources returns null rather than throwing.
        /// </summary>
        public static string AvgHoldNumBinaryLeftText { get { return ResourceManager.GetString("AvgHoldNumBinaryLeftText", Culture); } }
        public static string AvgHoldNumBinaryRightText { get { return ResourceManager.GetString("AvgHoldNumBinaryRightText", Culture); } }
        public static string AvgHoldNumLabelText1 { get { return ResourceManager.GetString("AvgHoldNumLabelText1", Culture); } }
        public static string AvgModeLabelText1 { get { return ResourceManager.GetString("AvgModeLabelText1", Culture); } }
        public static string MeasTitle_PDPSK { get { return ResourceManager.GetString("MeasTitle_PDPSK", Culture); } }
        public static string XRefValueSoftkey { get { return ResourceManager.GetString("XRefValueSoftkey", Culture); } }
        public static string XScalePerDivSoftkey { get { return ResourceManager.GetString("XScalePerDivSoftkey", Culture); } }
    }
}
