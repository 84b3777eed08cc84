// Stand-in for the host's ACP offset result: one offset pair's frequency, bandwidth, filter and the
// lower and upper powers (absolute, relative to the carrier, and as densities).
namespace Agilent.SA.Measurements.Acpr {
    public interface IOffsetResultsHolder {
        double OffsetFrequency { get; }
        double IntegBw { get; }
        string Filter { get; }
        double LowerDBc { get; }
        double LowerDBm { get; }
        double UpperDBc { get; }
        double UpperDBm { get; }
        double LowerAbsPsd { get; }
        double UpperAbsPsd { get; }
        double LowerRelPsdInDB { get; }
        double UpperRelPsdInDB { get; }
        Offset Offset { get; }
        /// <summary>What the relative powers refer to.</summary>
        OffsetPowerRefType PowerRefType { get; }
        double LowerPsdInDBmPerHz { get; }
        double LowerPsdInDBmPerMHz { get; }
        double UpperPsdInDBmPerHz { get; }
        double UpperPsdInDBmPerMHz { get; }
        /// <summary>The reference carriers (from 1) of each side, their power and density.</summary>
        int[] LowerReferenceCarrierIndices { get; }
        int[] UpperReferenceCarrierIndices { get; }
        double LowerRefPowerDBm { get; }
        double UpperRefPowerDBm { get; }
        double LowerRefPsdDBmPerHz { get; }
        double UpperRefPsdDBmPerHz { get; }
        double LowerRefPsdDBmPerMHz { get; }
        double UpperRefPsdDBmPerMHz { get; }
        bool LowerTestPass { get; }
        bool UpperTestPass { get; }
    }
}
