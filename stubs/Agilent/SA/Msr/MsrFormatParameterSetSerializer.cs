// Stand-in for the host's MSR parameter set serializer: it keeps which radio format's parameter set the next state
// file export or import holds, and whether it is an import.
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Msr {
    public class MsrFormatParameterSetSerializer : IMsrFormatParameterSetSerializer {
        public MsrRadioFormat Format { get; private set; }
        public bool Import { get; private set; }

        public void SetConfiguration(MsrRadioFormat format, bool import) {
            Format = format;
            Import = import;
        }
    }
}
