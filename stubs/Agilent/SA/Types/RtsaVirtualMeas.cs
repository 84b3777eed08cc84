// Stand-in for the host's RtsaVirtualMeas enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum RtsaVirtualMeas {
        SpectrumAnalysis,
        GatedSpectrumAnalysis,
        RtsaOff,
        RtsaOn,
        Pvt,
        VirMeasSpectrum,
        Rtpvt,
        VirtualMeasOff,
        VirMeasWaveform,
        On,
        Off,
    }
}
