// Stand-in for the host's help topic numbers of the cdma2000 rho keys (InstrumentSofkeys): one a key the container names, each its own number.
namespace Agilent.SA.Measurements {
    public enum InstrumentSofkeys {
        PausePlay = 27201,
        Single = 27202,
    }
}
