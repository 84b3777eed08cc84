// Stand-in for the host's FftIFGainEnumParam: the FFT IF gain parameter, an enum parameter of FftIfGainUI.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class FftIFGainEnumParam : EnumParameter<FftIfGainUI> {
        public FftIFGainEnumParam(string name, FftIfGainUI value) : base(name, value) {
        }
    }
}
