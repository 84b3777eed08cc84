/*
 * Builds a four-pane WLAN DSSS result view with magnitude error, phase error and EVM graphs plus a
 * numeric metrics panel, all fed from one measurement's data dictionary. The constructor creates
 * the panes and binds them to trace names. Activate subscribes each pane to the view's
 * TraceUpdateEvent and RefreshEvent, connects their parameter events and draws once; InActivate
 * reverses this. DrawResults raises a trace update first, then "TraceResults" and "ScalarResults"
 * refreshes. IqErrorMetricsDSSS fills its labels from the data dictionary and shows red fail
 * labels from three boolean status parameters.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Rpc;
using Agilent.SA.Rpc.Data;
using Agilent.SA.Rpc.Data.Proxies;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Xsa.Presentation;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// An empty designer category keeps the Windows Forms designer from opening this class.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class WlanDSSSQuadView : QuadResultsView
	{
        #region Event declarations
        /// <summary>
        /// Fan-out points for the four panes; they have subscribers only between Activate and
        /// InActivate.
        /// </summary>
        public event System.EventHandler TraceUpdateEvent;
        public event System.EventHandler RefreshEvent;
        #endregion //Event declarations

        #region Member variables
        private IMeasurement m_Measurement;

        private IDataDictionary m_data;

        private MagErrorVsChipGraphResults m_magErrorVsChipGraph;
        private PhaseErrorVsChipGraphResults m_phaseErrorVsChipGraph;
        private EvmVsChipsGraphResults m_evmVsSymbolGraph;
        private IqErrorMetricsDSSS m_iqErrorMetrics; // Right bottom control.

        /// <summary>
        /// Hides the base class field; Dispose below disposes this container.
        /// </summary>
        private new System.ComponentModel.IContainer components;

        #endregion //Member variables

        #region Constructors
        /// <summary>
        /// The measurement must also implement IDataContainer, since its DataDictionary feeds every
        /// pane.
        /// </summary>
        public WlanDSSSQuadView(IMeasurement theMeas)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            m_Measurement = theMeas;
            IDataContainer trace = m_Measurement as IDataContainer;
		    m_data = trace.DataDictionary;

			// Needs m_data set first, because each pane's InitializeParameters receives the
			// dictionary.
			AssignResultControls();

            // The graph objects exist only after AssignResultControls, so naming has to follow it.
            m_magErrorVsChipGraph.IqErrorVsSymbolGraph.Name = NameStrings.MagErrorGraphName;
            m_phaseErrorVsChipGraph.IqErrorVsChipsGraph.Name = NameStrings.PhaseErrorGraphName;
            m_evmVsSymbolGraph.IqErrorVsSymbolGraph.Name = NameStrings.EvmGraphName;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        #endregion //Constructors

        #region Methods
        /// <summary>
        /// Subscriptions are added before DrawResults, so the first draw reaches all four panes.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            //All Traces and Metric Scalars update Graphs/Panes
            this.TraceUpdateEvent += new System.EventHandler(m_magErrorVsChipGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent += new System.EventHandler(m_phaseErrorVsChipGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent += new System.EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent += new System.EventHandler(m_iqErrorMetrics.OnTraceDataUpdate);

            this.RefreshEvent += new EventHandler(m_magErrorVsChipGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent += new EventHandler(m_phaseErrorVsChipGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent += new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent += new EventHandler(m_iqErrorMetrics.OnRefresh);
            
            // ControlActivate and ConnectEventsToMgr apply the current dirty-flag and scale values
            // right away, before any parameter changes.
            m_iqErrorMetrics.ControlActivate();
            m_evmVsSymbolGraph.IqErrorGraphHandler.ConnectEventsToMgr();
            m_magErrorVsChipGraph.IqErrorGraphHandler.ConnectEventsToMgr();
            m_phaseErrorVsChipGraph.IqErrorGraphHandler.ConnectEventsToMgr();
            DrawResults();
        }

        /// <summary>
        /// Must undo exactly what Activate added, or inactive panes would keep receiving updates.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
                      
            //All Traces and Metric Scalars update Graphs/Panes
            this.TraceUpdateEvent -= new System.EventHandler(m_magErrorVsChipGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent -= new System.EventHandler(m_phaseErrorVsChipGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent -= new System.EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
            this.TraceUpdateEvent -= new System.EventHandler(m_iqErrorMetrics.OnTraceDataUpdate);

            this.RefreshEvent -= new EventHandler(m_magErrorVsChipGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent -= new EventHandler(m_phaseErrorVsChipGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent -= new EventHandler(m_evmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
            this.RefreshEvent -= new EventHandler(m_iqErrorMetrics.OnRefresh);

            m_iqErrorMetrics.ControlInactivate();
            m_evmVsSymbolGraph.IqErrorGraphHandler.DisconnectEventsToMgr();
            m_magErrorVsChipGraph.IqErrorGraphHandler.DisconnectEventsToMgr();
            m_phaseErrorVsChipGraph.IqErrorGraphHandler.DisconnectEventsToMgr();
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Creates the four panes, puts them in the quadrants, binds each to its data and makes the
        /// magnitude error graph the current window.
        /// </summary>
        private void AssignResultControls()
        {
            m_magErrorVsChipGraph = new MagErrorVsChipGraphResults();
            m_iqErrorMetrics = new IqErrorMetricsDSSS();
            m_phaseErrorVsChipGraph = new PhaseErrorVsChipGraphResults();
            m_evmVsSymbolGraph = new EvmVsChipsGraphResults();

            base.LeftTopResult = m_magErrorVsChipGraph; 
            base.RightTopResult = m_phaseErrorVsChipGraph;
            base.LeftBottomResult = m_evmVsSymbolGraph;
            base.RightBottomResult = m_iqErrorMetrics;

            // Each graph gets the data dictionary plus the name of the trace array it plots; the
            // metrics panel reads several names itself.
            m_magErrorVsChipGraph.InitializeParameters(m_data, NameStrings.MagErrorV);
            m_phaseErrorVsChipGraph.InitializeParameters(m_data, NameStrings.PhaseErrorV);
            m_evmVsSymbolGraph.InitializeParameters(m_data, NameStrings.EvmChipV);
            m_iqErrorMetrics.InitializeParameters(m_data);

            this.CurrentWindow = m_magErrorVsChipGraph;
        }

        public MagErrorVsChipGraphResults MagErrorVsChipGraph 
        {
            get { return m_magErrorVsChipGraph; }
        }

        public PhaseErrorVsChipGraphResults PhaseErrorVsChipGraph
        {
            get { return m_phaseErrorVsChipGraph; }
        }

        public EvmVsChipsGraphResults EvmVsChipGraph
        {
            get { return m_evmVsSymbolGraph; }
        }

        public IqErrorMetricsDSSS IqErrorMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        /// <summary>
        /// SelectedWindow is reduced by one before the cast, so 1 gives MagErr and 4 gives Numeric;
        /// values outside 1 to 4 cast to undefined enum values.
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            get { return (WindowTypeEnum)(this.SelectedWindow - 1); }
        }

        /// <summary>
        /// The order matches the quadrants in AssignResultControls: left top, right top, left
        /// bottom, right bottom.
        /// </summary>
        public enum WindowTypeEnum 
        { 
            MagErr,
            PhaseErr,
            EVM,
            Numeric
        }

        /// <summary>
        /// Raising the trace update first fills graphs and labels before the refreshes. Graph
        /// handlers act only on "TraceResults", and the metrics panel repaints only on
        /// "ScalarResults".
        /// </summary>
        public void DrawResults()
        {
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }

            if (RefreshEvent != null)
            {
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));

                //Update the results area
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }
        #endregion //Methods

        #region Resource Release Methods

		public void PrepareResources()
		{
		}

		/// <summary>
		/// Forwards the release to the three graph panes.
		/// </summary>
		public void ReleaseResources()
		{
            m_evmVsSymbolGraph.ReleaseResources();
            m_magErrorVsChipGraph.ReleaseResources();
            m_phaseErrorVsChipGraph.ReleaseResources();
		}
       
        #endregion //Resource Release Methods
    } 

	/// <summary>
	/// Numeric results pane: text values for EVM, errors, frequency, IQ offset and burst power,
	/// plus fail labels driven by pass/fail parameters.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class IqErrorMetricsDSSS : ResultControl
	{
        private WLANQuadViewNumericResultsDSSS m_iqErrorMetrics;
        /// <summary>
        /// When a status is true, LimitTest shows the matching fail label in red; when false, it
        /// hides it.
        /// </summary>
        private IBooleanParameter m_RmsEvmFailStatus;
        private IBooleanParameter m_ChipsErrorFailStatus;
        private IBooleanParameter m_FreqErrorFailStatus;

        private IDataDictionary m_data;

        private new System.ComponentModel.IContainer components;
        /// <summary>
        /// Registered in ControlActivate, whose handler re-reads "DirtyMarker" from the dictionary
        /// on each change.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// InitializeComponent has to come first, because it creates m_iqErrorMetrics, which the
        /// next two lines use.
        /// </summary>
        public IqErrorMetricsDSSS()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.DefaultMetrics = m_iqErrorMetrics;
            this.InitPassFailIndicator();
        }

        /// <summary>
        /// Fail labels start hidden and appear only after a trace update runs LimitTest.
        /// </summary>
        private void InitPassFailIndicator()
        {          
            this.m_iqErrorMetrics.Fail_Avg_EVM.Visible = false;
            this.m_iqErrorMetrics.Fail_Avg_Chips_Evm.Visible = false;
            this.m_iqErrorMetrics.Fail_Max_Freq.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public WLANQuadViewNumericResultsDSSS IqErrMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        /// <summary>
        /// Must run before ControlActivate or any update, since those read the status and marker
        /// parameters stored here.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;

            m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
            m_ChipsErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ChipsEvmFailStatus);
            m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
            IBooleanParameter IqOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);

            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

		#region Component Designer generated code

		/// <summary>
		/// Both SetChildIndex calls move a control to index 0, so the border ends up in front of
		/// the metrics control.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_iqErrorMetrics = new WLANQuadViewNumericResultsDSSS();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorMetrics.TabIndex = 1;
            // 
            // IqErrorMetrics
            // 
            this.Controls.Add(this.m_iqErrorMetrics);
            this.Name = "IqErrorMetrics";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

		#endregion //Component Designer generated code

        #region Event Handlers

        /// <summary>
        /// Each label is set from its own named value in the data dictionary; the fail labels are
        /// then updated and the panel repainted once.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_iqErrorMetrics.Avg_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array", -1));
                m_iqErrorMetrics.Max_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array", -1));
                m_iqErrorMetrics.Avg_Peak.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array", -1));
                m_iqErrorMetrics.Max_Peak.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array", -1));
                m_iqErrorMetrics.Avg_Chips_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ChipPeakEvmAvg, "Array", -1));
                m_iqErrorMetrics.Max_chips_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.ChipPeakEvmMax, "Array", -1));
                m_iqErrorMetrics.Avg_Rms_Mag_Err.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsMagErrorAvg, "Array", -1));
                m_iqErrorMetrics.Max_Rms_Mag_Err.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsMagErrorMax, "Array", -1));
                m_iqErrorMetrics.Avg_Rms_Phase_Err.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsPhaseErrorAvg, "Array", -1));
                m_iqErrorMetrics.Max_Rms_Phase_Err.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsPhaseErrorMax, "Array", -1));
                m_iqErrorMetrics.Avg_Freq.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.FreqErrorAvgHz, "Array", -1));
                m_iqErrorMetrics.Max_Freq.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.FreqErrorMaxHz, "Array", -1));
                m_iqErrorMetrics.Avg_IQ_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetAvg, "Array", -1));
                m_iqErrorMetrics.Max_IQ_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetMax, "Array", -1));
                m_iqErrorMetrics.Max_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerMax, "Array", -1));
                m_iqErrorMetrics.Avg_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerAvg, "Array", -1));
                m_iqErrorMetrics.Max_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerMax, "Array", -1));
                m_iqErrorMetrics.Avg_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerAvg, "Array", -1));
                LimitTest();
                m_iqErrorMetrics.Invalidate();
            });
        }

        /// <summary>
        /// Only "ScalarResults" repaints the panel; "TraceResults" and other types do nothing
        /// because OnTraceDataUpdate already repaints after setting the texts.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs newEvent = e as RefreshEventArgs;

            string refreshType = newEvent.RefreshType;

            switch (refreshType)
            {
                case ("TraceResults"):
                    break;
                case ("ScalarResults"):
                    m_iqErrorMetrics.Invalidate();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Calling the handler once after registering shows the current marker state without
        /// waiting for a change.
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(m_dirtyMarker, new EventHandler(DirtyMarkerValueChanged));
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Undoes the registration made in ControlActivate.
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        /// <summary>
        /// Looks up "DirtyMarker" in the dictionary each time instead of using m_dirtyMarker, then
        /// repaints so the marker change shows.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_iqErrorMetrics.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                m_iqErrorMetrics.Invalidate();
            });
        }
        #endregion

        /// <summary>
        /// Each of the three labels follows its own status: for example, a true frequency error
        /// status with false EVM statuses shows only Fail_Max_Freq, in red.
        /// </summary>
        private void LimitTest()
        {
            if (!m_RmsEvmFailStatus.Value)
                this.m_iqErrorMetrics.Fail_Avg_EVM.Visible = false;
            else
            {
                this.m_iqErrorMetrics.Fail_Avg_EVM.Visible = true;
                this.m_iqErrorMetrics.Fail_Avg_EVM.ForeColor = Color.Red;
            }

            if (!m_ChipsErrorFailStatus.Value)
                this.m_iqErrorMetrics.Fail_Avg_Chips_Evm.Visible = false;
            else
            {
                this.m_iqErrorMetrics.Fail_Avg_Chips_Evm.Visible = true;
                this.m_iqErrorMetrics.Fail_Avg_Chips_Evm.ForeColor = Color.Red;
            }

            if (!m_FreqErrorFailStatus.Value)
                this.m_iqErrorMetrics.Fail_Max_Freq.Visible = false;
            else
            {
                this.m_iqErrorMetrics.Fail_Max_Freq.Visible = true;
                this.m_iqErrorMetrics.Fail_Max_Freq.ForeColor = Color.Red;
            }
        }
    }
}
