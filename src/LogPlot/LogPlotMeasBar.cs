/*
 * Shows the log plot measurement's noise cancellation and signal tracking state as text in the
 * measurement bar. The constructor looks up four parameters in the parent measurement's data
 * dictionary by key. InitializeValueChangedEvents then subscribes handlers to the cancellation and
 * signal tracking parameters and calls each handler once. Each handler posts its work through
 * ControlsHelper.SafeBeginInvoke and writes to cells E2, F2 and G2. The cells stay unset until
 * InitializeValueChangedEvents has run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.LogPlot
{
    [DesignerCategory("")]
    public class LogPlotMeasBar : CommonMeasBar
    {
        private Container components = null;
        private IBooleanParameter m_cancellation;
        private IBooleanParameter m_signalTracking;
        private IIntParameter m_refTrace;
        private IListParameterArray m_traceArray;
        private IMeasurement m_parent;

        public LogPlotMeasBar(IMeasurement parent)
            : base(parent, false, false, NameStringMeasBar.CarrierFreq, false)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_parent = parent;

            // These direct casts throw if a non-null dictionary entry holds a different parameter
            // type.
            m_cancellation = (Keysight.SA.Data.IBooleanParameter)m_parent.DataDictionary[NameStrings.Cancellation];
            m_signalTracking = (Keysight.SA.Data.IBooleanParameter)m_parent.DataDictionary["SignalTracking"];
            // The reference trace and the trace array are read only inside the cancellation
            // handler, to choose the label for F2.
            m_refTrace = (Keysight.SA.Data.IIntParameter)m_parent.DataDictionary[NameStrings.RefTrace];
            m_traceArray = (Keysight.SA.Data.IListParameterArray)m_parent.DataDictionary["ResultTraceArray"];          

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            eventConnectManager.Add(m_cancellation, new EventHandler(this.m_cancellation_ValueChanged));
            eventConnectManager.Add(m_signalTracking, new EventHandler(this.m_signalTracking_ValueChanged));

            // Calling the handlers directly with empty arguments fills the cells from the current
            // values, without waiting for the first change.
            this.m_cancellation_ValueChanged(this.m_cancellation, System.EventArgs.Empty);
            this.m_signalTracking_ValueChanged(this.m_signalTracking, System.EventArgs.Empty);
                      
        }

        public void m_cancellation_ValueChanged(object sender, EventArgs e)
        {
            // The parameters are read inside the delegate, so the text reflects their values when
            // the delegate runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                string cancellationStatus = "On";

                if (!m_cancellation.Value)
                {
                    cancellationStatus = "Off";
                    // F2 is cleared so that the kind of cancellation shown earlier does not remain
                    // after cancellation is turned off.
                    this.CellF2 = "";
                }
                else
                {
                    // RefTrace is one-based: a value of 1 selects m_traceArray[0]. If that entry's
                    // value is not a LogPlotListValue, "as" yields null and F2 is blanked.
                    LogPlotListValue traceData = m_traceArray[m_refTrace.Value - 1].Value as LogPlotListValue;

                    if (traceData != null)
                    {
                        if (traceData.IsDanlTrace)
                        {
                            CellF2 = "(DANL Cancellation)";
                        }
                        else
                        {
                            CellF2 = "(Phs Nois Cancellation)";
                        }
                    }
                    else
                    {
                        CellF2 = "";
                    }
                }

                // E2 is written on every path, for example "Noise Cancellation: Off".
                CellE2 = "Noise Cancellation: " + cancellationStatus;

            }));
        }


        public void m_signalTracking_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                string sigTrackingStatus = "On";

                if (!m_signalTracking.Value)
                {
                    sigTrackingStatus = "Off";
                }

                // For example, "Signal Tracking: On" when the parameter is true.
                CellG2 = "Signal Tracking: " + sigTrackingStatus;

            }));
        }

    }
}
