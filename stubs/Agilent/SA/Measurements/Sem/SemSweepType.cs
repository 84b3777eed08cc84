// Stand-in for the host's SEM sweep type: the offsets measured by swept or FFT acquisition.
namespace Agilent.SA.Measurements.Sem {
    public enum SemSweepType {
        Swept,
        FFT,
        Fft = FFT,
    }
}
