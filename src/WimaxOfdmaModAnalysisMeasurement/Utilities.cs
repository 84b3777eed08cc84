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
    }
}
