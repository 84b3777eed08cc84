// Stand-in for the host's PeriodTrigSyncSource enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PeriodTrigSyncSource {
        Off,
        External1,
        External2,
        External3,
        External4,
        RFBurst,
        PXI,
        SyncOff,
    }
}
