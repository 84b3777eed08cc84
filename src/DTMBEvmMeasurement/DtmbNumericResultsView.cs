/*
 * Shows a results tab of DTMB EVM summary numbers as text. DTMBNumericResultView hosts a single
 * DTMBSummaryResultMetrics control in its docking manager and forwards activation, deactivation
 * and redraw requests to it. DTMBSummaryResultMetrics reads each value by string key from the
 * parent measurement's data dictionary and writes it into the labels of a DTMBResultMetricsSummary
 * display. It also sets pass/fail indicators and chooses wording and visibility from mode and
 * annotation parameters. It subscribes to the "DirtyMarker" parameter while active and
 * unsubscribes when inactive.
 */
namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	using System;
	using System.Resources;
	using System.Reflection;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
    using Agilent.SA.Graph;

    using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Services;
	using Agilent.SA.Utils;
	using Agilent.SA.InstInterfaces;
	using Agilent.SA.InstConfInterfaces;
	using Agilent.SA.GpsaTypes;
	using Agilent.SA.GpsaEngine;
	using Agilent.SA.Types;

	using InstTypes = Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.AIL.Utility;
	using Agilent.SA.Resources;

	/// <summary>
	/// Tab: Results View
	/// </summary>
	[DesignerCategory("")]
    public class DTMBNumericResultView : ResultsView
    {
        #region Private Member Fields
        private IContainer components;
        /// <summary>
        /// The summary control is created in InitializeComponent and is the only window this view
        /// adds to its docking manager.
        /// </summary>
        DTMBSummaryResultMetrics m_ResultMetricsSummary;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        #endregion

        #region Construction, Initialization, and Cleanup

        /// <summary/>
        public DTMBNumericResultView(IMeasurement parent, DTMBEvmViewContainer display)
        {
            // Both fields must be set before InitializeComponent runs, because it passes them to
            // the DTMBSummaryResultMetrics constructor. That constructor reads
            // parent.DataDictionary, so a null parent fails there.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            InitializeComponent();
            // This has to follow InitializeComponent, which creates the control. It then becomes
            // the current window because it is the only one added.
            AddWindow(m_ResultMetricsSummary);
            CurrentWindow = m_ResultMetricsSummary;
        }

        /// <summary/>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DTMBNumericResultView));
            this.m_ResultMetricsSummary = new DTMBSummaryResultMetrics(m_ParentMeas, m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary, "EVMResultMetricsSummary");
            // 
            // m_ResultMetricsSummary
            // 
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Dock = DockStyle.Fill;
            // 
            // EVMResultMetricsSummaryView
            //
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Releases resources used by this control
        /// </summary>
        protected override void
            Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Message Handling
        /// <summary/>
        protected override void Activate()
        {
            base.Activate();
            // Forwarding activation makes the child subscribe to the dirty-marker parameter and
            // refresh the marker at once, so every activation must be matched by InActivate.
            m_ResultMetricsSummary.ControlActivate();
        }

        /// <summary/>
        protected override void InActivate()
        {
            base.InActivate();
            // Removes the subscription added on Activate, so a view that is no longer shown stops
            // reacting to dirty-marker changes.
            m_ResultMetricsSummary.ControlInactivate();
        }
        #endregion

        #region Helper Functions
        /// <summary/>
        public void DrawResults()
        {
            // All drawing work happens in the child control; this view only relays the call.
            m_ResultMetricsSummary.DrawResults();
        }
        #endregion
    }

    /// <summary>
    /// Fills the summary display from the measurement's data dictionary. ControlActivate and
    /// ControlInactivate manage the dirty-marker subscription, and DrawResults rewrites every value
    /// from the current data.
    /// </summary>
    [DesignerCategory("")]
    public class DTMBSummaryResultMetrics : ResultControl
    {
        #region Private Member Fields

        private IContainer components;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;
        private Agilent.SA.Graph.DTMBResultMetricsSummary m_ResultMetricsSummary;
        /// <summary>
        /// Cached from the parent measurement at construction; every value shown is looked up here
        /// by a string key.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        Themes m_DisplayTheme;
        #endregion

        #region Construction, Initialization, and Cleanup
        public DTMBSummaryResultMetrics(IMeasurement parent,
                                            DTMBEvmViewContainer display)
        {           
            // This call is required by the Windows.Forms Designer
            InitializeComponent();
            // InitializeComponent only builds child controls and does not use these fields, so it
            // can run before they are assigned.
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            // Must come after InitializeComponent, which is where the summary display is created.
            DefaultMetrics = (MetricsDisplayBase)m_ResultMetricsSummary;

        }
        /// <summary>
        /// Releases resources used by this control
        /// </summary>
        protected override void
            Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary/>
        private void InitializeComponent()
        {
            this.m_ResultMetricsSummary = new Agilent.SA.Graph.DTMBResultMetricsSummary();
            this.SuspendLayout();
            //
            //_border
            //
            this._border.Size = new System.Drawing.Size(840, 616);
            //
            // m_ResultMetricsSummary
            // 
            this.m_ResultMetricsSummary.AnnotationOn = true;
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(0, 0);
            this.m_ResultMetricsSummary.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ResultMetricsSummary.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ResultMetricsSummary.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ResultMetricsSummary.MetricsTextColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ResultMetricsSummary.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.Size = new System.Drawing.Size(840, 616);
            this.m_ResultMetricsSummary.TabIndex = 1;
            this.m_ResultMetricsSummary.Theme = default(Agilent.SA.Types.Themes);
            // 
            // DTMBSummaryResultMetrics
            // 
            this.Controls.Add(this.m_ResultMetricsSummary);
            this.Name = "DTMBSummaryResultMetrics";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_ResultMetricsSummary, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);           
        }
        #endregion
        #region Message Handling
        public void ControlActivate()
        {
            // Subscribes, then calls the handler directly so the marker matches the current value
            // right away instead of waiting for the next change.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged +=
                new EventHandler(dirtyMarker_ValueChanged);

            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // A new delegate for the same method and target compares equal to the one added in
            // ControlActivate, so this removes that handler.
            dirtyMarker.AfterValueChanged -=
                new EventHandler(dirtyMarker_ValueChanged);

        }
        #endregion
        #region Helper Functions
        /// <summary>
        /// Sets every listed metric label to MetricsTextColor and the control background to
        /// MetricsBackColor. DrawResults calls this first so colors follow the current display
        /// settings.
        /// </summary>
        void UpdateColors()
        {
            m_ResultMetricsSummary.EVMrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.EVMpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.EVMpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.MERrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MERpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MERpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.MErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MEpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.MEpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.PErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.PEpk.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.PEpk_Position.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.FErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.clkErr.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.AIrms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.QErms.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.UIEVM.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.UIME.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.UIPE.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.SIEVM.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.SIME.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.SIPE.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            m_ResultMetricsSummary.HeaderEVM.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.HeaderMe.ForeColor = m_ResultMetricsSummary.MetricsTextColor;
            m_ResultMetricsSummary.HeaderPE.ForeColor = m_ResultMetricsSummary.MetricsTextColor;

            this.BackColor = m_ResultMetricsSummary.MetricsBackColor;
        }
        #endregion
        #region Event Handling
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is posted through ControlsHelper.SafeBeginInvoke with this control rather
            // than run inside the event callback. The parameter is read again inside the delegate,
            // so the value current when it runs is used, not the one at the time of the event.
            ControlsHelper.SafeBeginInvoke(this,
                                            new MethodInvoker(
                                                delegate()
                                                {
                                                    IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                                                    m_ResultMetricsSummary.DirtyMarker.Visible = dirtyMarker.Value;
                                                    // Passing false repaints the summary display without
                                                    // forcing its child controls to repaint.
                                                    m_ResultMetricsSummary.Invalidate(false);
                                                }
                                        ));

        }
        #endregion

        #region Public Methods

        public void DrawResults()
        {
            // Colors are applied before any text, so labels rewritten below already carry the
            // current text color.
            UpdateColors();

            // GetFormattedValue returns a string, as the direct assignments below show. Because
            // string does not implement IFormattable, the S specifier has no effect and the text
            // is the formatted value unchanged.
            m_ResultMetricsSummary.EVMrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbEVM"));
            m_ResultMetricsSummary.EVMpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbEVMpk"));

            m_ResultMetricsSummary.MERrms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbMER"));
            m_ResultMetricsSummary.MERpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbMERpk"));

            m_ResultMetricsSummary.MErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbMagErms"));
            m_ResultMetricsSummary.MEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbMagEpk"));

            m_ResultMetricsSummary.PErms.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbPErms"));
            m_ResultMetricsSummary.PEpk.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "dtmbPEpk"));

            // Mode is cast to int and compared against 3780 to choose how peak positions are
            // worded and whether flatness results apply. For example, a formatted position of "12"
            // becomes "at carrier 12" in that mode and "at position(12)" otherwise.
            var DtmbSingleCarrierMode = m_data.SafeGet<IEnumParameter>("Mode").Value;
            if ((int)DtmbSingleCarrierMode == 3780)
            {
                m_ResultMetricsSummary.EVMpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dtmbEVMpkPos"));
                m_ResultMetricsSummary.MERpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dtmbMERpkPos"));
                m_ResultMetricsSummary.MEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dtmbMagEpkPos"));
                m_ResultMetricsSummary.PEpk_Position.Text = string.Format("at carrier {0:S}", Utilities.GetFormattedValue(m_data, "dtmbPEpkPos"));
                m_ResultMetricsSummary.MaxVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMaxSubCF");
                m_ResultMetricsSummary.MinVal.Text = Utilities.GetFormattedValue(m_data, "ResAmpvsFreqMinSubCF");
                // In this mode the flatness indicators are enabled and set from the
                // MaxFlatnessTest and MinFlatnessTest enum values, each cast to LimitTestResult.
                m_ResultMetricsSummary.MaxFlatnessTest.Enabled = true;
                m_ResultMetricsSummary.MinFlatnessTest.Enabled = true;
                IEnumParameter maxstatus = m_data.SafeGet<IEnumParameter>("MaxFlatnessTest");
                IEnumParameter minstatus = m_data.SafeGet<IEnumParameter>("MinFlatnessTest");
                PassFailIndicator.Update(m_ResultMetricsSummary.MaxFlatnessTest, (LimitTestResult)maxstatus.Value, m_DisplayTheme);
                PassFailIndicator.Update(m_ResultMetricsSummary.MinFlatnessTest, (LimitTestResult)minstatus.Value, m_DisplayTheme);
            }
            else
            {
                m_ResultMetricsSummary.EVMpk_Position.Text = string.Format("at position({0:S})", Utilities.GetFormattedValue(m_data, "dtmbEVMpkPos"));
                m_ResultMetricsSummary.MERpk_Position.Text = string.Format("at position({0:S})", Utilities.GetFormattedValue(m_data, "dtmbMERpkPos"));
                m_ResultMetricsSummary.MEpk_Position.Text = string.Format("at position({0:S})", Utilities.GetFormattedValue(m_data, "dtmbMagEpkPos"));
                m_ResultMetricsSummary.PEpk_Position.Text = string.Format("at position({0:S})", Utilities.GetFormattedValue(m_data, "dtmbPEpkPos"));
                // Other modes show placeholder text and disable both flatness indicators; their
                // pass/fail state is not updated on this path.
                m_ResultMetricsSummary.MaxVal.Text = "---";
                m_ResultMetricsSummary.MinVal.Text = "---";
                m_ResultMetricsSummary.MaxFlatnessTest.Enabled = false;
                m_ResultMetricsSummary.MinFlatnessTest.Enabled = false;
            }

            m_ResultMetricsSummary.FErms.Text = Utilities.GetFormattedValue(m_data, "RmsFreqErr");
            m_ResultMetricsSummary.clkErr.Text = Utilities.GetFormattedValue(m_data, "clkError");
            m_ResultMetricsSummary.AIrms.Text = Utilities.GetFormattedValue(m_data, "AI");
            m_ResultMetricsSummary.QErms.Text = Utilities.GetFormattedValue(m_data, "QE");

            m_ResultMetricsSummary.UIEVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "UIRmsEvm"));
            m_ResultMetricsSummary.UIME.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "UIMagErr"));
            m_ResultMetricsSummary.UIPE.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "UIPhaseErr"));

            m_ResultMetricsSummary.SIEVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "SIRmsEvm"));
            m_ResultMetricsSummary.SIME.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "SIMagErr"));
            m_ResultMetricsSummary.SIPE.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "SIPhaseErr"));

            m_ResultMetricsSummary.HeaderEVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "HeaderRmsEvm"));
            m_ResultMetricsSummary.HeaderMe.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "HeaderMagErr"));
            m_ResultMetricsSummary.HeaderPE.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "HeaderPhaseErr"));

            m_ResultMetricsSummary.UIMER.Text = Utilities.GetFormattedValue(m_data, "UIMER");
            m_ResultMetricsSummary.SIMER.Text = Utilities.GetFormattedValue(m_data, "SIMER");
            m_ResultMetricsSummary.HeaderMER.Text = Utilities.GetFormattedValue(m_data, "HeaderMER");

            m_ResultMetricsSummary.channelPower.Text = Utilities.GetFormattedValue(m_data, "ChannelPower");

            // The MER test indicator is enabled and updated in every mode; the braces only limit
            // the scope of status.
            m_ResultMetricsSummary.MERTest.Enabled = true;
            {
                IEnumParameter status = m_data.SafeGet<IEnumParameter>("MERTest");
                PassFailIndicator.Update(m_ResultMetricsSummary.MERTest, (LimitTestResult)status.Value, m_DisplayTheme);
            }

            // Queues a repaint of this control after all texts and indicators have been set.
            Invalidate();

            IBooleanParameter UiScreenStatusBar = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState");
            IBooleanParameter UiAnnotationSystem = m_data.SafeGet<IBooleanParameter>("SystemAnnotations");
            // Borders and indicators are shown only when both the screen status bar and system
            // annotation flags are true. This runs after the mode branch, so it decides visibility
            // even for flatness indicators that were disabled above.
            if ((!UiScreenStatusBar.Value) || (!UiAnnotationSystem.Value))
            {
                m_ResultMetricsSummary.m_Border.Visible = false;
                m_ResultMetricsSummary.m_Border1.Visible = false;
                m_ResultMetricsSummary.MERTest.Visible = false;
                m_ResultMetricsSummary.MaxFlatnessTest.Visible = false;
                m_ResultMetricsSummary.MinFlatnessTest.Visible = false;
            }
            else
            {
                m_ResultMetricsSummary.m_Border.Visible = true;
                m_ResultMetricsSummary.m_Border1.Visible = true;
                m_ResultMetricsSummary.MERTest.Visible = true;
                m_ResultMetricsSummary.MaxFlatnessTest.Visible = true;
                m_ResultMetricsSummary.MinFlatnessTest.Visible = true;
            }
        }
        #endregion

    }
}
