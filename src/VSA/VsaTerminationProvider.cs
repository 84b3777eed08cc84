/*
 * Supplies the unit-termination lists that a data-panel widget offers for a numeric parameter.
 * Each GetTermination overload returns three things: the strings to show, the matching strings
 * passed back for each choice, and a default. The amplitude and double overloads first consult a
 * table of special cases, looked up by the parameter's formatted-value suffix and then by its key.
 * If neither matches, amplitude falls back to a switch on its internal unit and double falls back
 * to the base provider. Relative amplitude always gets a fixed dB list, and the table is filled
 * once in the constructor and exposed through SpecialCases.
 */
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.VSA
{
    public class VsaTerminationProvider : TerminationsProvider
    {
        /// <summary>
        /// Structure to hold a set of termination (key, value) to return to datapanel widget user
        /// </summary>
        public class TerminationSet
        {
            /// <summary>
            /// displayTerms and actualTerms are parallel arrays: the entry at index i of
            /// actualTerms corresponds to the i-th shown string, e.g. in TermTime "s" pairs with an
            /// empty string and "ms" pairs with "ms".
            /// </summary>
            public string[] displayTerms;
            public string[] actualTerms;
            /// <summary>
            /// Default termination; several sets leave it empty rather than naming one of their
            /// listed terms.
            /// </summary>
            public string defaultTerm;

            public TerminationSet()
            {
            }

            public TerminationSet(string[] disp, string[] act, string def)
            {
                displayTerms = disp;
                actualTerms = act;
                defaultTerm = def;
            }
        }

        /// <summary>
        /// Shared static instances whose arrays DoSpecials hands out by reference, so changing an
        /// element alters the result for every later caller and for every table key mapped to that
        /// set.
        /// </summary>
        public static TerminationSet TermRange = new TerminationSet(new string[] { "dBm" }, new string[] { "" }, "");
        public static TerminationSet TermPercent = new TerminationSet(new string[] { "%" }, new string[] { "" }, "");
        public static TerminationSet TermDb = new TerminationSet(new string[] { "dB" }, new string[] { "" }, "");
        public static TerminationSet TermDegrees = new TerminationSet(new string[] { "deg" }, new string[] { "" }, "");
        /// <summary>
        /// For scaled units the base unit's actual string is empty while prefixed units keep their
        /// prefix, e.g. "µs" is shown and returned as "µs", but "s" is returned as "".
        /// </summary>
        public static TerminationSet TermTime = new TerminationSet(new string[] { "s", "ms", "µs", "ns" }, new string[] { "", "ms", "µs", "ns" }, "s");
        public static TerminationSet TermVolts = new TerminationSet(new string[] { "V", "mV", "µV", "nV" }, new string[]   { "", "mV", "µV", "nV" }, "V");
        public static TerminationSet TermWatts = new TerminationSet(new string[] { "W", "mW", "µW", "nW" }, new string[]   { "", "mW", "µW", "nW" }, "W");
        /// <summary>
        /// Peak and rms sets return only the bare prefix, e.g. "mVpk" is shown but "mV" is
        /// returned, and their default is empty.
        /// </summary>
        public static TerminationSet TermVpk = new TerminationSet(new string[] { "Vpk", "mVpk", "µVpk", "nVpk" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermVrms = new TerminationSet(new string[] { "Vrms", "mVrms", "µVrms", "nVrms" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermDbVpk = new TerminationSet(new string[] { "dBVpk" }, new string[]   { "" }, "");
        public static TerminationSet TermDbVrms = new TerminationSet(new string[] { "dBVrms" }, new string[]   { "" }, "");
        public static TerminationSet TermDbmVrms = new TerminationSet(new string[] { "dBmVrms" }, new string[]   { "" }, "");
        public static TerminationSet TermVpk2 = new TerminationSet(new string[] { "Vpk²", "mVpk²", "µVpk²", "nVpk²" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermVrms2 = new TerminationSet(new string[] { "Vrms²", "mVrms²", "µVrms²", "nVrms²" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermVpk2Hz = new TerminationSet(new string[] { "Vpk²/Hz", "mVpk²/Hz", "µVpk²/Hz", "nVpk²/Hz" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermVrms2Hz = new TerminationSet(new string[] { "Vrms²/Hz", "mVrms²/Hz", "µVrms²/Hz", "nVrms²/Hz" }, new string[]   { "", "mV", "µV", "nV" }, "");
        public static TerminationSet TermDbmHz = new TerminationSet(new string[] { "dBm/Hz" }, new string[]   { "" }, "");
        public static TerminationSet TermDbPct = new TerminationSet(new string[] { "dB%" }, new string[]   { "" }, "");
        public static TerminationSet TermDbVpkRtHz = new TerminationSet(new string[] { "dBVpk/√Hz" }, new string[]   { "" }, "");
        public static TerminationSet TermDbVrmsRtHz = new TerminationSet(new string[] { "dBVrms/√Hz" }, new string[]   { "" }, "");
        public static TerminationSet TermDbmVrmsRtHz = new TerminationSet(new string[] { "dBmVrms/√Hz" }, new string[]   { "" }, "");
        public static TerminationSet TermDbmRtHz = new TerminationSet(new string[] { "dBm/√Hz" }, new string[]   { "" }, "");
        /// <summary>
        /// Frequency lists the largest unit first, so the empty actual string for the base unit Hz
        /// sits last, and "Hz" is the default.
        /// </summary>
        public static TerminationSet TermFreq = new TerminationSet(new string[] { "GHz", "MHz", "kHz", "Hz" },
                                                                   new string[] { "GHz", "MHz", "kHz", "" }, "Hz");
        public static TerminationSet TermSym = new TerminationSet(new string[] { "sym" }, new string[] { "" }, "");
        public static TerminationSet TermSubcar = new TerminationSet(new string[] { "subcarrier" }, new string[] { "" }, "");

        // private members
        private Hashtable _specialCases;

        #region -------------- publics ---------------
        public VsaTerminationProvider(IDataDictionary data)
            : base(data)
        {
            // Must run during construction, because DoSpecials indexes _specialCases without a
            // null check.
            InitSpecials();		// initialize table of special cases
        }


        /// <summary>
        /// Special case used by the DataPanel Widget to help find the right termination list to use and default.
        /// </summary>
        /// <param name="obj">Parameter specified by the DataPanel widget</param>
        /// <param name="displayTerms">display termination list</param>
        /// <param name="actualTerms">termination list returned (not usually displayed)</param>
        /// <param name="defaultTerm">default termination string</param>
        private bool DoSpecials(IDataObject obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            TerminationSet terms = null;

            // Only double parameters with a non-empty suffix are looked up by suffix; any other
            // object, or a null or empty suffix, goes straight to the key lookup.
            IDoubleParameter dbl_val = obj as IDoubleParameter;
            if (dbl_val != null && dbl_val.FormattedValueSuffix != null && dbl_val.FormattedValueSuffix.Length > 0)
            {
                // A missing entry yields null from the Hashtable indexer, which sends control on
                // to the key lookup below; e.g. suffix "Sec" finds TermTime.
                terms = _specialCases[dbl_val.FormattedValueSuffix] as TerminationSet;
            }

            // couldn't find a "special case" based on the suffix - so just look on key
            if (terms == null)
            {
                // Keys and suffixes share one table, so an object with no suffix but key
                // "ObwPercent" finds TermPercent, and any key equal to a listed suffix such as
                // "dB" also matches.
                terms = _specialCases[obj.Key] as TerminationSet;
            }

            // couldn't find (special) termination for either the value suffix or key
            if (terms == null)
            {
                // All outputs are nulled on a miss so that callers can fall through to their own
                // lookup after a false return.
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }

            displayTerms = terms.displayTerms;
            actualTerms = terms.actualTerms;
            defaultTerm = terms.defaultTerm;

            return true;
        }

        // Amplitude
        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // check specialCases first
            bool found_special = DoSpecials(obj, out displayTerms, out actualTerms, out defaultTerm);

            // On a hit the table's arrays are returned unchanged, so the unit switch in
            // GetYTermination never runs for that parameter.
            if (found_special)
                return;

            // didn't find special case, use baseclass to find a termination
            GetYTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        // Double
        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // check specialCases first - generally not a special case for Double, so probably use the base version
            bool foundSpecial = DoSpecials(obj, out displayTerms, out actualTerms, out defaultTerm);
            // Doubles that match no entry use the inherited provider's lookup.
            if (foundSpecial)
                return;

			// didn't find special case, use baseclass to find a termination
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        // Relative Amplitude
        public override void GetTermination(IRelativeAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // A fixed list regardless of the parameter; the special-case table is not consulted
            // here.
            displayTerms = new string[] { "dB", "-dB" };
            actualTerms = new string[] { "dB", "-dB" };
            defaultTerm = "dB";
        }
      
        // AmplitudeBase - used internally for everything else
        public void GetYTermination(IAmplitudeBaseParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // Every case, including default, overwrites all three outputs, so these initial values
            // never reach the caller.
            displayTerms = null;
            actualTerms = null;
            defaultTerm = "";

            // The offered list depends on the internal unit, e.g. dBmV offers dBmV, -dBmV, mV, µV
            // and µA, with dBmV as the default.
            switch (obj.InternalUnit)
            {
                case AntennaAmplitudeUnit.DBm:
                    displayTerms = new string[] { "dBm", "-dBm" };	// show dBm in the absolute terminations list
                    actualTerms = new string[] { "dBm", "-dBm" };	// actual order is same as termination list
                    defaultTerm = "dBm";
                    break;
                case AntennaAmplitudeUnit.dBmV:
                    displayTerms = new string[] { "dBmV", "-dBmV", "mV", "µV", "µA" };
                    actualTerms = new string[]  { "dBmV", "-dBmV", "mV", "µV", "µA" };
                    defaultTerm = "dBmV";
                    break;
                case AntennaAmplitudeUnit.dBmA:
                    displayTerms = new string[] { "dBmA", "-dBmA", "mA", "µA" };
                    actualTerms = new string[]  { "dBmA", "-dBmA", "mA", "µA" };
                    defaultTerm = "dBmA";
                    break;
                case AntennaAmplitudeUnit.dBuV:
                    displayTerms = new string[] { "dBµV", "-dBµV", "mV", "µV", "µA" };
                    actualTerms = new string[]  { "dBµV", "-dBµV", "mV", "µV", "µA" };
                    defaultTerm = "dBµV";
                    break;
                case AntennaAmplitudeUnit.dBuA:
                    displayTerms = new string[] { "dBµA", "-dBµA", "µA" };
                    actualTerms = new string[]  { "dBµA", "-dBµA", "µA" };
                    defaultTerm = "dBµA";
                    break;
                case AntennaAmplitudeUnit.dBpW:
                    displayTerms = new string[] { "dBpW", "-dBpW" };
                    actualTerms = new string[]  { "dBpW", "-dBpW" };
                    defaultTerm = "dBpW";
                    break;
                case AntennaAmplitudeUnit.Watts:
                    // Linear power offers its scaled units plus dBm as the last choice, with watts
                    // as the default.
                    displayTerms = new string[] { "W", "mW", "µW", "nW", "dBm" };
                    actualTerms = new string[]  { "W", "mW", "µW", "nW", "dBm" };
                    defaultTerm = "W";
                    break;
                case AntennaAmplitudeUnit.Volts:
                    displayTerms = new string[] { "V", "mV", "µV", "nV" };
                    actualTerms = new string[]  { "V", "mV", "µV", "nV" };
                    defaultTerm = "V";
                    break;
                case AntennaAmplitudeUnit.Amperes:
                    // Current likewise ends with dBm after its scaled units, with amperes as the
                    // default.
                    displayTerms = new string[] { "A", "mA", "µA", "nA", "dBm" };
                    actualTerms = new string[]  { "A", "mA", "µA", "nA", "dBm" };
                    defaultTerm = "A";
                    break;
                // Any unit not listed above gets the same list as DBm.
                default:
                    displayTerms = new string[] { "dBm", "-dBm" };
                    actualTerms = new string[]{"dBm", "-dBm"};
                    defaultTerm = "dBm";
                    break;
            }
        }

        /// <summary>
        /// Initialize the special cases list at construction time.
        /// </summary>
        private void InitSpecials()
        {
            // A new table is built per provider, though the TerminationSet values placed in it are
            // the shared statics.
            _specialCases = new Hashtable();

            // map these "specialCases" to std units ( these are usually suffixes but may also be keys)
            _specialCases["RangeInDbm"] = TermRange;
            // Entries such as this are parameter keys rather than suffixes; string keys compare
            // case-sensitively, which is why "Sec" and "s" each need their own entry.
            _specialCases["ObwPercent"] = TermPercent;
            _specialCases["dB"] = TermDb;
            _specialCases["%"] = TermPercent;

            _specialCases["dBm"] = TermRange;   // match IAmplitudeParameter.FormattedValueSuffix
            _specialCases["deg"] = TermDegrees;
            _specialCases["Sec"] = TermTime;
            _specialCases["V"] = TermVolts;
            _specialCases["Hz"] = TermFreq;
            _specialCases["W"] = TermWatts;

            _specialCases["Vpk"] = TermVpk;
            _specialCases["Vrms"] = TermVrms;
            _specialCases["dBVpk"] = TermDbVpk;
            _specialCases["dBVrms"] = TermDbVrms;
            _specialCases["dBmVrms"] = TermDbmVrms;
            _specialCases["Vpk²"] = TermVpk2;
            _specialCases["Vrms²"] = TermVrms2;
            _specialCases["Vpk²/Hz"] = TermVpk2Hz;
            _specialCases["Vrms²/Hz"] = TermVrms2Hz;
            _specialCases["dBm/Hz"] = TermDbmHz;
            _specialCases["dB%"] = TermDbPct;
            _specialCases["dBVpk/√Hz"] = TermDbVpkRtHz;
            _specialCases["dBVrms/√Hz"] = TermDbVrmsRtHz;
            _specialCases["dBmVrms/√Hz"] = TermDbmVrmsRtHz;
            _specialCases["dBm/√Hz"] = TermDbmRtHz;
            _specialCases["s"] = TermTime;
            _specialCases["sym"] = TermSym;
            _specialCases["subcar"] = TermSubcar;	// internal only, not to be displayed
        }

        /// <summary>
        /// Returns the live table rather than a copy, so adding or replacing entries through it
        /// changes what DoSpecials finds for this provider.
        /// </summary>
        public Hashtable SpecialCases
        { get { return _specialCases; } }
        #endregion

    }
}
