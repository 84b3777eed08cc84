using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.UTL.Graph.DrawEngine;

using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.Harmonics
{
    /// <summary>
    /// Measurement bar for harmonics that shows the fundamental frequency in cell E0 in place of
    /// the base bar's center frequency.
    /// </summary>
    [DesignerCategory(""), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class HarmonicsMeasBar : Agilent.SA.Measurements.CommonMeasBar
    {
        private Keysight.SA.Data.IFrequencyParameter m_fundamental;

        public HarmonicsMeasBar(Agilent.SA.Application.IMeasurement parentMeas)
            : base(parentMeas, false, false, false, false, true)
        {
            m_fundamental = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Fundamental");
        }

        /// <summary>
        /// This method gets called when the connections for the value handlers are to be created.
        /// All value change handler for measurement bar should be connected here.
        /// This is to avoid starting a sweep when loading SA Registeration File (kregi.rf) on boot up
        /// </summary>
        /// <param name="eventConnectManager">the measurement event connect manager</param>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            //Connect the Fundamental
            eventConnectManager.Add(m_fundamental, OnFundamentalChanged);
            // Called once by hand so the cell shows the current fundamental before any change
            // event fires.
            OnFundamentalChanged(m_fundamental, EventArgs.Empty);

            // Center frequency changes are no longer tracked, so they cannot overwrite the
            // fundamental display.
            eventConnectManager.Remove(m_centerFrequency);
        }

        /// <summary>
        /// Need to update measbar when Fundamental changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFundamentalChanged(object sender, EventArgs e)
        {
            // Uses the NameStringMeasBar::Fundamental string directly in front of the formatted fundamental.
            CellE0 = NameStringMeasBar.Fundamental + m_fundamental.FormattedValue;
        }
    }
}
