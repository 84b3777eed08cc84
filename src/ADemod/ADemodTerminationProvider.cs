/*
 * Supplies unit terminations for analog demodulation parameters, overriding the base
 * TerminationsProvider for selected parameter keys. A dictionary maps keys to termination sets,
 * and InitSpecials fills the fixed entries at construction. The double-parameter overload rewrites
 * the entries for four scale and reference keys on every call, choosing percent for AM, and
 * degrees or radians for PM based on the YAxisUnit parameter. Any key without an entry falls back
 * to the base provider.
 */
using System.Collections.Generic;

using Agilent.SA.FrameworkPresentationCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;

using Agilent.SA.Application;

using Agilent.SA.Application.Controls.PropertyTree;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCommon.Serialize;
using Agilent.SA.MeasurementInterfaces.ViewControllers;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    class ADemodTerminationProvider : TerminationsProvider
    {
        /// <summary>
        /// Keyed by IDataObject.Key. Entries written by the double-parameter overload stay in place
        /// and are also seen by later amplitude lookups.
        /// </summary>
        private Dictionary<string, TerminationSet> m_specialCases;
        private IDataDictionary m_data;
        /// <summary>
        /// Looked up only when the dictionary is named "PM"; otherwise it stays null and PM unit
        /// selection defaults to radians.
        /// </summary>
        private IEnumParameter m_yAxisUnitPM;

        public ADemodTerminationProvider(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            if (m_data != null && m_data.Name == "PM")
            {
                m_yAxisUnitPM = m_data.SafeGet<IEnumParameter>("YAxisUnit");
            }

            InitSpecials();
        }

        private void InitSpecials()
        {
            m_specialCases   = new Dictionary<string, TerminationSet>();

            // These fixed entries apply to amplitude parameters through the first GetTermination
            // overload, whatever the measurement name is.
            m_specialCases["ReferenceLevel1"] = TermDbm;
            m_specialCases["RFBurst Trigger Level Abs"] = TermDbm;
            m_specialCases["External1 Trigger Level"] = TermVoltsOnly;
            m_specialCases["External2 Trigger Level"] = TermVoltsOnly;
            m_specialCases["YScalePerDiv2"] = TermAmPercent;
        }

        /// <summary>
        /// If the key has a non-null entry, copies that set's display terms, actual terms and
        /// default term, then returns true. Otherwise it sets all three outputs to null and returns
        /// false so the caller can fall back to the base provider.
        /// </summary>
        private bool DoSpecialTermination(IDataObject obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            TerminationSet terminationSet = null;

            if (m_specialCases.ContainsKey(obj.Key))
            {
                terminationSet = m_specialCases[obj.Key];
            }


            if (terminationSet == null)
            {
                displayTerms = null;
                actualTerms = null;
                defaultTerm = null;

                return false;
            }

            displayTerms = terminationSet.displayTerms;
            actualTerms = terminationSet.actualTerms;
            defaultTerm = terminationSet.defaultTerm;

            return true;
        }

        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            // A special entry wins, and the base provider is asked only when no entry exists.
            if (DoSpecialTermination(obj, out displayTerms, out actualTerms, out defaultTerm))
                return;

            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            // Example: in a PM measurement with YAxisUnit set to degrees, a query for
            // ReferenceLevel2 stores TermPmDegree under all four keys, then returns " deg" as the
            // display term and an empty actual term. Switching to radians takes effect on the next
            // query because the entries are rewritten on every call.
            if (m_data.Name == "AM")
            {
                if (obj.Key == "YScalePerDiv2" ||
                    obj.Key == "ReferenceLevel2" ||
                    obj.Key == "ReferenceLevel3" ||
                    obj.Key == "RmsRatioReferenceValue")
                {
                    m_specialCases["YScalePerDiv2"] = TermAmPercent;
                    m_specialCases["ReferenceLevel2"] = TermAmPercent;
                    m_specialCases["ReferenceLevel3"] = TermAmPercent;
                    m_specialCases["RmsRatioReferenceValue"] = TermAmPercent;

                    // The return value can be ignored because the entry for this key was written
                    // just above, so the lookup always succeeds.
                    DoSpecialTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
                }
                else
                {
                    AssignNullTerms(obj, out displayTerms, out actualTerms, out defaultTerm);
                }
            }
            else if (m_data.Name == "PM")
            {
                if (obj.Key == "YScalePerDiv2" ||
                    obj.Key == "ReferenceLevel2" ||
                    obj.Key == "ReferenceLevel3" ||
                    obj.Key == "RmsRatioReferenceValue")
                {
                    if (m_yAxisUnitPM != null && (enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.eYAU_degree)
                    {
                        m_specialCases["YScalePerDiv2"] = TermPmDegree;
                        m_specialCases["ReferenceLevel2"] = TermPmDegree;
                        m_specialCases["ReferenceLevel3"] = TermPmDegree;
                        m_specialCases["RmsRatioReferenceValue"] = TermPmDegree;
                    }
                    else
                    {
                        m_specialCases["YScalePerDiv2"] = TermPmRadian;
                        m_specialCases["ReferenceLevel2"] = TermPmRadian;
                        m_specialCases["ReferenceLevel3"] = TermPmRadian;
                        m_specialCases["RmsRatioReferenceValue"] = TermPmRadian;
                    }

                    DoSpecialTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
                }
                else
                {
                    AssignNullTerms(obj, out displayTerms, out actualTerms, out defaultTerm);
                }
            }
            else
            {
                AssignNullTerms(obj, out displayTerms, out actualTerms, out defaultTerm);
            }
        }

        /// <summary>
        /// Clears the outputs, then lets the base provider fill them for parameters that have no
        /// special units.
        /// </summary>
        private void AssignNullTerms(IDoubleParameter obj, out string[] displayTerms,
            out string[] actualTerms, out string defaultTerm)
        {
            displayTerms = null;
            actualTerms = null;
            defaultTerm = null;

            base.GetTermination(obj, out displayTerms,
            out actualTerms, out defaultTerm);
        }

        /// <summary>
        /// Each set pairs display terms with actual terms at the same positions, plus a default
        /// term. For the percent, radian and degree sets, the displayed text differs from the empty
        /// actual term.
        /// </summary>
        public static TerminationSet TermDbm = new TerminationSet(new string[] { "dBm" }, new string[] { "dBm" }, "dBm");
        public static TerminationSet TermVoltsOnly = new TerminationSet(new string[] { "V", "mV", "µV", "nV" },
                                                              new string[] { "V", "mV", "µV", "nV" }, "V");
        public static TerminationSet TermAmPercent = new TerminationSet(new string[] { "% (pct)" }, new string[] { "", }, "");

        public static TerminationSet TermPmRadian = new TerminationSet(new string[] { " rad" }, new string[] { "", }, "");
        public static TerminationSet TermPmDegree = new TerminationSet(new string[] { " deg" }, new string[] { "" }, "");
    }
}
