// Stand-in for the host's SupportedInputParameter: which signal inputs the instrument has (this stand-in has no baseband IQ input unless told).
namespace Agilent.SA.InstInterfaces {
    public class SupportedInputParameter {
        public SupportedInputParameter(bool supportsBbiq) { SupportsBBIQ = supportsBbiq; }

        public bool SupportsBBIQ { get; private set; }
        public bool SupportsExtMixer { get { return false; } }
    }
}
