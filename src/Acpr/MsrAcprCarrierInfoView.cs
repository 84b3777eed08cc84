/*
 * Builds a two-pane measurement view with a graph result on top, a carrier info table below and a
 * gate result control in a sub window, all fed from one measurement's data dictionary. The
 * constructor and Activate assign the three panes, and a "GateView" boolean parameter drives
 * whether the additional window is visible, through a handler that is posted to the control's
 * thread. UpdateTrace copies zero span trace data from the dictionary into the gate graph while
 * the gate view is on, then refreshes the gate graph, updates the graph result and raises
 * TraceRefreshed through UpdateMarkers.
 */
using System;
using System.Windows;

using System.Windows.Forms;
using Keysight.SA.Data;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using System.ComponentModel;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Application;
using Agilent.SA.GpsaTypes.Audio;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Utils;

namespace Agilent.SA.Measurements.Acpr
{
    public class MsrAcprCarrierInfoView : ExpandedDualHorzResultView
    {
        private AcprMeasurement _acprMeas;
        private CommonGateResultControl _gateView;
        private IBooleanParameter _gateViewVisible;

        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Stores the measurement and gate control for later use by Activate and UpdateTrace, and
        /// subscribes to GateView changes so the additional window follows that parameter.
        /// </summary>
        public MsrAcprCarrierInfoView(AcprMeasurement meas, AcprGraphResult acprGraphResult, 
                                            CommonGateResultControl gateResultControl)
            : base(meas.DataDictionary, 62, 38)
        {
            this.InitializeComponent();

            _acprMeas = meas;
            _gateView = gateResultControl;
            this.AcprGraphResult = acprGraphResult;
            this.UpperResult = this.AcprGraphResult;
            CarrierInfoTable = new MsrAcprCarrierInfoResultControl(meas.DataDictionary, meas);
            this.LowerResult = this.CarrierInfoTable;
            this.SubResult = gateResultControl;
            this.CurrentWindow = this.AcprGraphResult;
            // The cached parameter is read by UpdateTrace on every call to decide whether gate
            // traces are copied and the gate graph is refreshed.
            _gateViewVisible = _acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
            EventConnectionManager.Add(_gateViewVisible, OnGateView_ValueChanged);
        }

