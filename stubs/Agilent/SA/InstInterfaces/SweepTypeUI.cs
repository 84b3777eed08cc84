// Stand-in for the host's SweepTypeUI enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum SweepTypeUI {
        Swept,
        FFT
    }
}
