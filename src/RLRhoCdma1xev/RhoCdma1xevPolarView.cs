/*
 * Shows 1xEV reverse-link rho results as a metrics panel on the left and an I/Q polar graph on the
 * right, both built from the same data dictionary. RhoCdma1xevPolarView creates the two controls
 * in its constructor, and DrawResults updates the metrics first, then the polar control, then
 * refreshes the graph. RhoCdma1xevResultMetrics1 looks up its named result parameters once at
 * construction and copies their values into a display control on each update. It also shows or
 * hides a dirty marker whenever the DirtyMarker flag changes and each time the control is
 * activated.
 */
namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.Application.Annotation;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Presentation.Helpers;
    using Agilent.SA.Utils;
    using Keysight.SA.Analytics.DataMemory;
    using Keysight.SA.Data;
    using Xsa.Presentation.CommonGraphics;
    using Xsa.Presentation.DrawEngineBase;

    /// <summary>
    /// QPSK EVM view class implementation, inherits from DualVerticalResultsView.
    /// This QPSK EVM display screen layout is:
    ///    Right side:   IQ polar display
    ///    Left side:    result metrics, no spectrum/data plot
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevPolarView : DualVerticalResultsView, IGraphContainer
    {
        // QPSK EVM Result control management variables.
        /// <summary>Result control used to display I/Q measured polar plot</summary>
        private RLRhoCdma1xevPolarResultControl m_RhoCdma1xevPolarResultControl;

        /// <summary>Result control metrics for QPSK display</summary>
        private RhoCdma1xevResultMetrics1 m_RhoCdma1xevResultMetrics1;

        /// <summary>
        /// The same dictionary is handed to both child controls, so both read from one source of
        /// parameters.
        /// </summary>
        private IDataDictionary _data;

        /// <summary>
        /// Initializes a new instance of the RhoCdma1xevPolarView class.
        /// </summary>
        /// <param name="data">binding proxy</param>
        public RhoCdma1xevPolarView(IDataDictionary data)
        {
            _data = data;
            // The controls must exist before the cast that follows, because it reads DefaultGraph
            // from the polar control created here.
            this.AssignResultControls();

            this.Name = "QPSK EVM I/Q Polar View";

            ((GTCDrawEngineAdapter)this.m_RhoCdma1xevPolarResultControl.DefaultGraph).Name = NameStringMarker.GraphIqMeasuredPolar;
        }

        /// <summary>
        /// These controls are created at initialization.
        /// </summary>
        private void AssignResultControls()
        {
            // Create display control for IQ polar plot.
            this.m_RhoCdma1xevPolarResultControl = new RLRhoCdma1xevPolarResultControl(_data);
            // The control's name is the text of the MarkerTrace.IQMeasuredPolar enum value, not a
            // literal string.
            this.m_RhoCdma1xevPolarResultControl.Name = MarkerTrace.IQMeasuredPolar.ToString();

            // Create display control for QPSK EVM metrics.
            this.m_RhoCdma1xevResultMetrics1 = new RhoCdma1xevResultMetrics1(_data);
            
            // Set the LeftSide and RightSide result controls to those we just made.
            this.LeftResult = this.m_RhoCdma1xevResultMetrics1;
			// The metrics panel goes on the left and the polar graph on the right, matching the
			// layout in the class summary.
			this.RightResult = this.m_RhoCdma1xevPolarResultControl;
			// The polar control, not the metrics panel, is set as the current window.
			this.CurrentWindow  = m_RhoCdma1xevPolarResultControl;
           }

        /// <summary>
        /// Draws results for Polar view in left and right windows.
        /// </summary>
        public void DrawResults()
        {
            // The metrics panel is updated first, then the polar control's data, and the polar
            // graph is refreshed only after its data has been updated.
            this.m_RhoCdma1xevResultMetrics1.OnResultsUpdated();
            this.m_RhoCdma1xevPolarResultControl.OnResultsUpdated();
            this.m_RhoCdma1xevPolarResultControl.OnRefresh();
        }


        /// <summary>
        /// Satisfy the IGraphContainer interface
        /// </summary>
        /// <returns>List of IGraphic objects held in this view.</returns>
        public ArrayList Graphs
        {
            get
            {
                // A new list is built on every get and holds one graph, the polar control's
                // default graph, so changes made to the returned list do not reach the view.
                ArrayList list = new ArrayList();

                // Weird fix to preserve IGraphic name property for bookmarking
                ((GTCDrawEngineAdapter)this.m_RhoCdma1xevPolarResultControl.DefaultGraph).Name = NameStringMarker.GraphIqMeasuredPolar;

                list.Add(this.m_RhoCdma1xevPolarResultControl.DefaultGraph);

                return list;
            }
        }

        /// <summary>
        /// Gets the IQ Measured Polar result control.
        /// </summary>
        /// <value>IQ EVMRho ResultControl</value>
        public RLRhoCdma1xevPolarResultControl PolarGraphControl
        {
            get
            {
                return this.m_RhoCdma1xevPolarResultControl;
            }
        }
        /// <summary>
        /// Only the polar control is released here; the metrics control is not touched.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_RhoCdma1xevPolarResultControl.ReleaseResources();
        }
    }

    /// <summary>
    /// QPSK EVM Result controls. This ResultControl has the metrics display
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevResultMetrics1 : ResultControl
    {
        /// <summary>
        /// Number of pass/fail entries copied to the display on each update; longer lists are cut
        /// to this length.
        /// </summary>
        private const int FAIL_VECTOR_LENGTH = 6;

        /// <summary>
        /// Boolean that drives whether the display's dirty marker is visible.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        private IIntParameter m_slotNumber;
        private IDoubleParameter m_measOffset;
        private IDoubleParameter m_Rho;
        private IDoubleParameter m_RmsEVM;
        private IDoubleParameter m_PeakEVM;
        private IDoubleParameter m_PeakCDE;
        private IIntParameter m_PeakCDELength;
        private IIntParameter m_PeakCDEIndex;
        private IIntParameter m_PeakCDEAxis;
        private IDoubleParameter m_RmsMagError;
        private IDoubleParameter m_RmsPhaseError;
        private IFrequencyParameter m_RmsFreqError;
        private IRelativeAmplitudeParameter m_RmsIqOffset;
        private IIntParameter m_ActvieChNum;
        private IDoubleParameter m_PilotOffset;
        private IListParameter m_PassFail;
        private RLRhoCdma1xevPolarResultMetrics m_RhoCdma1xevResultDisplay;
        private IDataDictionary _data;
        /// <summary>
        /// One array is reused, and this same instance is assigned to the display on every update.
        /// </summary>
        private double[] m_FailVector = new double[FAIL_VECTOR_LENGTH];

        /// <summary>
        /// Initializes a new instance of the QPSKEVMResultMetrics1  class.
        /// </summary>
        /// <param name="data">binding proxy</param>
        public RhoCdma1xevResultMetrics1(IDataDictionary data) : base(data)
        {
            _data = data;
            // InitializeComponent creates m_RhoCdma1xevResultDisplay, so it must run before
            // DefaultMetrics is assigned at the end of this constructor.
            this.InitializeComponent();

            // Every parameter is looked up by name once here, and OnResultsUpdated reads its
            // current Value each time.
            m_slotNumber = _data.SafeGet<IIntParameter>("FIRST_SLOT_INDEX");
            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");

            m_Rho= _data.SafeGet<IDoubleParameter>("MEASOFFSET_RHO");
            m_RmsEVM = _data.SafeGet<IDoubleParameter>("MEASOFFSET_RMSEVM");
            m_PeakEVM = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PEAKEVM");
            m_PeakCDE = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PEAK_CDE");
            m_PeakCDELength = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_LEVEL");
            m_PeakCDEIndex = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_INDEX");
            m_PeakCDEAxis = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_IQPART");
            m_RmsMagError = _data.SafeGet<IDoubleParameter>("MEASOFFSET_MAG_ERROR");
            m_RmsPhaseError = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PHASE_ERROR");
            m_RmsFreqError = _data.SafeGet<IFrequencyParameter>("MEASOFFSET_FREQ_ERROR");
            m_RmsIqOffset = _data.SafeGet<IRelativeAmplitudeParameter>("MEASOFFSET_IQ_OFFSET");
            m_ActvieChNum = _data.SafeGet<IIntParameter>("MEASOFFSET_NUM_OF_ACTIVE_CHANNELS");

            m_PilotOffset= _data.SafeGet<IDoubleParameter>("MEASOFFSET_TIME_OFFSET");
            
            m_PassFail= _data.SafeGet<IListParameter>("RLRHO_PASS_FAIL_MEASOFFSET");
			 m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Exposes the display control created in InitializeComponent as this control's default
            // metrics.
            this.DefaultMetrics  =  m_RhoCdma1xevResultDisplay;
        }

        #region Initialize

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Subscribes the dirty-marker handler to the flag, alongside the base class's own
            // events.
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);	
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            // Removes the subscription added in InitializeEvents, so the handler is not called
            // after uninitialization.
            this.EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }



        protected override void Activate()
        {
            //POR says that this control should always be updated when it's shown.
            base.Activate();

            // Calls the handler directly with a null sender, so the marker matches the flag's
            // current value whenever the control is shown, even if the flag has not changed.
            this.OnDirtyMarkerFlag_ValueChanged(null, System.EventArgs.Empty);
        }
        #endregion //Initialize

		/// <summary>Assign the declared control names with things to actually show that’s pertinent (bind them to data).</summary>
        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new RLRhoCdma1xevPolarResultMetrics(_data);
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_RhoCdma1xevResultDisplay
            // 
            this.m_RhoCdma1xevResultDisplay.AnnotationOn = true;
            this.m_RhoCdma1xevResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevResultDisplay.CausesValidation = false;
            this.m_RhoCdma1xevResultDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RhoCdma1xevResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RhoCdma1xevResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_RhoCdma1xevResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_RhoCdma1xevResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_RhoCdma1xevResultDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_RhoCdma1xevResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_RhoCdma1xevResultDisplay.Name = "m_RhoCdma1xevResultDisplay";
            this.m_RhoCdma1xevResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_RhoCdma1xevResultDisplay.TabIndex = 1;

            this.m_RhoCdma1xevResultDisplay.Rho=0;
            this.m_RhoCdma1xevResultDisplay.RmsEVM=0;
            this.m_RhoCdma1xevResultDisplay.PeakEVM=0;
            this.m_RhoCdma1xevResultDisplay.PeakCDE=0;

            this.m_RhoCdma1xevResultDisplay.RmsMagError=0;
            this.m_RhoCdma1xevResultDisplay.RmsPhaseError=0;
            this.m_RhoCdma1xevResultDisplay.RmsFreqError=0;
            this.m_RhoCdma1xevResultDisplay.RmsIqOffset=0;

            this.m_RhoCdma1xevResultDisplay.PilotOffset = 0;
            this.m_RhoCdma1xevResultDisplay.NumActiveCh = 0;


            // 
            // RhoCdma1xevResultMetrics1
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevResultMetrics1";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Updates the metrics after a result event has fired
        /// </summary>
        /// <param name="sender">The object which sent the event</param>
        /// <param name="e">The event (A result event)</param>
        public void OnResultsUpdated(object sender, System.EventArgs e)
        {
            // Event-shaped overload so the update can be wired to a result event; the sender and
            // arguments are ignored.
            this.OnResultsUpdated();
        }

        /// <summary>
        /// Updates the metrics after a result event has fired
        /// </summary>
        public void OnResultsUpdated()
        {
           
            // The slot label is built fresh from the slot and offset parameters on every update.
            this.m_RhoCdma1xevResultDisplay.AvgSlot=SetSlot();

            this.m_RhoCdma1xevResultDisplay.PilotOffset = m_PilotOffset.Value;
            this.m_RhoCdma1xevResultDisplay.Rho= m_Rho.Value;
            this.m_RhoCdma1xevResultDisplay.RmsEVM= m_RmsEVM.Value;
            this.m_RhoCdma1xevResultDisplay.PeakEVM= m_PeakEVM.Value;
            this.m_RhoCdma1xevResultDisplay.PeakCDE= m_PeakCDE.Value;
            this.m_RhoCdma1xevResultDisplay.RmsMagError= m_RmsMagError.Value;
            this.m_RhoCdma1xevResultDisplay.RmsPhaseError= m_RmsPhaseError.Value;
            this.m_RhoCdma1xevResultDisplay.RmsFreqError= m_RmsFreqError.Value;
            this.m_RhoCdma1xevResultDisplay.RmsIqOffset= m_RmsIqOffset.Value;
            this.m_RhoCdma1xevResultDisplay.NumActiveCh = m_ActvieChNum.Value;

            // Axis code 0 shows the peak CDE on I, 1 on Q, and any other value shows "---"; index
            // and length are passed unchanged in every case.
            if (m_PeakCDEAxis.Value == 0)
            {
                this.m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "I");
            }
            else if (m_PeakCDEAxis.Value == 1)
            {
                this.m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "Q");
            }
            else
            {
                this.m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "---");
            }

            // If the list has fewer than six entries or its first entry is NaN, all six flags are
            // set to 1. Otherwise the first six are copied, so a list of 8 loses its last two. The
            // length test runs first, so an empty list is never indexed.
            if ((m_PassFail.Value.Length < FAIL_VECTOR_LENGTH) || double.IsNaN(m_PassFail.Value[0]))
            {
                for (int i = 0; i < FAIL_VECTOR_LENGTH; i++)
                {
                    m_FailVector[i] = 1;
                }
            }
            else
            {
                for (int i = 0; i < FAIL_VECTOR_LENGTH; i++)
                {
                    m_FailVector[i] = m_PassFail.Value[i];
                }
            }
            this.m_RhoCdma1xevResultDisplay.PassFail = this.m_FailVector;

            // Refresh runs once, after every value has been set, so the display does not repaint
            // half-updated.
            this.m_RhoCdma1xevResultDisplay.Refresh();
        }


        /// <summary>
        /// Gets the full string that has slot number and half/full, render it to class's member 
        /// </summary>
        private string SetSlot()
        {
            int slotNumber = m_slotNumber.Value;
            // The cast truncates toward zero. An offset of 0 gives 1, 0.5 gives 2, 0.7 gives
            // (int)1.4 + 1 = 2, and 1.5 gives 4.
            int hf = (int)(m_measOffset.Value * 2) + 1;
            string slotValue = "";

            // A negative slot number is shown as "---". For example, slot 3 with offset 0.5 gives
            // "Slot# 3  (2H)", and slot -1 with offset 0 gives "Slot# ---  (1H)".
            if (slotNumber < 0)
            {
                slotValue = "Slot# " + "---" + "  (" + hf.ToString() + "H)";
            }
            else
            {
                slotValue = "Slot# " + slotNumber.ToString() + "  (" + hf.ToString() + "H)";
            }
            return slotValue;
        }


        /// <summary>
        /// Makes Dirty Marker visible
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(System.Object sender, System.EventArgs e)
        {
            // The work is posted through a BeginInvoke-style helper, so it runs later on the
            // control's thread and this method returns before the marker changes.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {
                this.m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = this.m_dirtyMarkerFlag.Value;
                // Invalidate(false) repaints the display control but not its child controls.
                this.m_RhoCdma1xevResultDisplay.Invalidate(false);
            })
            );
        }
    }
}
