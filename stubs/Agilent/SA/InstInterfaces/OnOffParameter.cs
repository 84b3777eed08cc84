// Stand-in for the host's OnOffParameter: holds On or Off.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class OnOffParameter : EnumParameter<OnOffValue>, IOnOffParameter {
        public OnOffParameter(string name, OnOffValue value) : base(name, value) {
        }
    }
}
