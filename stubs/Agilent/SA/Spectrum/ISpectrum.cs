// Stand-in for the host's spectrum trace interface: a trace's points across its x axis (frequency, or time in zero span).
namespace Agilent.SA.Spectrum {
    public interface ISpectrum {
        bool IsFreqDomain { get; }
    }
}
