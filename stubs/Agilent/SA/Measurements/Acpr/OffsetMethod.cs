// Stand-in for the host's ACP offset methods: integration bandwidth or RRC weighted.
namespace Agilent.SA.Measurements.Acpr {
    public enum OffsetMethod {
        IntegrationBw,
        RrcWeighted,
    }
}
