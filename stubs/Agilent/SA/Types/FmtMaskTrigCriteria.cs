// Stand-in for the host's FmtMaskTrigCriteria enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum FmtMaskTrigCriteria {
        Enter,
        Leave,
        PresenceOfSignal,
        AbsenceOfSignal,
        EnterLeave,
        LeaveEnter
    }
}
