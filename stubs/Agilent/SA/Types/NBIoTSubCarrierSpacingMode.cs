// Stand-in for the host's NBIoTSubCarrierSpacingMode enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum NBIoTSubCarrierSpacingMode {
        SubCarrierSpacing15,
        SubCarrierSpacing3_75
    }
}
