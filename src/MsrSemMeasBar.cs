/*
 * Adds an averaging read-out to the multi-standard radio bar for a spectrum-emission measurement.
 * The caller supplies the data-dictionary keys for the averaging state, count and progress
 * percentage. DrawCounts combines their formatted values into CellF1, or clears the cell while
 * averaging is off.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class MsrSemMeasBar:MsrMeasBar
    {
        public MsrSemMeasBar(IMeasurement meas, string avgStateKey, string avgNumberKey, string avgPcntKey) : base(meas) {
            _averageState = DataDictionary.SafeGet<IBooleanParameter>(avgStateKey);
            _averageNumber = DataDictionary.SafeGet<IIntParameter>(avgNumberKey);
            _averagePercentage = DataDictionary.SafeGet<IDoubleParameter>(avgPcntKey);
        }

        /// <summary>
        /// Replaces the inherited count drawing. Example: with averaging on, a percentage
        /// formatting as "50" and a count as "10", CellF1 reads "Avg: 50% of 10".
        /// </summary>
        public override void DrawCounts()
        {
            if (_averageState.Value)
                CellF1 = "Avg: " + _averagePercentage.FormattedValue + "% of " + _averageNumber.FormattedValue;
            else
                CellF1 = "";
        }

        readonly IBooleanParameter _averageState;
        readonly IIntParameter _averageNumber;
        readonly IDoubleParameter _averagePercentage;
    }
}
