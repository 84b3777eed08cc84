/*
 * Builds a combined ACPR view that places the ACPR graph above the carrier-info table, with a gate
 * result control as a side window that can be shown or hidden. The constructor wires the three
 * panes and subscribes to the GateView boolean, so the side window's visibility follows that flag.
 * Activate wires the panes again and re-applies the visibility. UpdateTrace copies zero-span trace
 * data from the data dictionary into the gate graph. It then refreshes the ACPR graph and raises
 * TraceRefreshed for listeners.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Acpr;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    [DesignerCategory("")] //Do not display this class in the toolbox
    public class McAcprCarrierInfoView : ExpandedDualHorzResultView
    {
        /// <summary>
        /// Supplies the data dictionary and the ZeroSpanTrace settings that UpdateTrace reads:
        /// point count, sweep time and valid points.
        /// </summary>
        private AcprMeasurement _acprMeas;
        private CommonGateResultControl _gateView;
        /// <summary>
        /// Cached GateView flag. UpdateTrace checks it before touching the gate graph, and its
        /// change event drives the side window's visibility.
        /// </summary>
        private IBooleanParameter _gateViewVisible;

        public McAcprCarrierInfoView(AcprMeasurement meas, AcprGraphResult acprGraphResult, CommonGateResultControl gateResultControl) : base(meas.DataDictionary, 62, 38)
        {
            InitializeComponent();
            _acprMeas = meas;
            _gateView = gateResultControl;
            AcprGraphResult = acprGraphResult;
            UpperResult = AcprGraphResult;
            CarrierInfoTable = new McAcprCarrierInfoResultControl(meas.DataDictionary, meas);
            LowerResult = CarrierInfoTable;
            SubResult = gateResultControl;
            CurrentWindow = AcprGraphResult;

            _gateViewVisible = _acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
            // Registered through EventConnectionManager, so the handler runs on every later
            // GateView change as well as at construction.
            EventConnectionManager.Add(_gateViewVisible, this.OnGateView_ValueChanged);
        }

        protected override void Activate()
        {
            //Add script define result when changing meas on runtime
            SubResult = _gateView;
            UpperResult = AcprGraphResult;
            LowerResult = CarrierInfoTable;

            // Set the visibility of the additional window (_gateView)
            this.OnGateView_ValueChanged(_acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView"), EventArgs.Empty);
        }

        /// <summary>
        /// Call after new measurement data arrives. A missing or mismatched zero-span parameter
        /// skips the copy via goto, but control still reaches the refresh and marker steps, so the
        /// ACPR graph is updated either way.
        /// </summary>
        public void UpdateTrace()
        {
            if (_gateViewVisible.Value == true)
            {
                try
                {

                    IBooleanParameter gateView = _acprMeas.DataDictionary.SafeGet<IBooleanParameter>("GateView");
                    if (gateView.Value == true)
                    {
                        ITimeParameter _gateViewSweepTime = _acprMeas.DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                        if (_gateViewSweepTime == null)
                            goto RefreshTrace;

                        SAListParameter<float> zeroSpanData = _acprMeas.DataDictionary.SafeGet("ZeroSpanTrace") as SAListParameter<float>;
                        if (zeroSpanData == null)
                            goto RefreshTrace;
                        // The list length must equal the configured point count, or the x-axis
                        // spacing computed below would not match the data.
                        if (zeroSpanData.Value.Length != _acprMeas.ZeroSpanTrace.DataAmount)
                            goto RefreshTrace;

                        _gateView.m_gateGraph.SweepTime = _acprMeas.ZeroSpanTrace.SweepTime;
                        // With one point the step formula would divide by zero, so the single
                        // sample is placed at half the sweep time with step 0. Otherwise the step
                        // is the sweep time divided by (points − 1), starting at
                        // GateViewStartTime. For example, 1 ms over 1001 points gives a 1 µs step.
                        if (_acprMeas.ZeroSpanTrace.DataAmount == 1)
                        { _gateView.m_gateGraph.SelectedTraceData.Update(_gateViewSweepTime.Value / 2, 0, zeroSpanData.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.NumberOfValidPoints); }
                        else
                        { _gateView.m_gateGraph.SelectedTraceData.Update(_acprMeas.DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value, _gateViewSweepTime.Value / (_acprMeas.ZeroSpanTrace.DataAmount - 1), zeroSpanData.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.NumberOfValidPoints); }

                        // Trace index 1 shows ZeroSpanSyncTrace only when unseen traces are
                        // enabled and that parameter exists. In every other case the trace is
                        // switched off.
                        if (_acprMeas.ZeroSpanTrace.EnableUnseenTrace == true)
                        {
                            SAListParameter<float> trace2 = _acprMeas.DataDictionary.SafeGet("ZeroSpanSyncTrace") as SAListParameter<float>;
                            if (trace2 == null)
                            {
                                _gateView.m_gateGraph.Traces[1].On = false;
                            }
                            else
                            {
                                _gateView.m_gateGraph.Traces[1].On = true;
                                if (_acprMeas.ZeroSpanTrace.DataAmount == 1)
                                { _gateView.m_gateGraph.Traces[1].Update(_gateViewSweepTime.Value / 2, 0, trace2.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.DataAmount); }
                                else
                                { _gateView.m_gateGraph.Traces[1].Update(_acprMeas.DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value, _gateViewSweepTime.Value / (_acprMeas.ZeroSpanTrace.DataAmount - 1), trace2.Value, _acprMeas.ZeroSpanTrace.DataAmount, _acprMeas.ZeroSpanTrace.DataAmount); }
                            }
                        }
                        else
                        {
                            _gateView.m_gateGraph.Traces[1].On = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures are reported through a debug assertion and then swallowed, so the
                    // refresh below still runs.
                    AssertUtil.DebugAssert("McAcprCarrierInfoView.UpdateTrace", false, "Couldn't update traces.", e.ToString(), null);
                }
            }

            // refresh trace
            RefreshTrace:
            if (_gateViewVisible.Value == true)
            {
                // Redraws the trace layer and invalidates the graph without its child controls, so
                // the new data appears.
                _gateView.m_gateGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Traces);
                _gateView.m_gateGraph.Invalidate(false);
            }

            AcprGraphResult.UpdateGraphResultControl();
            this.UpdateMarkers();
        }

        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Raises TraceRefreshed. Because it runs last in UpdateTrace, subscribers can update
        /// markers against the refreshed graph. Derived views can override it.
        /// </summary>
        protected virtual void UpdateMarkers()
        {
            if (this.TraceRefreshed != null)
            { this.TraceRefreshed(this, EventArgs.Empty); }

        }

        public AcprGraphResult AcprGraphResult { get; private set; }
        public McAcprCarrierInfoResultControl CarrierInfoTable { get; private set; }

        /// <summary>
        /// Runs on GateView changes and from Activate. The sender must be an IBooleanParameter
        /// because it is cast directly. The property set is queued through
        /// ControlsHelper.SafeBeginInvoke on this control.
        /// </summary>
        private void OnGateView_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter param = (IBooleanParameter)sender;
                AdditionalWindowVisible = param.Value;
            });
        }

        //Initialize Windows Forms docking layout 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(McAcprCarrierInfoView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // McCarrierInfoView
            // 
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
            this._dockingManager.DockControl(this._subView, this, Syncfusion.Windows.Forms.Tools.DockingStyle.Left, 15);
            this._dockingManager.DockControl(this._upperView, this._subView, Syncfusion.Windows.Forms.Tools.DockingStyle.Right, 400);
            this._dockingManager.DockControl(this._lowerView, this._upperView, Syncfusion.Windows.Forms.Tools.DockingStyle.Right, 150);
            this.Name = "MsrAcprMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
    }
}
