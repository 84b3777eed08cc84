/*
 * Lays out a monitor-spectrum view with the spectrum result in the upper pane, the carrier info
 * table in the lower pane and a gate result as an additional window, all tied to one
 * MonitorSpecMeasurement. The constructor assigns these panes and follows the "GateView" boolean
 * parameter, which shows or hides the gate window. UpdateTrace copies the latest zero-span trace
 * into the gate graph when that window is shown, then redraws the spectrum. UpdateTable simply
 * forwards to the carrier table control, and Activate reassigns the panes and reapplies gate
 * visibility.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Drawing;

using Agilent.SA.Vsa.SpectrumAnalyzer;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class McMonitorSpecCarrierInfoView : ExpandedDualHorzResultView
    {
        private MonitorSpecMeasurement _monitorSpecMeas;
        private CommonGateResultControl _gateView;
        private IBooleanParameter _gateViewVisible;

        public McMonitorSpecCarrierInfoView(MonitorSpecMeasurement meas, 
                                            SpectrumResultControl specResultControl,
                    CommonGateResultControl gateResultControl) :
            base(meas.DataDictionary, 62, 38)
        {
            InitializeComponent();

            _monitorSpecMeas = meas;
            _gateView = gateResultControl;

            // SpectrumResultControl must be set before UpperResult and CurrentWindow, because both
            // read it back from the property.
            SpectrumResultControl = specResultControl;
            SubResult = gateResultControl;
            UpperResult = SpectrumResultControl;

            // The table control gets the same data dictionary, where it looks up the parameters
            // adapter and the frequency-type entry.
            CarrierInfoTable = new McMonitorSpecCarrierInfoResultControl(meas.DataDictionary);
            LowerResult = CarrierInfoTable;
            CurrentWindow = SpectrumResultControl;

            // Cached here because UpdateTrace reads its Value on every call.
            _gateViewVisible = _monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
            EventConnectionManager.Add(_gateViewVisible, OnGateView_ValueChanged);
        }

        protected override void Activate()
        {
            SubResult = _gateView;
            UpperResult = SpectrumResultControl;
            LowerResult = CarrierInfoTable;
            // Runs the visibility handler with the dictionary's current "GateView" entry, so
            // AdditionalWindowVisible matches the parameter whenever the view is activated.
            OnGateView_ValueChanged(_monitorSpecMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView"), EventArgs.Empty);
        }
        
        public void UpdateTrace()
        {
            // Gate data is copied only when the gate window is shown and a zero-span trace exists;
            // otherwise the gate graph keeps whatever data it had.
            if (_gateViewVisible.Value && _monitorSpecMeas.ZeroSpanTraceHolder.Trace != null)
            {
                _gateView.m_gateGraph.SweepTime = _monitorSpecMeas.ZeroSpanTraceHolder.SweepTime;
                _gateView.m_gateGraph.SelectedTraceData.Update(_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
                                                               _monitorSpecMeas.ZeroSpanTraceHolder.Trace,
                                                               _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                                                               _monitorSpecMeas.ZeroSpanTraceHolder.NumberOfValidPoints);
                // Trace 1 carries the unseen trace and is switched off when it is not enabled, and
                // it passes DataAmount as both the amount and the valid-point count.
                if (_monitorSpecMeas.ZeroSpanTraceHolder.EnableUnseenTrace)
                {
                    _gateView.m_gateGraph.Traces[1].On = true;
                    _gateView.m_gateGraph.Traces[1].Update(_monitorSpecMeas.ZeroSpanTraceHolder.TraceIndex,
                                                           _monitorSpecMeas.ZeroSpanTraceHolder.UnseenTrace,
                                                            _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount,
                                                            _monitorSpecMeas.ZeroSpanTraceHolder.DataAmount);
                }
                else
                {
                    _gateView.m_gateGraph.Traces[1].On = false;
                }
            }

            // The spectrum is redrawn on every call, whatever the gate visibility.
            SpectrumResultControl.UpdateView();
            if (_gateViewVisible.Value)
            {
                // The gate graph is refreshed and repainted only while it is shown.
                _gateView.m_gateGraph.Refresh(RefreshType.Data);
                _gateView.m_gateGraph.Invalidate(false);
            }
        }

        public void UpdateTable()
        {
            CarrierInfoTable.UpdateTable();
        }

        #region Properties

        public SpectrumResultControl SpectrumResultControl { get; private set; }
        public McMonitorSpecCarrierInfoResultControl CarrierInfoTable { get; private set; }

        #endregion Properties

        #region Event Handlers

        /// <summary>
        /// The sender is cast to IBooleanParameter, which holds for both the subscription and the
        /// call from Activate.
        /// </summary>
        private void OnGateView_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                var gateViewVisible = (IBooleanParameter)sender;
                AdditionalWindowVisible = gateViewVisible.Value;
            });
        }

        
        #endregion Event Handlers
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(McMonitorSpecCarrierInfoView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 15);
            this._dockingManager.SetEnableDocking(this._upperView, true);
            this._upperView.Name = "_upperView";
            this._upperView.Size = new System.Drawing.Size(854, 341);
            this._dockingManager.SetEnableDocking(this._lowerView, true);
            this._lowerView.Name = "_lowerView";
            this._lowerView.Size = new System.Drawing.Size(854, 210);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockLabel(this._upperView, "_upperView");
            this._dockingManager.SetDockLabel(this._lowerView, "_lowerView");
            this._dockingManager.DockControl(this._subView, this, Syncfusion.Windows.Forms.Tools.DockingStyle.Bottom, 15);
            this._dockingManager.DockControl(this._upperView, this._subView, Syncfusion.Windows.Forms.Tools.DockingStyle.Left, 400);
            this._dockingManager.DockControl(this._lowerView, this._upperView, Syncfusion.Windows.Forms.Tools.DockingStyle.Left, 150);
            // 
            // McMonitorSpecMeasurementView
            // 
            this.Name = "McMonitorSpecMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        #endregion
    }
}
