// Stand-in for the host's TerminationsProvider: the unit suffixes a user may type after a value; the base offers a parameter's plain units.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class TerminationsProvider {
        protected IDataDictionary _data;

        /// <summary>The unit choices of one parameter: labels shown, suffixes entered, and the default.</summary>
        public class TerminationSet {
            public string[] displayTerms;
            public string[] actualTerms;
            public string defaultTerm;

            public TerminationSet(string[] displayTerms, string[] actualTerms, string defaultTerm) {
                this.displayTerms = displayTerms;
                this.actualTerms = actualTerms;
                this.defaultTerm = defaultTerm;
            }
        }

        public static readonly TerminationSet TermDbm = new TerminationSet(new[] { "dBm" }, new[] { "dBm" }, "dBm");
        public static readonly TerminationSet TermVoltsOnly = new TerminationSet(new[] { "V", "mV", "uV" }, new[] { "V", "mV", "uV" }, "V");
        public static readonly TerminationSet TermPosDbOnly = new TerminationSet(new[] { "dB" }, new[] { "dB" }, "dB");
        public static readonly TerminationSet TermAmPercent = new TerminationSet(new[] { "%" }, new[] { "" }, "");
        public static readonly TerminationSet TermPmDegree = new TerminationSet(new[] { "deg" }, new[] { "" }, "");
        public static readonly TerminationSet TermPmRadian = new TerminationSet(new[] { "rad" }, new[] { "" }, "");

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
