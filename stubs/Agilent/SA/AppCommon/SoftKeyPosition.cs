// Stand-in for the host's SoftKeyPosition: the slot a key control takes on a soft panel (kept only).
namespace Agilent.SA.AppCommon {
    public enum SoftKeyPosition {
        First,
        Third,
        position1,
        position2,
        position3,
        position5,
        position6,
        RightLabel2,
        RightLabel3,
        RightLabel4,
        RightLabel5,
        RightLabel6,
        RightLabel7,
        VPosSk2,
        VPosSk3,
        VPosSk4,
        VPosSk5,
        VPosSk6,
        VPosSk7,
        DIV_2,
        TOP,
        BOTTOM,
        MEL_12,
        MEL_14,
    }
}
