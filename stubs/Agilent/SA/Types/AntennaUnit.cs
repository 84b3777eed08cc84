// Stand-in for the host's AntennaUnit enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum AntennaUnit {
        Off,
        None,
        V_per_m,
        A_per_m,
        Raw,
        Gain,
        T
    }
}
