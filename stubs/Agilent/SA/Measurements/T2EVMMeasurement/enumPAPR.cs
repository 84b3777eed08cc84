// Stand-in for the host's enumPAPR: the DVB-T2 peak to average power reduction, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumPAPR {
        None,
        ACE,
        TR,
        ACE_TR,
        L1ACE_P2TR,
        L1ACE_ACE,
        L1ACE_TR,
        L1ACE_ACE_TR,
    }
}
