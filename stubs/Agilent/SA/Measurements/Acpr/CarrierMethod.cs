// Stand-in for the host's ACP carrier methods: integration bandwidth or RRC weighted.
namespace Agilent.SA.Measurements.Acpr {
    public enum CarrierMethod {
        IntegratedBw,
        RRCWeighted,
    }
}
