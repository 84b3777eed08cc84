/*
 * Supplies unit terminations for parameters: the terms shown, the terms accepted on entry, and the
 * default term used to format a value. Amplitude parameters first look up their key in a table of
 * special cases, where both external trigger levels get volts only. Any other amplitude parameter
 * gets terms that follow the current Y axis unit. Double parameters with two specific keys get
 * fixed terms, and all others defer to the base provider. Marker Y parameters always follow the Y
 * axis unit.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    public class GpsaTerminationProvider : TerminationsProvider
    {
        #region Private member variables

        /// <summary>
        /// This is fetched once in the constructor, but GetYTermination reads its Value on every
        /// call, so a change of Y axis unit shows up in the next query.
        /// </summary>
        private IAmplitudeUnitParameter m_yAxisUnit;
        /// <summary>
        /// Holds the three outputs that a termination query returns, so that a special case can be
        /// stored as a single table value.
        /// </summary>
        public class TerminationSet
        {
            public string[] displayTerms;
            public string[] actualTerms;
            public string defaultTerm;

            public TerminationSet()
            { }
            public TerminationSet(string[] disp, string[] act, string def)
            {
                displayTerms = disp;
                actualTerms = act;
                defaultTerm = def;
            }
        }

        /// <summary>
        /// This is a shared static instance, so both trigger-level keys hand callers these same
        /// array objects.
        /// </summary>
        public static TerminationSet TermVoltsOnly = new TerminationSet( 
            new string[] { "V", "mV", "µV", "nV" },
            new string[] { "V", "mV", "µV", "nV" },
            "V" );

        /// <summary>
        /// Maps a parameter key to its TerminationSet. It is filled only by InitSpecials.
        /// </summary>
        Hashtable m_specialCases;
        #endregion
        #region Constructor

        public GpsaTerminationProvider(IDataDictionary data) 
            : base (data)
        {
            // GetYTermination checks this for null and then returns null term arrays, so a missing
            // unit parameter gives empty terminations rather than an exception.
            m_yAxisUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // This must run in the constructor, because DoSpecialTermination indexes the table on
            // every amplitude query.
            InitSpecials();
        }
        #endregion // Constructor
        #region Initialize special cases

        private void InitSpecials()
        {
            m_specialCases = new Hashtable();
            m_specialCases["External1 Trigger Level"] = TermVoltsOnly;
            m_specialCases["External2 Trigger Level"] = TermVoltsOnly;
        }

        // return true if obj is one of the special cases
        // otherwise set output parameters to null and return false
        private bool DoSpecialTermination(IDataObject obj, 
                out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // The Hashtable indexer returns null for a key that is not present, so an ordinary
            // parameter falls through to the false result without an exception.
            Object o = m_specialCases[obj.Key];
            TerminationSet tset = null;
            if (o != null)
            {
                // The "as" cast means that a stored value of any other type is treated the same as
                // a missing key.
                tset = o as TerminationSet;
            }
            if (tset == null)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;
                return false;
            }

            displayTerms = tset.displayTerms;
            actualTerms = tset.actualTerms;
            defaultTerm = tset.defaultTerm;
            return true;
        }

        #endregion Initialize special cases
        #region Public Methods

        /// <summary>
        /// By passing in the r/o and w/r int params, you can fill up these terminations
        /// properly. The terminations are the string types that are what you type in
        /// and what show up on terminating the number. Many of these return default
        /// strings but some will switch depending on the current amplitude unit.
        /// </summary>
        /// <param name="obj">The display settings object.</param>
        /// <param name="displayTerms">array of strings as abbreviations or names of units</param>
        /// <param name="actualTerms">array of units where a match is made with any of the given names</param>
        /// <param name="defaultTerm">the given term to use to format/display the value in the data object</param>
        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // For example, "External1 Trigger Level" gets V, mV, µV and nV with default V,
            // whatever the Y axis unit is. Any other key falls through to GetYTermination.
            bool didSpecial = DoSpecialTermination(obj,
                out displayTerms,
                out actualTerms,
                out defaultTerm);
            if (didSpecial)
                return;
            GetYTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // string.Equals here is an ordinal, case-sensitive match on the key. "MarkerYPercent"
            // shows "%", but its accepted term and default term are both empty strings.
            if (string.Equals(obj.Key, "MarkerYPercent"))
            {
                displayTerms = new string[1] { "%" };
                actualTerms = new string[1] { "" };
                defaultTerm = "";
            }
            else if (string.Equals(obj.Key, "ExtMixBias"))
            {
                // "ExtMixBias" shows "mA", with an empty accepted term and an empty default term,
                // in the same way as the percent case.
                displayTerms = new string[1] { "mA" };
                actualTerms = new string[1] { "" };
                defaultTerm = "";
            }
            else
            {
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
            }
        }

        /// <summary>
        /// Marker Y parameters skip the special-case table entirely and always take the Y axis
        /// unit's terms.
        /// </summary>
        public override void GetTermination(IMarkerYParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            GetYTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        /// <summary>
        /// This is public and also serves amplitude parameters that have no special case. Display
        /// and accepted lists are identical in every case, and the default term is always the first
        /// entry of the list.
        /// </summary>
        public void GetYTermination(IParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // These defaults are what callers get when the unit parameter is null, or when its
            // value matches none of the cases below.
            displayTerms = null;
            actualTerms = null;
            defaultTerm = "";

            if (m_yAxisUnit != null)
            {
                // The position of the default label has no effect on matching. Any unit not listed
                // leaves the null arrays and the empty default.
                switch (m_yAxisUnit.Value)
                {
                    default:
                        break;
                    // For example, with the unit set to DBm, a value shows in dBm. The user can
                    // type dBm, -dBm, mV, µV or µA.
                    case AntennaAmplitudeUnit.DBm:
                        displayTerms = new string[] { "dBm", "-dBm", "mV", "µV", "µA" };
                        actualTerms = new string[] { "dBm", "-dBm", "mV", "µV", "µA" };
                        defaultTerm = "dBm";
                        break;
                    case AntennaAmplitudeUnit.Watt:
                        displayTerms = new string[] { "W", "mW", "µW", "nW", "dBm" };
                        actualTerms = new string[] { "W", "mW", "µW", "nW", "dBm" };
                        defaultTerm = "W";
                        break;

                    case AntennaAmplitudeUnit.DBmV:
                        displayTerms = new string[] { "dBmV", "-dBmV", "mV", "µV", "µA" };
                        actualTerms = new string[] { "dBmV", "-dBmV", "mV", "µV", "µA" };
                        defaultTerm = "dBmV";
                        break;
                    case AntennaAmplitudeUnit.DBmA:
                        displayTerms = new string[] { "dBmA", "-dBmA", "mA", "µA" };
                        actualTerms = new string[] { "dBmA", "-dBmA", "mA", "µA" };
                        defaultTerm = "dBmA";
                        break;
                    case AntennaAmplitudeUnit.DBuV:
                        displayTerms = new string[] { "dBµV", "-dBµV", "mV", "µV", "µA" };
                        actualTerms = new string[] { "dBµV", "-dBµV", "mV", "µV", "µA" };
                        defaultTerm = "dBµV";
                        break;
                    // An Unknown unit offers only one term, with no negative or linear
                    // alternatives.
                    case AntennaAmplitudeUnit.Unknown:
                        displayTerms = new string[] { "dBμA" };
                        actualTerms = new string[] { "dBμA" };
                        defaultTerm = "dBμA";
                        break;
                    case AntennaAmplitudeUnit.DBuA:
                        displayTerms = new string[] { "dBµA", "-dBµA", "µA" };
                        actualTerms = new string[] { "dBµA", "-dBµA", "µA" };
                        defaultTerm = "dBµA";
                        break;
                    case AntennaAmplitudeUnit.Volt:
                        displayTerms = new string[] { "V", "mV", "µV", "nV", "dBm" };
                        actualTerms = new string[] { "V", "mV", "µV", "nV", "dBm" };
                        defaultTerm = "V";
                        break;
                    // The linear units offer decimal sub-multiples plus dBm, with the base unit as
                    // the default.
                    case AntennaAmplitudeUnit.Ampere:
                        displayTerms = new string[] { "A", "mA", "µA", "nA", "dBm" };
                        actualTerms = new string[] { "A", "mA", "µA", "nA", "dBm" };
                        defaultTerm = "A";
                        break;
                    case AntennaAmplitudeUnit.DBpW:
                        // The default term here is "dBpW", the first of the offered terms, as in
                        // every other case where the default is also the first entry.
                        displayTerms = new string[] { "dBpW", "-dBpW" };
                        actualTerms = new string[] { "dBpW", "-dBpW" };
                        defaultTerm = "dBpW";
                        break;
                    // The field-strength and magnetic units that follow each offer only their own
                    // term.
                    case AntennaAmplitudeUnit.DBuV_meter:
                        displayTerms = new string[] { "dBµV/m" };
                        actualTerms = new string[] { "dBµV/m" };
                        defaultTerm = "dBµV/m";
                        break;
                    case AntennaAmplitudeUnit.DBuA_meter:
                        displayTerms = new string[] { "dBµA/m" };
                        actualTerms = new string[] { "dBµA/m" };
                        defaultTerm = "dBµA/m";
                        break;
                    case AntennaAmplitudeUnit.DBpT:
                        displayTerms = new string[] { "dBpT" };
                        actualTerms = new string[] { "dBpT" };
                        defaultTerm = "dBpT";
                        break;
                    case AntennaAmplitudeUnit.DBG:
                        displayTerms = new string[] { "dBG" };
                        actualTerms = new string[] { "dBG" };
                        defaultTerm = "dBG";
                        break;
                }
            }
        }
        #endregion
    }
}
