// Stand-in for the host's MSR parameter set serializer: which radio format's parameter set a state file export or import holds.
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Msr {
    public interface IMsrFormatParameterSetSerializer {
        void SetConfiguration(MsrRadioFormat format, bool import);
    }
}
