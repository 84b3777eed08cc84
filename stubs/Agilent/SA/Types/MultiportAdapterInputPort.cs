// Stand-in for the host's instrument setting MultiportAdapterInputPort: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum MultiportAdapterInputPort {
        Off,
        RFIO0,
        RFIO1,
        RFIO2,
        RFIO3,
        RFIO4,
        RFIO5,
        RFIO6,
        RFIO7,
    }
}
