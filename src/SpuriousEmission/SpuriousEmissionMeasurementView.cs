/*
 * Builds a spurious-emission result view that stacks an upper graph result, a lower text-metrics
 * result and a gate sub-panel inside the dual-result base view. The constructor wires these into
 * the base slots and subscribes to the "GateView" boolean in the data dictionary. Whenever that
 * parameter changes or the view is activated, the gate panel's visibility is updated through a
 * delegate passed to SafeBeginInvoke. UpdateResults redraws both result windows and, only while
 * GateView is true, pushes the measurement's zero-span trace data into the gate graph.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    [DesignerCategory("")]
    public class SpuriousEmissionMeasurementView : ExpandedDualHorzResultView
    {
        #region Private Members

        protected Container components = null;
        /// <summary>
        /// Set only at the end of Dispose, so later calls to Dispose and ReleaseResources return at
        /// once, while UpdateResults throws instead.
        /// </summary>
        protected bool m_isDisposed = false;
        private SpuriousEmissionMeasurement m_spurMeasurement = null;
        private SpuriousEmissionGraphResultControl m_graphResultWindow = null;
        private SpuriousEmissionTextResultControl m_textMetricWindow = null;
        protected CommonGateResultControl m_commonGateControl = null;
        #endregion

        #region Constructor

        /// <summary>
        /// The measurement reference is stored before the GateView subscription, so a gate trace
        /// update triggered from the handler path can read ZeroSpanTrace.
        /// </summary>
        public SpuriousEmissionMeasurementView(DataDictionary dic, SpuriousEmissionMeasurement theMeas)
            : base(dic, 62, 38)
        {
            InitializeComponent();

            CreateResultControls();

            base.UpperResult = m_graphResultWindow;
            base.LowerResult = m_textMetricWindow;
            base.SubResult = m_commonGateControl;

            CurrentWindow = m_graphResultWindow;

            m_spurMeasurement = theMeas;
            // If the dictionary has no boolean GateView parameter, no handler is registered and
            // the gate panel's visibility stays as the base view left it.
            IBooleanParameter gateView = DataDictionary.SafeGet("GateView") as IBooleanParameter;
            if (gateView != null)
            {
                // Register for callback for when the gate view state changes
                this.EventConnectionManager.Add(gateView, OnGateViewChanged);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only the gate control is constructed here; it reads the same data dictionary as this
        /// view.
        /// </summary>
        private void CreateResultControls()
        {
            m_commonGateControl = new CommonGateResultControl(DataDictionary);
            m_commonGateControl.Name = "m_commonGateControl";
            m_commonGateControl.Size = new System.Drawing.Size(862, 15);
            m_commonGateControl.ResultName = "GateControl";
        }

        /// <summary>
        /// Disposing twice is harmless because of the flag check. Each child is disposed only on an
        /// explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_graphResultWindow != null)
                {
                    m_graphResultWindow.Dispose();
                }

                if (m_textMetricWindow != null)
                {
                    m_textMetricWindow.Dispose();
                }

                if (m_commonGateControl != null)
                {
                    m_commonGateControl.Dispose();
                }
            }

            // The references are cleared even when called without disposing, so this view no
            // longer holds the children.
            components = null;
            m_graphResultWindow = null;
            m_textMetricWindow = null;
            m_commonGateControl = null;

            // The base class is disposed before the flag is set, so m_isDisposed becomes true only
            // after every step above has run.
            base.Dispose(disposing);

            m_isDisposed = true;
        }

        public SpuriousEmissionGraphResultControl GraphResultWindow
        {
            get
            {
                return m_graphResultWindow;
            }
        }

        /// <summary>
        /// Forwards straight to the lower docked view and keeps no copy of its own.
        /// </summary>
        public MetricsDisplayBase LowerDefaultMetrics
        {
            get
            {
                return _lowerView.DefaultMetrics;
            }
            set
            {
                _lowerView.DefaultMetrics = value;
            }
        }

        /// <summary>
        /// Reuses the change handler to bring the gate panel's visibility in line with the current
        /// GateView value on activation.
        /// </summary>
        protected override void Activate()
        {
            OnGateViewChanged(this, EventArgs.Empty);
        }

        public void UpdateResults(int displayNumber, ArrayList resultRecords)
        {
            if (m_isDisposed)
                throw new ObjectDisposedException("SpuriousEmissionMeasurementView");

            m_graphResultWindow.DrawResults(displayNumber);
            m_textMetricWindow.DrawResult(resultRecords);
            // The gate trace is refreshed only while gate view is on; otherwise the gate graph
            // keeps its last data.
            IBooleanParameter gateView = DataDictionary.SafeGet("GateView") as IBooleanParameter;
            if (gateView != null && gateView.Value)
            {
                UpdateGateTrace();
            }


        }
        private void UpdateGateTrace()
        {
            // The gate graph's sweep time is set before the trace update so both use the same time
            // base.
            m_commonGateControl.m_gateGraph.SweepTime = m_spurMeasurement.ZeroSpanTrace.SweepTime;
            // Point spacing is sweep time divided by (points − 1). For example, a 1 ms sweep with
            // 1001 points gives 1 µs between points, and the first point starts at
            // GateViewStartTime.
            m_commonGateControl.m_gateGraph.SelectedTraceData.Update(
                DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                m_spurMeasurement.ZeroSpanTrace.SweepTime / (m_spurMeasurement.ZeroSpanTrace.DataAmount - 1),
                DataDictionary.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.ZeroSpanTrace).Value,
                m_spurMeasurement.ZeroSpanTrace.DataAmount,
                m_spurMeasurement.ZeroSpanTrace.NumberOfValidPoints);
            // The second trace shows the sync data. It is switched off rather than left stale when
            // the unseen trace is disabled.
            if (m_spurMeasurement.ZeroSpanTrace.EnableUnseenTrace)
            {
                m_commonGateControl.m_gateGraph.Traces[1].On = true;
                // Unlike the main trace, the full DataAmount is passed as the valid-point count
                // here.
                m_commonGateControl.m_gateGraph.Traces[1].Update(
                    DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                    m_spurMeasurement.ZeroSpanTrace.SweepTime / (m_spurMeasurement.ZeroSpanTrace.DataAmount - 1),
                    DataDictionary.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.ZeroSpanSyncTrace).Value,
                    m_spurMeasurement.ZeroSpanTrace.DataAmount,
                    m_spurMeasurement.ZeroSpanTrace.DataAmount);
            }
            else
            {
                m_commonGateControl.m_gateGraph.Traces[1].On = false;                
            }
            // Requests a repaint after both traces have been updated.
            m_commonGateControl.m_gateGraph.Invalidate(false);
        }
        /// <summary>
        /// Does nothing after disposal, unlike UpdateResults.
        /// </summary>
        public void ReleaseResources()
        {
            if (m_isDisposed)
                return;
            m_graphResultWindow.ReleaseResources();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpuriousEmissionMeasurementView));
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
            _dockingManager.SetEnableDocking(_subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new Size(854, 15);
            _dockingManager.SetEnableDocking(_upperView, true);
            this._upperView.Name = "_upperView";
            this._upperView.Size = new Size(854, 341);
            _dockingManager.SetEnableDocking(_lowerView, true);
            this._lowerView.Name = "_lowerView";
            this._lowerView.Size = new Size(854, 210);
            _dockingManager.DockLayoutStream = (System.IO.MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
            _dockingManager.SetDockLabel(_subView, "_subView");
            _dockingManager.SetDockLabel(_upperView, "_upperView");
            _dockingManager.SetDockLabel(_lowerView, "_lowerView");
            this.Name = "SpuriousEmissionMeasurementView";
            ((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
        }
        #endregion
        #region Event/Delegate Handlers

        /// <summary>
        /// The GateView value is read when the delegate runs, not when the event fires, so quick
        /// toggles settle on the latest state.
        /// </summary>
        private void OnGateViewChanged(object sender, System.EventArgs e)
        {
            MethodInvoker method = new MethodInvoker(delegate
            {
                IBooleanParameter gateView = DataDictionary.SafeGet("GateView") as IBooleanParameter;
                if (gateView != null)
                {
                    if (gateView.Value)
                    {
                        AdditionalWindowVisible = true;
                    }
                    else
                    {
                        AdditionalWindowVisible = false;
                    }
                }

            }
            );

            // UI changes are handed to SafeBeginInvoke instead of running on the caller's thread.
            this.SafeBeginInvoke(method);
        }
        #endregion
    }
}
