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

        /// <summary>
        /// The named parameter's formatted value, empty when the dictionary does not hold it. Only the
        /// lookup is done under the data lock.
        /// </summary>
        public static string GetFormattedValue(IDataDictionary data, string name)
        {
            IParameter param = null;
            lock (data.SyncRoot)
            {
                if (data.Contains(name))
                {
                    param = data[name] as IParameter;
                }
            }
            return param != null ? param.FormattedValue : string.Empty;
        }

        /// <summary>
        /// A map list's values: its default (the map as first set) when isDefault, else its current values.
        /// </summary>
        public static ParameterList GetListValueFromMapParameters(IListParameter list, bool isDefault)
        {
            return isDefault ? list.DefaultValue : list.Value;
        }

        // The map list of the direction analyzed: downlink (DL) for the base station, uplink (UL) else.
        private static IListParameter MapList(IDataDictionary data, string name)
        {
            return data.SafeGet<IListParameter>(GetAutoManPrefix(data) + "DemodOfdmaMap_" + (IsBase(data) ? "DL_" : "UL_") + name);
        }

        /// <summary>
        /// The colour index of each burst of the map in use (the direction analyzed).
        /// </summary>
        public static IListParameter getColorIndex(IDataDictionary data)
        {
            return MapList(data, "ColorIndex");
        }

        /// <summary>
        /// Where the zone analyzed (SetupZoneNumber, from 1) starts in the map's burst lists: the sum of
        /// the burst counts of the zones before it.
        /// </summary>
        public static int GetBurstOffset(IDataDictionary data)
        {
            ParameterList counts = MapList(data, "BurstCount").Value;
            int zone = data.SafeGet<IIntParameter>("SetupZoneNumber").Value;
            int offset = 0;
            for (int i = 0; i < zone - 1 && i < counts.Length; i++)
            {
                offset += System.Convert.ToInt32(counts[i]);
            }
            return offset;
        }

        /// <summary>
        /// The last symbol of the frame that the map's zones take (the end of the zone that ends last).
        /// </summary>
        public static int GetLastSymInFrame(IDataDictionary data)
        {
            ParameterList offsets = MapList(data, "SymOffset").Value;
            ParameterList lengths = MapList(data, "Len").Value;
            int last = 0;
            for (int i = 0; i < offsets.Length && i < lengths.Length; i++)
            {
                last = System.Math.Max(last, System.Convert.ToInt32(offsets[i]) + System.Convert.ToInt32(lengths[i]) - 1);
            }
            return last;
        }

        /// <summary>
        /// The first symbol of the zone analyzed, where the symbol axis of a symbol trace starts.
        /// </summary>
        public static int GetSymbolOffsetForSymbolTraceAxis(IDataDictionary data)
        {
            ParameterList offsets = MapList(data, "SymOffset").Value;
            int zone = data.SafeGet<IIntParameter>("SetupZoneNumber").Value - 1;
            return zone >= 0 && zone < offsets.Length ? System.Convert.ToInt32(offsets[zone]) : 0;
        }
    }
}
