// Stand-in for the host's ACP result holders: the values the ACP measurement computed last.
namespace Agilent.SA.Measurements.Acpr {
    public class AcpResultsHolder : IAcpResultsHolder {
        public ICarrierResultsHolder[] CarrierResults { get; set; }
        public IOffsetResultsHolder[] OffsetResults { get; set; }
        public IOffsetResultsHolder[] InnerOffsetResults { get; set; }
        public IDTMBOffsetResultsHolder[] OffsetResultsForDTMB { get; set; }
        public double TotalCarrierPower { get; set; } = double.NaN;
        public double TotalCarrierWidth { get; set; }
        public double PsdReference { get; set; } = double.NaN;
        public double[] AllPowerResults { get; set; }
        public bool IsDataReady { get; set; }
        public bool IsEntireDataReady { get; set; }

        public class Carrier : ICarrierResultsHolder {
            public double ResultPower { get; set; }
            public string ResultUnit { get; set; } = "dBm";
            public double IntegBW { get; set; }
            public string Filter { get; set; } = "";
            public double CarrierPower { get { return ResultPower; } }
            public double PsdInDbmPerHz { get; set; }
            public double PsdInDbmPerMHz { get { return PsdInDbmPerHz + 60; } }
        }

        public class OffsetPair : IOffsetResultsHolder {
            public double OffsetFrequency { get; set; }
            public double IntegBw { get; set; }
            public string Filter { get; set; } = "";
            public double LowerDBc { get; set; }
            public double LowerDBm { get; set; }
            public double UpperDBc { get; set; }
            public double UpperDBm { get; set; }
            public double LowerAbsPsd { get; set; }
            public double UpperAbsPsd { get; set; }
            public double LowerRelPsdInDB { get; set; }
            public double UpperRelPsdInDB { get; set; }
            public Acpr.Offset Offset { get; set; }
            public OffsetPowerRefType PowerRefType { get; set; }
            public double LowerPsdInDBmPerHz { get { return LowerAbsPsd; } }
            public double LowerPsdInDBmPerMHz { get { return LowerAbsPsd + 60; } }
            public double UpperPsdInDBmPerHz { get { return UpperAbsPsd; } }
            public double UpperPsdInDBmPerMHz { get { return UpperAbsPsd + 60; } }
            public int[] LowerReferenceCarrierIndices { get; set; } = { 1 };
            public int[] UpperReferenceCarrierIndices { get; set; } = { 1 };
            public bool LowerTestPass { get; set; } = true;
            public bool UpperTestPass { get; set; } = true;
            public double LowerRefPowerDBm { get; set; }
            public double UpperRefPowerDBm { get; set; }
            public double LowerRefPsdDBmPerHz { get; set; }
            public double UpperRefPsdDBmPerHz { get; set; }
            public double LowerRefPsdDBmPerMHz { get { return LowerRefPsdDBmPerHz + 60; } }
            public double UpperRefPsdDBmPerMHz { get { return UpperRefPsdDBmPerHz + 60; } }
        }

        /// <summary>An offset of the DTMB screen: the lower side's powers as text.</summary>
        public class DtmbOffset : IDTMBOffsetResultsHolder {
            public DtmbOffset(IOffsetResultsHolder offset) {
                RelativeDBc = NumericStringFormatter.ToFourDigitsString(offset.LowerDBc, false);
                AbsoluteDBm = NumericStringFormatter.ToFourDigitsString(offset.LowerDBm, false);
                Filter = offset.Filter;
            }
            public string RelativeDBc { get; private set; }
            public string AbsoluteDBm { get; private set; }
            public string Filter { get; private set; }
        }
    }
}
