// Stand-in for the host's IOnOffParameter: an On/Off setting that is also an enum parameter of OnOffValue.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public interface IOnOffParameter : IEnumParameter<OnOffValue> {
    }
}
