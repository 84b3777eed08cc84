// Stand-in for the host's TerminationsProvider: the unit suffixes a user may type after a value; the base offers a parameter's plain units.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class TerminationsProvider {
        protected IDataDictionary _data;

        public TerminationsProvider(IDataDictionary data) {
            _data = data;
        }

        public virtual void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            displayTerms = new string[] { "dBm", "dBmV", "dBuV", "V", "mV", "uV", "W", "mW" };
            actualTerms = (string[])displayTerms.Clone();
            defaultTerm = "dBm";
        }

        public virtual void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            displayTerms = new string[] { "Enter" };
            actualTerms = new string[] { "" };
            defaultTerm = "";
        }

        public virtual void GetTermination(IRelativeAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            displayTerms = new string[] { "dB" };
            actualTerms = new string[] { "dB" };
            defaultTerm = "dB";
        }

        public virtual void GetTermination(IMarkerYParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            GetTermination((IAmplitudeParameter)null, out displayTerms, out actualTerms, out defaultTerm);
        }
    }
}
