// Stand-in for the host's AdcDitherEnumParam: the ADC dither (On, Off, High) parameter, an enum parameter of OnOffHighAuto.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class AdcDitherEnumParam : EnumParameter<OnOffHighAuto> {
        public AdcDitherEnumParam(string name, OnOffHighAuto value) : base(name, value) {
        }
    }
}
