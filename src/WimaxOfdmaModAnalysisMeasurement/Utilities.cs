namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Helpers of the WiMAX OFDMA presentation.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The prefix of the zone and burst map settings in use: "Manual" for the custom (manual) map,
        /// none for the map that is detected from the signal.
        /// </summary>
        public static string GetAutoManPrefix(IDataDictionary data)
        {
            object selection = data.SafeGet<IEnumParameter>("SetupBurstMapSelect").Value;
            return selection.Equals(BurstMapSelection.CustomMap) || selection.Equals(BurstMapSelection.Manual) ? "Manual" : "";
        }

        /// <summary>
        /// Whether the analyzed radio is the base station (downlink), whose results add the preamble and RSSI rows.
        /// </summary>
        public static bool IsBase(IDataDictionary data)
        {
            return data.SafeGet<IEnumParameter>("Radio Device").Value.Equals(Agilent.SA.Types.RadioDevice.BS);
        }
    }
}
