// Stand-in for the host's help topic numbers of the cdma2000 rho keys (ResultContextSofkeys): one a key the container names, each its own number.
namespace Agilent.SA.Measurements {
    public enum ResultContextSofkeys {
        YscaleDivevm = 27101,
        YscaleDivmag = 27102,
        YscaleDivphase = 27103,
        YscaleRefPosPhase = 27104,
        YscaleRefPosevm = 27105,
        YscaleRefPosmag = 27106,
        YscaleRefevm = 27107,
        YscaleRefmag = 27108,
        YscaleRefphase = 27109,
    }
}
