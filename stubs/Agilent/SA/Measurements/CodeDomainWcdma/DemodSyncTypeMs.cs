// Stand-in for the host's W-CDMA code domain DemodSyncTypeMs choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodSyncTypeMs {
        Dpcch,
        Prach,
        Edpcch,
        PrachMessage = Prach,
        EDpcch = Edpcch,
    }
}