        protected override void Activate()
        {
            this.SubResult = _gateView;
            this.UpperResult = this.AcprGraphResult;
            this.LowerResult = CarrierInfoTable;
            // Calls the handler directly with the current GateView parameter so window visibility
            // matches its value on activation without waiting for a change event.
            OnGateView_ValueChanged(_acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView"), EventArgs.Empty);
        }

        public void UpdateTrace()
        {
            if (_gateViewVisible.Value)
            {
                try
                {
                    IBooleanParameter gateViewParam = _acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
                    if (gateViewParam.Value)
                    {
                        ITimeParameter sweepTime = _acprMeas.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                        // A missing sweep time, a missing trace parameter or a length mismatch
                        // each skips the trace copy but still refreshes the views and raises
                        // TraceRefreshed.
                        if(sweepTime == null)
                        {
                            goto RefreshViews;
                        }
                        var dataParam = _acprMeas.DataDictionary.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                        if (dataParam == null)
                        {
                            goto RefreshViews;
                        }
                        // The dictionary trace must hold exactly DataAmount points, because the x
                        // spacing below is derived from DataAmount.
                        if(dataParam.Value.Length != _acprMeas.ZeroSpanTrace.DataAmount)
                        {
                            goto RefreshViews;
                        }
                        // The graph's sweep time comes from the trace object, while the point
                        // spacing below uses the GateViewSweepTime parameter.
                        _gateView.m_gateGraph.SweepTime = _acprMeas.ZeroSpanTrace.SweepTime;
                        // A single point sits at mid sweep with zero spacing, which also avoids
                        // dividing by DataAmount - 1 = 0; otherwise points run from 0 to the sweep
                        // time, e.g. 1 ms over 1001 points gives a 1 µs step.
                        if (_acprMeas.ZeroSpanTrace.DataAmount == 1)
                        {
                            _gateView.m_gateGraph.SelectedTraceData.Update(sweepTime.Value / 2, 0,
                                dataParam.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.NumberOfValidPoints);
                        }
                        else
                        {
                            _gateView.m_gateGraph.SelectedTraceData.Update(0, sweepTime.Value / (_acprMeas.ZeroSpanTrace.DataAmount - 1),
                                dataParam.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.NumberOfValidPoints);
                        }

                        // sync and valid only traces
                        if (_acprMeas.ZeroSpanTrace.EnableUnseenTrace)
                        {
                            // Trace index 1 shows the sync trace; it is switched off when the
                            // parameter is absent or unseen traces are disabled.
                            var syncTraceParam = _acprMeas.DataDictionary.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                            if (syncTraceParam == null)
                            {
                                _gateView.m_gateGraph.Traces[1].On = false;
                            }
                            else
                            {
                                _gateView.m_gateGraph.Traces[1].On = true;
                                if (_acprMeas.ZeroSpanTrace.DataAmount == 1)
                                {
                                    // Unlike the main trace, both point counts here are DataAmount
                                    // rather than NumberOfValidPoints.
                                    _gateView.m_gateGraph.Traces[1].Update(sweepTime.Value / 2, 0,
                                        syncTraceParam.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.DataAmount);
                                }
                                else
                                {
                                    _gateView.m_gateGraph.Traces[1].Update(0, sweepTime.Value / (_acprMeas.ZeroSpanTrace.DataAmount - 1),
                                        syncTraceParam.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.DataAmount);
                                }
                            }
                        }
                        else
                        {
                            _gateView.m_gateGraph.Traces[1].On = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is reported through a debug assert and swallowed, so the refresh
                    // below still runs.
                    AssertUtil.DebugAssert("MsrAcprCarrierInfoView.UpdateTrace", false,
                        "Couldn't update traces.", ex.ToString());
                }
            }

            // Reached both by normal flow and by the early jumps above.
            RefreshViews:
            if (_gateViewVisible.Value)
            {
                _gateView.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.REFRESH_INITIALIZE_DISPLAY);
                _gateView.m_gateGraph.Invalidate(false);
            }

            // The graph result update and the marker event run whether or not the gate view is
            // shown.
            this.AcprGraphResult.UpdateGraphResultControl();
            UpdateMarkers();
        }

        /// <summary>
        /// Default behaviour raises TraceRefreshed after each UpdateTrace; overriding it replaces
        /// that notification.
        /// </summary>
        protected virtual void UpdateMarkers()
        {
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        public AcprGraphResult AcprGraphResult { get; private set; }

        public MsrAcprCarrierInfoResultControl CarrierInfoTable { get; private set; }

        /// <summary>
        /// The sender is cast to IBooleanParameter inside the posted delegate, so callers must pass
        /// the GateView parameter itself as sender, as Activate does.
        /// </summary>
        private void OnGateView_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
               () =>
               {
                   var param = (IBooleanParameter)sender;
                   this.AdditionalWindowVisible = param.Value;
               });
        }

        /// <summary>
        /// Docks the sub view at the top and stacks the upper and lower views by Fill docking, with
        /// the saved layout loaded from the resource stream.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MsrAcprCarrierInfoView));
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
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockLabel(this._upperView, "_upperView");
            this._dockingManager.SetDockLabel(this._lowerView, "_lowerView");
            this._dockingManager.DockControl(this._subView, this, Syncfusion.Windows.Forms.Tools.DockingStyle.Top, 15);
            this._dockingManager.DockControl(this._upperView, this._subView, Syncfusion.Windows.Forms.Tools.DockingStyle.Fill, 400);
            this._dockingManager.DockControl(this._lowerView, this._upperView, Syncfusion.Windows.Forms.Tools.DockingStyle.Fill, 150);
            // 
            // MsrAcprMeasurementView
            // 
            this.Name = "MsrAcprMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
    }
}
