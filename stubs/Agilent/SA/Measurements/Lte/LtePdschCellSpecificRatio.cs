// Stand-in for the LTE measurements' PDSCH cell specific ratio enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePdschCellSpecificRatio {
        RS1_45,
        RS2_35,
        RS3_25,
        RS4_15,
        RS5_05,
    }
}
