// Stand-in for the host's WLAN MIMO modulation accuracy measurement: the WLAN EVM measurement with the MIMO
// settings (configuration, per stream and channel trace selections and scales) and the names of its trace views.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanEvmMimo {
    public class WlanEvmMimo : Agilent.SA.Measurements.WlanEvm.WlanEvmMeasurement {
        public const int TRACE_VIEW_NAME_FREQRESP = 0;
        public const int TRACE_VIEW_NAME_EVMCARRIER = 1;
        public const int TRACE_VIEW_NAME_EVMSYMBOL = 2;
        public const int TRACE_VIEW_NAME_EQIMPL = 3;
        public const int TRACE_VIEW_NAME_SPECFLATNESS = 4;
        public const int TRACE_VIEW_NAME_FFTSEMSPEC = 5;
        public const int TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT = 6;
        public const int TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT = 7;
        public const int TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT = 8;
        public const int TRACE_VIEW_NAME_EVMSYMBOL_CHAN = 9;

        /// <summary>The trace views' names, which the per-view parameter names end with.</summary>
        public static readonly string[] TRACE_VIEW_NAMES = { "FreqResp", "EvmCarrier", "EvmSymbol", "EqImpResp", "SpecFlatness", "FftSem", "FftSemRelLimit", "SpecFlatnessLower", "SpecFlatnessUpper", "EvmSymbolChan" };

        /// <summary>Whether one stream over two 80 MHz segments can be set up (it needs an option this analyzer has not).</summary>
        public static bool SisoTwo80Capability { get { return false; } }

        /// <summary>The number of streams (and channels) of a MIMO configuration.</summary>
        public static int GetChannelStreamNumber(IEnumParameter mimoType) {
            string name = mimoType.Value.ToString();
            foreach (char c in name)
                if (char.IsDigit(c))
                    return c - '0';
            switch (name) {
                case "TwoXOne": case "TwoXTwo": return 2;
                case "FourXFour": return 4;
                case "Six": return 6;
                case "Eight": return 8;
                default: return 1;
            }
        }
    }
}
