// Stand-in for the host's LowHigh enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum LowHigh {
        Low,
        High
    }
}
