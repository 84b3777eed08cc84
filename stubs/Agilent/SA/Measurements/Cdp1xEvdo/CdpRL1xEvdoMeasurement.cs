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
            Choice("ViewSwitch", RLViewSelect.CdpAndMetricsView);
            Choice("MeasType", RLMeasType.Cdp);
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
