// Stand-in for the host's instrument setting RfInputPort: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum RfInputPort {
        RFIN,
        RFIO1,
        RFIO2,
        RFIO3,
        RFIO4,
        RFIOFull,
        RFIOHalf,
        RfInputPort1,
        RfInputPort2,
        RfInputPortHDRFIO1,
        RfInputPortMaxRFIO2,
        RfInputPortRFIN,
        RfInputPortRFIO3,
        RfInputPortRFIO4,
    }
}
