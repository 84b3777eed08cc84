// Stand-in for the host's FftIfGainUI enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum FftIfGainUI {
        Auto,
        Autorange,
        Low,
        High
    }
}
