// Stand-in for the host's cdma2000 code domain trace indexes: where each result list stands in the
// measurement's trace array (see CdpCdma2kMeasurement.Compute).
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum TraceTypes {
        TRACE_CODE_DOMAIN_POWER = 0,
        TRACE_CODE_DOMAIN_ERROR = 1,
        TRACE_CHANNEL_TYPE = 4,
        TRACE_CODE_NUM = 11,
    }
}
