// Stand-in for the host's carrier row of the ACP result table: the carrier's power, integration bandwidth and filter as shown.
namespace Agilent.SA.Graph {
    public class CarrierPowerValue {
        public string CarrierPower { get; set; } = "";
        public string IntegBW { get; set; } = "";
        public string Filter { get; set; } = "";
    }
}
