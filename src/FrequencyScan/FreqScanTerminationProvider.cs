using System;
using System.Linq;
using Agilent.SA.GpsaTypes;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Data.MeasData;
using Agilent.SA.Physics;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Dsp;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// FreqScanTerminationProvider:
    /// This class provides the different terminators for settings like
    /// the Range Log Percent settings.
    /// </summary>
    public class FreqScanTerminationProvider : Agilent.SA.Measurements.SOAppsTerminationProvider
    {
        /// <summary>
        /// Constructor for the FreqScanTerminationProvider
        /// </summary>
        /// <param name="data">data dictionary passed by inheritance.</param>
        public FreqScanTerminationProvider(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Get Termination.
        /// </summary>
        /// <param name="obj">IDoubleParameter to get information from.</param>
        /// <param name="displayTerms">display term to get.</param>
        /// <param name="actualTerms">actual term to get.</param>
        /// <param name="defaultTerm">default term to get.</param>
        public override void GetTermination(Keysight.SA.Data.IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm)
        {
            // Only these ten exact keys, indices 0 through 9, get the percent unit. The comparison
            // is ordinal and case-sensitive, so any other index, spacing or casing falls through
            // to the base provider. A null key matches none of them, but a null obj throws here.
            if ((string.Equals(obj.Key, "Range Log Percent[0]")) ||
                (string.Equals(obj.Key, "Range Log Percent[1]")) ||
                (string.Equals(obj.Key, "Range Log Percent[2]")) ||
                (string.Equals(obj.Key, "Range Log Percent[3]")) ||
                (string.Equals(obj.Key, "Range Log Percent[4]")) ||
                (string.Equals(obj.Key, "Range Log Percent[5]")) ||
                (string.Equals(obj.Key, "Range Log Percent[6]")) ||
                (string.Equals(obj.Key, "Range Log Percent[7]")) ||
                (string.Equals(obj.Key, "Range Log Percent[8]")) ||
                (string.Equals(obj.Key, "Range Log Percent[9]")))
            {
                // A single choice, so the user is offered only the percent unit for log step
                // settings.
                displayTerms = new string[] { "pct (%)"};
                // The actual term and the default are the same value, so the one display entry
                // stays paired with the default selection.
                actualTerms = new string[] { ""};
                defaultTerm = ""; 
            }
            else
            {
                // Every other setting keeps the general measurement application's usual units.
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
            }
        }

    }
}
