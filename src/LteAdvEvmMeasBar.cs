/*
 * Customizes the measurement bar for the LTE-Advanced EVM measurement so that it shows averaging
 * progress instead of the base class's generic averaging counts. It looks up a progress-percentage
 * parameter and an averaging-enable parameter. It clears cells E1 and E2 and stops listening to
 * the generic average parameters. It redraws cell F1 whenever averaging is switched on or off.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    internal class LteAdvEvmMeasBar : LteAdvMeasBar
    {
        private IDoubleParameter _progressPercentage;
        private IBooleanParameter _avgEnable;

        public LteAdvEvmMeasBar(IMeasurement meas) : base(meas, true, true) { }

        #region Overrides

        protected override void InitializeDataObject()
        {
            base.InitializeDataObject();
            // These lookups follow base.InitializeDataObject, so DataDictionary is ready when they
            // run.
            _progressPercentage = DataDictionary.SafeGet<IDoubleParameter>("LteAdvEvmProgressPercentage");
            _avgEnable = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
        }

        protected override void InitializeCells()
        {
            base.InitializeCells();
            // Clears the base bar's E1 and E2 cells, so they show nothing for this measurement.
            CellE1 = null;
            CellE2 = null;
            DrawCounts();
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectionManager)
        {
            base.InitializeValueChangedEvents(eventConnectionManager);
            eventConnectionManager.Add(_avgEnable, this.OnAvgState_valueChanged);
            // Calls the handler once right after subscribing, so the bar shows the current
            // averaging state without waiting for the first change.
            OnAvgState_valueChanged(_avgEnable, EventArgs.Empty);
            // Drops the base class's subscriptions to the generic "Average Counter", "Average
            // Number" and "Average State" parameters, so changes to them no longer affect this
            // bar.
            eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Counter"));
            eventConnectionManager.Remove(DataDictionary.SafeGet<IIntParameter>("Average Number"));
            eventConnectionManager.Remove(DataDictionary.SafeGet<IBooleanParameter>("Average State"));
        }

        public override void DrawCounts()
        {
            // F1 shows the progress text only while averaging is enabled, for example "Avg|Hold: "
            // followed by the formatted percentage; otherwise it is blank. B3 is cleared in both
            // cases.
            if (_avgEnable.Value)
            {
                CellF1 = "Avg|Hold: " + _progressPercentage.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
            CellB3 = "";
        }

        #endregion Overrides

        #region Event Handlers

        private void OnAvgState_valueChanged(object sender, EventArgs e)
        {
            // The redraw goes through SafeBeginInvoke instead of calling DrawCounts directly from
            // the value-changed event.
            this.SafeBeginInvoke(delegate()
            {
                this.DrawCounts();
            });
        }

        #endregion Event Handlers
    }
}
