// Stand-in for the host's marker result display: the result of the marker being shown and whether its trace is in the frequency domain.
namespace Agilent.SA.Spectrum {
    public class ResultDisplay {
        public bool IsFreqDomain { get; set; } = true;
        public MarkerResult Result { get; private set; } = new MarkerResult();
    }
}
