// Stand-in for the host's 1xEV-DO reverse link code domain measurement: the settings and results of
// the forward link's (Cdp1xEvdoMeasurement), with the reverse link's views, measurement types, I/Q
// branch and marker traces, and code powers from the reverse link channels that are on (pilot and
// RRI, DRC, ACK and data of subtypes 0/1; pilot, RRI, DRC, ACK/DSC and auxiliary pilot of
// subtypes 2/3, by the mode's physical layer subtype).
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public class CdpRL1xEvdoMeasurement : Cdp1xEvdoMeasurement {
        public CdpRL1xEvdoMeasurement() : base("CdpRL1xEvdo") {
            // The reverse link's graphs read the measurement offset and interval as double settings.
            GpsaParameters.Double(DataDictionary, "MeasOffset", 0, 0, 31);
            GpsaParameters.Double(DataDictionary, "MeasInterval", 1, 1, 32);
            ScaleSettings("EvmInSymbol", "MagErrorInSymbol", "PhaseErrorInSymbol");
            // The signed errors swing about their reference, set in the middle.
            Choice("YScaleRefPosMagErrorInSymbol", YRefPosition.Middle);
            Choice("YScaleRefPosPhaseErrorInSymbol", YRefPosition.Middle);
            Choice("ViewSwitch", RLViewSelect.CdpAndMetricsView);
            // The code powers are computed relative to the total.
            Choice("MeasType", RLMeasType.PowerRelative);
            Choice("IQBranch", RLIQBranch.I);
            Choices("MarkerTrace", RLMarkerTrace.GraphCodeDomainPower);
            ((IDataObject)DataDictionary["PilotRRIChan"]).Value = true;
            ((IDataObject)DataDictionary["Sub23PilotChan"]).Value = true;
            Start();
            foreach (string n in new[] { "PilotRRIChan", "Sub01ACKChan", "Sub01DRCChan", "Sub01DataChan", "Sub23PilotChan", "Sub23ACKDSCChan",
                "Sub23DRCChan", "Sub23RRIChan", "Sub23AuxPilotChan", "CDMA1XEVDO_Mode_Physical Layer SubType" })
                ((IDataObject)DataDictionary[n]).AfterValueChanged += (s, e) => Compute();
        }

        public new event RLMarkerStateFactory.PeakSearchDelegate OnMarkerMax, OnMarkerMin, OnMarkerNextHigher, OnMarkerNextLower,
            OnMarkerNextLeft, OnMarkerNextRight, OnMarkerPkToPk;
        public new event RLMarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;

        /// <summary>Runs the peak search the host's marker command names on the given marker (1 to 12).</summary>
        public new void PeakSearch(MarkerPeakSearchType type, int marker) {
            RLMarkerStateFactory.PeakSearchDelegate handler;
            switch (type) {
                case MarkerPeakSearchType.MinimumPeak: handler = OnMarkerMin; break;
                case MarkerPeakSearchType.NextHigher: handler = OnMarkerNextHigher; break;
                case MarkerPeakSearchType.NextLower: handler = OnMarkerNextLower; break;
                case MarkerPeakSearchType.NextLeft: handler = OnMarkerNextLeft; break;
                case MarkerPeakSearchType.NextRight: handler = OnMarkerNextRight; break;
                case MarkerPeakSearchType.PeakToPeak: handler = OnMarkerPkToPk; break;
                default: handler = OnMarkerMax; break;
            }
            if (handler != null) handler(marker);
        }

        /// <summary>Despreads the code under the given marker (1 to 12).</summary>
        public new void MarkerDespread(int marker) {
            if (OnMarkerDespread != null) OnMarkerDespread(marker);
        }

        /// <summary>The reverse link's I/Q graphs read each code's error from trace 13.</summary>
        protected override int ErrorTraceIndex { get { return 13; } }

        /// <summary>
        /// The reverse link's graphs read the symbols from other places: 8 the I/Q symbols, 9 the symbol power and 10
        /// the power of each chip under them (the total power with the chip noise), 12 the demodulated bits and 14 the
        /// modulation of each half slot (BPSK), the bits split in two half slots a measured slot.
        /// </summary>
        protected override void Place(double[][] lists, double[] polar, double[] symbolPower, double[] bits, ref double[] slotBits, double totalPower, int codes, Random rnd) {
            int halves = 2 * (int)Number("MeasInterval");
            double[] chips = new double[symbolPower.Length * codes];
            for (int c = 0; c < chips.Length; c++)
                chips[c] = 10 * Math.Log10(totalPower) + 20 * Math.Log10(1 + 0.1 * (rnd.NextDouble() - 0.5));
            lists[8] = polar;
            lists[9] = symbolPower;
            lists[10] = chips;
            lists[12] = bits;
            lists[14] = new double[halves + 2 * (int)Number("MeasOffset")];
            slotBits = new double[halves];
            for (int h = 0; h < halves; h++)
                slotBits[h] = bits.Length * (h + 1) / halves - bits.Length * h / halves;
        }

        private bool On(string name) {
            return ((IBooleanParameter)DataDictionary[name]).Value;
        }

        /// <summary>The reverse link channels that are on, at their Walsh codes (of 16) and gains over the pilot.</summary>
        protected override double[] CodePowers(int codes, double floor) {
            double[] p = new double[codes];
            for (int c = 0; c < codes; c++) p[c] = floor;
            bool sub23 = Convert.ToInt32(((IParameter)DataDictionary["CDMA1XEVDO_Mode_Physical Layer SubType"]).Value) > 0;
            object[][] channels = sub23
                ? new[] { new object[] { "Sub23PilotChan", 0, 0.0 }, new object[] { "Sub23RRIChan", 0, -3.0 }, new object[] { "Sub23DRCChan", 8, -1.5 },
                    new object[] { "Sub23ACKDSCChan", 4, 3.0 }, new object[] { "Sub23AuxPilotChan", 14, -6.0 } }
                : new[] { new object[] { "PilotRRIChan", 0, 0.0 }, new object[] { "Sub01DRCChan", 8, -1.5 },
                    new object[] { "Sub01ACKChan", 4, 3.0 }, new object[] { "Sub01DataChan", 2, 3.75 } };
            foreach (object[] ch in channels) {
                int code = (int)ch[1] * codes / 16;
                if (On((string)ch[0]))
                    p[code] = 10 * Math.Log10(Math.Pow(10, p[code] / 10) + Math.Pow(10, (double)ch[2] / 10));
            }
            return p;
        }
    }
}
