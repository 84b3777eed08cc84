// Stand-in for the host's AcquisitionTech enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum AcquisitionTech {
        Swept,
        SweptAndFFT,
        FFT,
        SuperHet,
        SIGAN,
        FastSweep,
        Sweep,
        Fft = FFT,
    }
}
