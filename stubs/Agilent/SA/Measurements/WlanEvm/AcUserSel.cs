// Stand-in for the host WLAN demodulation engine's AcUserSel enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum AcUserSel {
        MU,
        MultiUser,
        SIG,
        SU,
        SigField,
        SingleUser
    }
}
