// Stand-in for the host's WiMAX OFDMA measurement settings behind its menus: the spectral flatness limit tables
// (one list a radio link, one row an offset A to F) and the menu's settings (Mui...) that show and edit the row of
// the chosen offset, as the limit menus read them.
using System;
using System.Collections;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    internal static class WimaxOfdmaSettings {
        /// <summary>The offsets of a flatness limit table (A to F).</summary>
        private const int Offsets = 6;

        /// <summary>Joins the absolute and differential flatness menus' settings to their tables.</summary>
        public static void CoupleFlatnessLimits(IDataDictionary d) {
            Couple(d, "SetupAbsSpecOffset", "MuiAbsOffsetState", "SetupAbsSpecState", "MuiAbsOffsetStart", "SetupAbsSpecStartSubCarrier",
                "MuiAbsOffsetStop", "SetupAbsSpecStopSubCarrier", "MuiAbsOffsetSide", "SetupAbsSpecSide",
                "MuiAbsUpperMaskStartState", "SetupAbsSpecUpperMaskState", "MuiAbsLowerMaskStartState", "SetupAbsSpecLowerMaskState");
            Couple(d, "SetupDiffSpecOffset", "MuiDiffOffsetState", "SetupDiffSpecState", "MuiDiffOffsetStart", "SetupDiffSpecStartSubCarrier",
                "MuiDiffOffsetStop", "SetupDiffSpecStopSubCarrier",
                "MuiDiffUpperMaskStartState", "SetupDiffSpecUpperMaskState", "MuiDiffLowerMaskStartState", "SetupDiffSpecLowerMaskState");
            // The differential menu's offsets read back as its keys name them.
            EnumMemberInfoHashtable members = ((IEnumParameter)d["SetupDiffSpecOffset"]).Members;
            for (SpecFlatnessOffset offset = SpecFlatnessOffset.PosA; offset <= SpecFlatnessOffset.NegC; offset++)
                members[offset].DisplayName = ((char)('A' + Row(offset))).ToString();
        }

        // Each pair is a menu setting and its table: the table's rows start at the setting's value; a change of the
        // setting writes the chosen offset's row of the link in use, a change of offset or link shows that row.
        private static void Couple(IDataDictionary d, string offsetName, params string[] pairs) {
            IDataObject offset = (IDataObject)d[offsetName], device = (IDataObject)d["Radio Device"];
            IDataObject[] settings = new IDataObject[pairs.Length / 2];
            ListParameterArray[] tables = new ListParameterArray[settings.Length];
            bool showing = false;
            for (int k = 0; k < settings.Length; k++) {
                settings[k] = (IDataObject)d[pairs[2 * k]];
                tables[k] = (ListParameterArray)d[pairs[2 * k + 1]];
                foreach (ListParameter list in tables[k])
                    for (int row = 0; row < Offsets; row++) list.Value.Add(settings[k].Value);
                int at = k;
                settings[k].AfterValueChanged += (s, e) => {
                    if (showing) return;
                    ListParameter list = tables[at][Link(device)];
                    ArrayList rows = new ArrayList(list.Value);
                    rows[Row(offset.Value)] = settings[at].Value;
                    ((IDataObject)list).Value = rows;
                };
            }
            EventHandler show = (s, e) => {
                showing = true;
                try {
                    for (int k = 0; k < settings.Length; k++) settings[k].Value = tables[k][Link(device)].Value[Row(offset.Value)];
                } finally {
                    showing = false;
                }
            };
            offset.AfterValueChanged += show;
            device.AfterValueChanged += show;
        }

        // The table of the link in use: the downlink's (a base station's) first, the uplink's second.
        private static int Link(IDataObject device) {
            return Equals(device.Value, RadioDevice.BS) ? 0 : 1;
        }

        // The row of an offset: A to F in order; the differential menu's keys A to F name NegA to NegC, then PosA to PosC.
        private static int Row(object value) {
            SpecFlatnessOffset offset = (SpecFlatnessOffset)value;
            if (offset >= SpecFlatnessOffset.NegA) return offset - SpecFlatnessOffset.NegA;
            if (offset >= SpecFlatnessOffset.PosA) return offset - SpecFlatnessOffset.PosA + 3;
            return (int)offset;
        }
    }
}
