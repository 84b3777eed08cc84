// Stand-in for the host's ACP carrier result: one carrier's power, its unit, integration bandwidth and filter.
namespace Agilent.SA.Measurements.Acpr {
    public interface ICarrierResultsHolder {
        double ResultPower { get; }
        string ResultUnit { get; }
        double IntegBW { get; }
        string Filter { get; }
        double CarrierPower { get; }
        double PsdInDbmPerHz { get; }
        double PsdInDbmPerMHz { get; }
    }
}
