/*
 * Measurement bar for spot frequency that shows carrier frequency through the base bar and adds a
 * cell reporting whether signal tracking is on. The constructor looks up the SignalTracking
 * boolean parameter in the parent's data dictionary. InitializeMeasurementBar must then be called
 * to register the base value-changed events and the tracking handler, which it also runs once to
 * fill the cell.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.Vsa.Display.Interop;

using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [DesignerCategory("")] // Make this class non-based on UserControl
    public class SpotFrequencyMeasBar : CommonMeasBar
    {
        private Keysight.SA.Data.IBooleanParameter m_signalTracking;
        private IMeasurement m_parent;

        private System.ComponentModel.Container components = null;

        #region Constructor
        public SpotFrequencyMeasBar(IMeasurement parent)
            : base(parent, false, false, NameStringMeasBar.CarrierFreq, false)
        {
            InitializeComponent();

            m_parent = parent;
            // The parent must also be an IDataContainer, and the "SignalTracking" entry must be a
            // boolean parameter, or the casts throw.
            m_signalTracking = (Keysight.SA.Data.IBooleanParameter)((IDataContainer)parent).DataDictionary["SignalTracking"];
        }
        #endregion Constructor

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public void InitializeMeasurementBar(EventConnectionManager manager)
        {
            InitializeValueChangedEvents(manager);

            manager.Add(m_signalTracking, m_signalTracking_ValueChanged);
            // Run once by hand so the cell shows the current state before the first change.
            m_signalTracking_ValueChanged(m_signalTracking, EventArgs.Empty);
        }

        public void m_signalTracking_ValueChanged(object sender, EventArgs e)
        {
            // The cell text is set in a call queued on this control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                string freqEst = "On";
                // Any value other than true, including a value that is not set, shows "Off".
                if (m_signalTracking.Value != true)
                {
                    freqEst = "Off";
                }
                CellG2 = "Signal Tracking: " + freqEst;
            }));
        }

    }
}
