// Stand-in for the host's W-CDMA code domain DemodSyncTypeMs choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodSyncTypeMs {
        Dpcch,
        EDpcch,
        Edpcch,
        Prach,
        PrachMessage,
    }
}
