// Stand-in for the host's NoiseSourceEnumType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum NoiseSourceEnumType {
        Normal,
        ENR,
        SNS
    }
}
