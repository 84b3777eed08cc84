/*
 * Lays out the carrier-info screen in three docked panes: a gate graph strip on top, a spectrum
 * trace below it and the carrier table at the bottom. The constructor takes the spectrum and gate
 * controls from the caller, builds the carrier table itself, and ties the visibility of the extra
 * gate window to the "GateView" parameter. UpdateTrace copies the measurement's zero-span trace
 * into the gate graph before refreshing the spectrum. UpdateTable passes the refresh on to the
 * carrier table control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using static Agilent.SA.Measurements.Msr.MsrEntireCarrierInfo;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    /// <summary>
    /// this is the main view for Carrier Info of Monitor Spectrum.
    /// </summary>
    public class MsrMonitorSpecCarrierInfoView : ExpandedDualHorzResultView
    {
        private MonitorSpecMeasurement _monitorSpecMeas;
        private CommonGateResultControl _gateView;
        private IBooleanParameter _gateViewVisible;

        #region constructor
        /// <summary>
        /// this constructor inits all the underlying result panel including:
        /// 1. the gate view
        /// 2. The bottom table for Carrier Info
        /// 3. the spectrum trace
        /// </summary>
        public MsrMonitorSpecCarrierInfoView(MonitorSpecMeasurement meas,
                                               SpectrumResultControl specResultControl,
                                               CommonGateResultControl gateResultControl)
            : base(meas.DataDictionary,
                   62,
                   38)
        {
            InitializeComponent();
            _monitorSpecMeas = meas;
            _gateView = gateResultControl;
            SpectrumResultControl = specResultControl;

            // The gate control goes in the sub pane, the spectrum in the upper pane and the
            // carrier table in the lower pane. The spectrum is made the current window.
            SubResult = gateResultControl;
            UpperResult = SpectrumResultControl;
            CarrierInfoTable = new MsrMonitorSpecCarrierInfoResultControl(meas.DataDictionary);
            LowerResult = CarrierInfoTable;
            CurrentWindow = SpectrumResultControl;

            _gateViewVisible = _monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
            // From here on, each change to "GateView" shows or hides the additional window.
            EventConnectionManager.Add(_gateViewVisible, OnGateView_ValueChanged);
        }

        protected override void Activate()
        {
            // Pane contents are assigned again on each activation.
            SubResult = _gateView;
            UpperResult = SpectrumResultControl;
            LowerResult = CarrierInfoTable;
            // The handler is called directly with the current parameter as sender so the window
            // visibility matches it even when no change event has fired.
            OnGateView_ValueChanged(_monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView"), EventArgs.Empty);
        }

        public void UpdateTrace()
        {
            // Gate data is copied only while the gate view is shown and a zero-span trace exists.
            if (_gateViewVisible.Value && _monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
            {
                _gateView.m_gateGraph.SweepTime = _monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
                _gateView.m_gateGraph.SelectedTraceData.Update(_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex, _monitorSpecMeas.ZeroSpanTraceHolder.Trace, _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, _monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);
                // Trace 1 shows the unseen trace only when enabled, using DataAmount for both of
                // the counts passed to Update. Otherwise it is switched off so stale data is not
                // drawn.
                if (_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
                {
                    _gateView.m_gateGraph.Traces[1].On = true;
                    _gateView.m_gateGraph.Traces[1].Update(_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex, _monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace, _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount, _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
                }
                else
                {
                    _gateView.m_gateGraph.Traces[1].On = false;
                }
            }
            // The spectrum is refreshed on every call, whether or not the gate view is shown.
            SpectrumResultControl.UpdateView();
            if (_gateViewVisible.Value)
            {
                // The gate graph is redrawn whenever it is visible, even if no new trace was
                // copied above.
                _gateView.m_gateGraph.Refresh(RefreshType.DisplayOnly);
                _gateView.m_gateGraph.Invalidate(false);
            }
        }

        public void UpdateTable()
        {
            CarrierInfoTable.UpdateTable();
        }
        #endregion constructor

        #region public property
        public SpectrumResultControl SpectrumResultControl
        {
            get;
            private set;
        }

        public MsrMonitorSpecCarrierInfoResultControl CarrierInfoTable
        {
            get;
            private set;
        }
        #endregion public property
        private void OnGateView_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                // The sender must be the "GateView" boolean parameter, which is what both the
                // subscription and Activate pass.
                IBooleanParameter p = (IBooleanParameter)sender;
                AdditionalWindowVisible = p.Value;
            }));
        }

        /// <summary>
        /// Docks the sub pane at the top of the view, the upper pane below it and the lower pane
        /// below that. It restores a saved dock layout from the class's resources before docking.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MsrMonitorSpecCarrierInfoView));
            ((ISupportInitialize)_dockingManager).BeginInit();
            _dockingManager.SetEnableDocking(_subView, true);
            _subView.Name = "_subView";
            _subView.Size = new Size(854, 15);
            _dockingManager.SetEnableDocking(_upperView, true);
            _upperView.Name = "_upperView";
            _upperView.Size = new Size(854, 341);
            _dockingManager.SetEnableDocking(_lowerView, true);
            _lowerView.Name = "_lowerView";
            _lowerView.Size = new Size(854, 210);
            _dockingManager.DockLayoutStream = (System.IO.MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
            _dockingManager.SetDockLabel(_subView, "_subView");
            _dockingManager.SetDockLabel(_upperView, "_upperView");
            _dockingManager.SetDockLabel(_lowerView, "_lowerView");
            _dockingManager.DockControl(_subView, this, Syncfusion.Windows.Forms.Tools.DockingStyle.Top, 15);
            _dockingManager.DockControl(_upperView, _subView, Syncfusion.Windows.Forms.Tools.DockingStyle.Bottom, 400);
            _dockingManager.DockControl(_lowerView, _upperView, Syncfusion.Windows.Forms.Tools.DockingStyle.Bottom, 150);
            Name = "MsrMonitorSpecMeasurementView";
            ((ISupportInitialize)_dockingManager).EndInit();
        }
    }
}
