// Stand-in for the host's ACP results: the carriers' and offsets' results of the last measurement,
// the total carrier power and width, the density reference, every power in bar order, and the
// ready flags that the views clear once they have drawn them.
namespace Agilent.SA.Measurements.Acpr {
    public interface IAcpResultsHolder {
        ICarrierResultsHolder[] CarrierResults { get; }
        IOffsetResultsHolder[] OffsetResults { get; }
        IOffsetResultsHolder[] InnerOffsetResults { get; }
        IDTMBOffsetResultsHolder[] OffsetResultsForDTMB { get; }
        double TotalCarrierPower { get; }
        double TotalCarrierWidth { get; }
        double PsdReference { get; }
        double[] AllPowerResults { get; }
        bool IsDataReady { get; set; }
        bool IsEntireDataReady { get; set; }
    }
}
