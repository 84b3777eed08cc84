/*
 * Shows a two-row strip of labels above the noise figure graph: start and stop frequency on top,
 * and bandwidth, cold temperature, noise source and point count below. The values are read from
 * parameters in the measurement's data dictionary. The constructor fetches those parameters, fills
 * every label and lays them out. ConnectEvents then routes each parameter change to a handler that
 * queues the matching label refresh onto the UI thread. Most label setters re-run PositionLabels
 * afterwards because the auto-sized labels change width with their text. The theme parameter picks
 * white-on-black or black-on-white colouring.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Keysight.SA.Data;
using IDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;
using IParameter = Keysight.SA.Data.IParameter;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// A user control to overlay settings above the graph.  CSDM Measurements generally
    /// have only a graph window for its measurement results.  Custom CSDM Measurement UI
    /// layout uses a control that inherits from ResultAndNavigationControl to manage both the result
    /// and the Navigation controls.  This class defines a UI control to overlay user settings
    /// above the graph. (Navigation control stays in its original position below the Result control.)
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DataDisplayControl : Agilent.SA.Application.Controls.ResultControl
    {
        #region Results Control

        #region Controls
        /// <summary>
        /// Every label is AutoSize, so its width follows its text, and PositionLabels reads those
        /// widths.
        /// </summary>
        private Label m_BWLabel;
        private Label m_TColdLabel;
        private Label m_PointsLabel;
        #endregion

        #region Protocol variables

        /// <summary>
        /// Filled by InitializeDataObjects; the label setters read .Value from these without null
        /// checks, so they rely on each lookup having found its parameter.
        /// </summary>
        private IFrequencyParameter m_BW;
        private ITemperatureParameter m_TCold;
        private IEnumParameter m_TColdMode;
        private ITemperatureParameter m_SNSTColdValue;
        private IBooleanParameter m_SNSAttached;
        private IBooleanParameter m_SNSTColdMode;
        private IListParameter m_DisplayFrequencyList;
        private IEnumParameter m_NoiseSourceType;

        private IIntParameter m_Points;
        private Label m_StartFreqLabel;
        private Label m_StopFreqLabel;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Comes from the system data service rather than the data dictionary, and stays null when
        /// that service is absent. Every caller of OnThemeChanged checks it first.
        /// </summary>
        private IEnumParameter m_Themes;
        private IEnumParameter m_FrequencyMode;
        private Label m_NoiseSourceLabel;
        private IListParameter m_UserFrequencyList;
        private IEnumParameter m_NoiseSourceState;
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// The order matters: the labels must exist before the parameters are read, and both must
        /// exist before the setters fill in text and PositionLabels measures it.
        /// </summary>
        public DataDisplayControl(IDataDictionary dd)
            : base(dd)
        {
            InitializeComponent();
            InitializeDataObjects();

            // Applies the current theme right away, before any label text is set.
            var systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
            if ( systemData != null )
            {
                m_Themes = (IEnumParameter)systemData["Themes"];
                this.OnThemeChanged(this, null);
            }

            SetFrequencyRangeLabel();
            SetTColdLabel();
            SetBWLabel();
            SetPointsLabel();
            SetNoiseSourceLabel();

            // Overrides the designer height of 56 with 46 before the first layout pass.
            this.Size = new Size(854, 46);
            this.SizeChanged += ControlSizeChanged;
            // Only these three labels trigger repositioning when they resize. The other labels'
            // setters call PositionLabels directly, except SetBWLabel.
            m_StopFreqLabel.SizeChanged += ControlSizeChanged;
            m_PointsLabel.SizeChanged += ControlSizeChanged;
            m_TColdLabel.SizeChanged += ControlSizeChanged;
            
            PositionLabels();

            // Makes sure the window handle exists, which posting work to the UI thread with
            // BeginInvoke requires.
            if (!IsHandleCreated)
                CreateHandle();
        }

        /// <summary>
        /// Removes the direct theme subscription that Activate adds.
        /// </summary>
        protected override void InActivate()
        {
            if(this.m_Themes != null) m_Themes.AfterValueChanged -= this.OnThemeChanged;
            base.InActivate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
 
            base.Dispose(disposing);
        }

        /// <summary>
        /// Calls each handler with null arguments to refresh every label from the current parameter
        /// values. The handlers ignore sender and args, and they only queue the work, so the text
        /// changes happen later on the UI thread.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            if (m_Themes != null) m_Themes.AfterValueChanged += OnThemeChanged;
            RBWValueChanged(null, null);
            PointsValueChanged(null, null);
            TColdValueChanged(null, null);
            StartStopFrequencyValueChanged(null, null);
            NoiseSourceTypeChanged(null, null);
            if (this.m_Themes != null) this.OnThemeChanged(this, null);
        }

        #region Event connection/disconnection
        /// <summary>
        /// Subscribes this control's handlers before the base class's. UnInitializeEvents undoes
        /// them in the opposite order.
        /// </summary>
        protected override void InitializeEvents()
        {
            ConnectEvents();
            base.InitializeEvents();
        }

        public void ConnectEvents()
        {
            EventConnectionManager.Add(m_BW, RBWValueChanged);
            // SetPointsLabel computes the count from the whole data dictionary instead of reading
            // m_Points. For that reason, frequency mode and user list changes also refresh that
            // label.
            EventConnectionManager.Add(m_FrequencyMode, PointsValueChanged);
            EventConnectionManager.Add(m_UserFrequencyList, PointsValueChanged);
            EventConnectionManager.Add(m_Points, PointsValueChanged);
            // All five cold-temperature inputs share one handler, which redraws both the TCold and
            // noise source labels, because the SNS state feeds both.
            EventConnectionManager.Add(m_TCold, TColdValueChanged);
            EventConnectionManager.Add(m_TColdMode, TColdValueChanged);
            EventConnectionManager.Add(m_SNSTColdValue, TColdValueChanged);
            EventConnectionManager.Add(m_SNSTColdMode, TColdValueChanged);
            EventConnectionManager.Add(m_SNSAttached, TColdValueChanged);
            EventConnectionManager.Add(m_DisplayFrequencyList, StartStopFrequencyValueChanged);
            EventConnectionManager.Add(m_NoiseSourceType, NoiseSourceTypeChanged);
            EventConnectionManager.Add(m_NoiseSourceState, NoiseSourceTypeChanged);

            if (this.m_Themes != null)
            {
                // Monitor theme change
                EventConnectionManager.Add(m_Themes, OnThemeChanged);

                // Call OnThemeChanged so that the overlay labels update
                // with the correct theme after loading a new measurement.
                this.OnThemeChanged(this, null);
            }

        }

        /// <summary>
        /// Removal is keyed by parameter, so this list must stay in step with ConnectEvents. A
        /// parameter added there and left out here keeps its handler attached.
        /// </summary>
        public void DisconnectEvents()
        {
            EventConnectionManager.Remove(m_BW);
            EventConnectionManager.Remove(m_FrequencyMode);
            EventConnectionManager.Remove(m_UserFrequencyList);
            EventConnectionManager.Remove(m_Points);
            EventConnectionManager.Remove(m_TCold);
            EventConnectionManager.Remove(m_TColdMode);
            EventConnectionManager.Remove(m_SNSTColdValue);
            EventConnectionManager.Remove(m_SNSTColdMode);
            EventConnectionManager.Remove(m_SNSAttached);
            EventConnectionManager.Remove(m_DisplayFrequencyList);
            EventConnectionManager.Remove(m_NoiseSourceType);
            EventConnectionManager.Remove(m_NoiseSourceState);

            if (this.m_Themes != null) EventConnectionManager.Remove(this.m_Themes);
        }
        #endregion

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            DisconnectEvents();
        }
        #endregion
    
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BWLabel = new System.Windows.Forms.Label();
            this.m_TColdLabel = new System.Windows.Forms.Label();
            this.m_PointsLabel = new System.Windows.Forms.Label();
            this.m_StartFreqLabel = new System.Windows.Forms.Label();
            this.m_StopFreqLabel = new System.Windows.Forms.Label();
            this.m_NoiseSourceLabel = new System.Windows.Forms.Label();

            this.SuspendLayout();
            // 
            // _border
            // 
            // undock border, not needed in corner layout
            this._border.Dock = DockStyle.None;
            this._border.Size = new System.Drawing.Size(854, 56);
            // 
            // m_BWLabel
            // 
            this.m_BWLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_BWLabel.AutoSize = true;
            this.m_BWLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_BWLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BWLabel.ForeColor = System.Drawing.Color.White;
            this.m_BWLabel.Location = new System.Drawing.Point(0, 26);
            this.m_BWLabel.Name = "m_BWLabel";
            this.m_BWLabel.Size = new System.Drawing.Size(55, 25);
            this.m_BWLabel.TabIndex = 0;
            this.m_BWLabel.Text = "BW ";
            this.m_BWLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_TColdLabel
            // 
            this.m_TColdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_TColdLabel.AutoSize = true;
            this.m_TColdLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_TColdLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TColdLabel.ForeColor = System.Drawing.Color.White;
            this.m_TColdLabel.Location = new System.Drawing.Point(117, 26);
            this.m_TColdLabel.Name = "m_TColdLabel";
            this.m_TColdLabel.Size = new System.Drawing.Size(266, 25);
            this.m_TColdLabel.TabIndex = 1;
            this.m_TColdLabel.Text = "TCold 296.50 K(Default)";
            this.m_TColdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_PointsLabel
            // 
            this.m_PointsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PointsLabel.AutoSize = true;
            this.m_PointsLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_PointsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PointsLabel.ForeColor = System.Drawing.Color.White;
            this.m_PointsLabel.Location = new System.Drawing.Point(769, 26);
            this.m_PointsLabel.Name = "m_PointsLabel";
            this.m_PointsLabel.Size = new System.Drawing.Size(85, 25);
            this.m_PointsLabel.TabIndex = 2;
            this.m_PointsLabel.Text = "Points ";
            this.m_PointsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // m_StartFreqLabel
            // 
            this.m_StartFreqLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.m_StartFreqLabel.AutoSize = true;
            this.m_StartFreqLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_StartFreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StartFreqLabel.ForeColor = System.Drawing.Color.White;
            this.m_StartFreqLabel.Location = new System.Drawing.Point(0, 0);
            this.m_StartFreqLabel.Name = "m_StartFreqLabel";
            this.m_StartFreqLabel.Size = new System.Drawing.Size(69, 25);
            this.m_StartFreqLabel.TabIndex = 3;
            this.m_StartFreqLabel.Text = "Start ";
            this.m_StartFreqLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_StopFreqLabel
            // 
            this.m_StopFreqLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StopFreqLabel.AutoSize = true;
            this.m_StopFreqLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_StopFreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StopFreqLabel.ForeColor = System.Drawing.Color.White;
            this.m_StopFreqLabel.Location = new System.Drawing.Point(787, 0);
            this.m_StopFreqLabel.Name = "m_StopFreqLabel";
            this.m_StopFreqLabel.Size = new System.Drawing.Size(67, 25);
            this.m_StopFreqLabel.TabIndex = 4;
            this.m_StopFreqLabel.Text = "Stop ";
            this.m_StopFreqLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // m_NoiseSourceLabel
            // 
            this.m_NoiseSourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_NoiseSourceLabel.AutoSize = true;
            this.m_NoiseSourceLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_NoiseSourceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_NoiseSourceLabel.ForeColor = System.Drawing.Color.White;
            this.m_NoiseSourceLabel.Location = new System.Drawing.Point(445, 26);
            this.m_NoiseSourceLabel.Name = "m_NoiseSourceLabel";
            this.m_NoiseSourceLabel.Size = new System.Drawing.Size(222, 25);
            this.m_NoiseSourceLabel.TabIndex = 5;
            this.m_NoiseSourceLabel.Text = "Noise Source: Norm";
            this.m_NoiseSourceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            //
            // DataDisplayControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_NoiseSourceLabel);
            this.Controls.Add(this.m_StopFreqLabel);
            this.Controls.Add(this.m_StartFreqLabel);
            this.Controls.Add(this.m_PointsLabel);
            this.Controls.Add(this.m_TColdLabel);
            this.Controls.Add(this.m_BWLabel);
            this.Name = "DataDisplayControl";
            this.Size = new System.Drawing.Size(854, 56);
            // change z order (placement above or below other controls)
            this.Controls.SetChildIndex(this.m_BWLabel, 0);
            this.Controls.SetChildIndex(this.m_TColdLabel, 0);
            this.Controls.SetChildIndex(this.m_PointsLabel, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_StartFreqLabel, 0);
            this.Controls.SetChildIndex(this.m_StopFreqLabel, 0);
            this.Controls.SetChildIndex(this.m_NoiseSourceLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Set all the active/current data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Some keys are literal strings and others come from NameStrings; a key that is
            // changed must match the name the measurement registers.
            m_BW = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_TCold = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.TCold);
            m_TColdMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TColdMode);
            m_SNSTColdValue = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.SNSTColdValue);
            m_SNSTColdMode = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SNSTColdMode);
            m_SNSAttached = DataDictionary.SafeGet<IBooleanParameter>("SNS Attached");

            m_Points = DataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_DisplayFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            m_FrequencyMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_UserFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.UserFrequencyList);

            // this might return null if system data service doesn't exist
            var systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (systemData != null)
            {
                m_Themes = (IEnumParameter)systemData["Themes"];
            }
            
            m_NoiseSourceType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);
            m_NoiseSourceState = DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);
        }

        # region Size changed callbacks

        /// <summary>
        /// Repositioning is queued rather than run inline, so it happens after the size change that
        /// raised the event has finished.
        /// </summary>
        private void ControlSizeChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => PositionLabels());
        }

        /// <summary>
        /// Only X coordinates change; every label keeps its Y, so the two rows stay fixed. The BW
        /// and start labels are never moved and stay at the left edge.
        /// </summary>
        private void PositionLabels()
        {
            // rightpos right-aligns the stop label on the top row, and stoppos right-aligns the
            // points label on the bottom row.
            var ccwidth = this.ClientRectangle.Width;
            var rightpos = ccwidth - this.m_StopFreqLabel.Width;
            var stoppos = ccwidth - this.m_PointsLabel.Width;
            // The space left on the bottom row after the four fixed-order labels is split into
            // thirds. These are integer divisions: at width 854 with BW 55, Points 85, TCold 266
            // and Noise 222, remainlen is 226 and onethirdlen is 75. That gives tcoldpos 55+75=130
            // and noisepos 130+266+75=471. If the labels are wider than the control, the gap is
            // negative and the middle labels move left and can overlap.
            var remainlen = ccwidth - this.m_BWLabel.Size.Width - this.m_PointsLabel.Size.Width
                                    - this.m_TColdLabel.Size.Width - this.m_NoiseSourceLabel.Size.Width;
            var onethirdlen = remainlen / 3;
            var tcoldpos = this.m_BWLabel.Width + onethirdlen;
            var noisepos = tcoldpos + this.m_TColdLabel.Size.Width + onethirdlen;
            this.m_StopFreqLabel.Location = new Point(rightpos, this.m_StopFreqLabel.Location.Y);
            this.m_PointsLabel.Location = new Point(stoppos, this.m_PointsLabel.Location.Y);
            this.m_TColdLabel.Location = new Point(tcoldpos, this.m_TColdLabel.Location.Y);
            this.m_NoiseSourceLabel.Location = new Point(noisepos, this.m_NoiseSourceLabel.Location.Y);
        }

        #endregion

        #region Utility functions

        private void SetPointsLabel()
        {
            // The label shows the count from GetNumberSweepPoints on the data dictionary, not
            // m_Points.Value.
            m_PointsLabel.Text = NoiseFigureResources.Points + " " + NoiseFigureFunctions.GetNumberSweepPoints(DataDictionary);
            PositionLabels();
        }

        private void SetBWLabel()
        {
            // Formats the bandwidth with one digit of resolution. No PositionLabels call follows,
            // so a change in this label's width only takes effect at the next layout pass started
            // elsewhere.
            m_BWLabel.Text = NoiseFigureResources.BW + " "
                                                     +
                                                     NumericStringFormatter.DoubleToFrequencyString(m_BW.Value, 1, false) +
                                                     " " + NumericStringFormatter.FreqUnitString(m_BW.Value);
        }

        private void SetTColdLabel()
        {
            string strValue;
            string strType;

            // The SNS-reported temperature is used only when all four conditions hold: SNS
            // attached, SNS TCold mode on, that mode enabled, and noise source preference set to
            // SNS. Otherwise the TCold mode decides.
            if (m_SNSAttached.Value == true && m_SNSTColdMode.Value == true && m_SNSTColdMode.Enabled &&
                (NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourceType.Value == NoiseFigureEnums.NFNoiseSourceType.SNS)
            {
                strValue = m_SNSTColdValue.FormattedValue;
                strType = "(" + NoiseFigureResources.SNS + ")";
            }
            else
            {
                NoiseFigureEnums.TColdMode mode = (NoiseFigureEnums.TColdMode)m_TColdMode.Value;

                // Any mode other than User shows the fixed text 296.50 K rather than the value of
                // m_TCold.
                if (mode != NoiseFigureEnums.TColdMode.User)
                {
                    // default mode
                    strValue = "296.50 K";
                    strType = "(" + NoiseFigureResources.Default + ")";
                }
                else
                {
                    // USER mode
                    strValue = m_TCold.FormattedValue;
                    strType = "(" + NoiseFigureResources.User + ")";
                }

            }

            // The result has the form "<Tcold> <value> (<source>)", for example Tcold resource + "
            // 296.50 K (Default)".
            m_TColdLabel.Text = NoiseFigureResources.Tcold + " " + strValue + " " + strType;
            PositionLabels();

        }

        private void SetNoiseSourceLabel()
        {
            // Shows SNS only when the preference is SNS and a smart noise source is attached; a
            // preference of SNS with nothing attached still shows Norm.
            if ((NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourceType.Value == NoiseFigureEnums.NFNoiseSourceType.SNS && m_SNSAttached.Value == true)
            {
                m_NoiseSourceLabel.Text = NoiseFigureResources.NoiseSourceLabel + NoiseFigureResources.NoiseSourceSNS;
            }
            else
            {
                m_NoiseSourceLabel.Text = NoiseFigureResources.NoiseSourceLabel + NoiseFigureResources.NoiseSourceNorm;
            }

            // Appends the state parameter's value in its string form, in parentheses, unless the
            // state is Unknown.
            if ((NoiseFigureEnums.NoiseSourceState)m_NoiseSourceState.Value != NoiseFigureEnums.NoiseSourceState.Unknown)
            {
                m_NoiseSourceLabel.Text += " (" + m_NoiseSourceState.Value + ")";
            }

            PositionLabels();
        }

        private void SetFrequencyRangeLabel()
        {
            // The lock makes the length read and the two element reads see the same list, provided
            // writers take the same lock.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                int StopFreqPoint = m_DisplayFrequencyList.Value.Length;
                // An empty list shows only the Start and Stop captions; ?? turns a null resource
                // into an empty string.
                if (StopFreqPoint == 0)
                {
                    m_StartFreqLabel.Text = NoiseFigureResources.StartFrequency ?? "";
                    m_StopFreqLabel.Text = NoiseFigureResources.StopFrequency ?? "";
                }
                else
                {
                    // The first and last entries are taken as start and stop, so a list with one
                    // entry shows the same frequency on both labels.
                    var startFreq = (double)m_DisplayFrequencyList.Value[0];
                    var stopFreq = (double)m_DisplayFrequencyList.Value[StopFreqPoint - 1];

                    // Uses five digits of resolution here, compared with one for the bandwidth
                    // label.
                    string strStartFreq = NumericStringFormatter.DoubleToFrequencyString(startFreq, 5, false) + " " +
                             NumericStringFormatter.FreqUnitString(startFreq, true);
                    string strStopFreq = NumericStringFormatter.DoubleToFrequencyString(stopFreq, 5, false) + " " +
                             NumericStringFormatter.FreqUnitString(stopFreq, true);

                    m_StartFreqLabel.Text = NoiseFigureResources.StartFrequency + " " + strStartFreq;
                    m_StopFreqLabel.Text = NoiseFigureResources.StopFrequency + " " + strStopFreq;
                }
            }
            // Repositions outside the lock, because it only reads label sizes.
            PositionLabels();
        }

        #endregion

        #region Callbacks
        /// <summary>
        /// Shows or hides all six overlay labels together with the base annotation.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;
                m_BWLabel.Visible = value;
                m_TColdLabel.Visible = value;
                m_PointsLabel.Visible = value;
                m_StartFreqLabel.Visible = value;
                m_StopFreqLabel.Visible = value;
                m_NoiseSourceLabel.Visible = value;
            }
        }
        // Detect changes which adjust frequency range
        private void StartStopFrequencyValueChanged(Object sender, EventArgs e)
        {
            // Each change handler marshals its label update onto the UI thread, because parameter
            // events may be raised on other threads.
            ControlsHelper.SafeBeginInvoke(this, () => SetFrequencyRangeLabel());
        }

        private void PointsValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => SetPointsLabel());
        }

        private void RBWValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => SetBWLabel());
        }

        /// <summary>
        /// Has the same body as NoiseSourceTypeChanged, because both labels depend on SNS
        /// attachment and the noise source type.
        /// </summary>
        private void TColdValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                SetTColdLabel();
                SetNoiseSourceLabel();
            });
        }
        private void NoiseSourceTypeChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                SetTColdLabel();
                SetNoiseSourceLabel();
            });
        }

        #endregion

        /// <summary>
        /// Sets fixed coordinates for the overlaid graph layout. Any later PositionLabels call
        /// keeps Y=1 but moves the stop label back to the right edge.
        /// </summary>
        public void SetLocationForOverlaidGraph()
        {
            // Need to set location for start and stop frequencies because new graph start and stop x point labels
            // were placed and this is a partial solution for the overlaid graph, which the intent is to make NFIG 
            // like other measurement.
            m_StartFreqLabel.Location = new Point(0, 1);
            m_StopFreqLabel.Location = new Point(687, 1);
        }

        /// <summary>
        /// Dark and GoldenDark give white text on black, and White and GoldenLight give black text
        /// on white. Any other theme value leaves the current colours unchanged.
        /// </summary>
        private void OnThemeChanged(Object sender, EventArgs e)
        {
            switch ((ColorThemes.Type)(int)m_Themes.Value)
            {
                case ColorThemes.Type.Dark:
                    this.m_BWLabel.ForeColor = System.Drawing.Color.White;
                    this.m_TColdLabel.ForeColor = System.Drawing.Color.White;
                    this.m_PointsLabel.ForeColor = System.Drawing.Color.White;
                    this.m_StartFreqLabel.ForeColor = System.Drawing.Color.White;
                    this.m_StopFreqLabel.ForeColor = System.Drawing.Color.White;
                    this.m_NoiseSourceLabel.ForeColor = System.Drawing.Color.White;
                    this.BackColor = System.Drawing.Color.Black;
                    break;
                
                case ColorThemes.Type.White:
                    this.m_BWLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_TColdLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_PointsLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_StartFreqLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_StopFreqLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_NoiseSourceLabel.ForeColor = System.Drawing.Color.Black;
                    this.BackColor = System.Drawing.Color.White;
                    break;

                case ColorThemes.Type.GoldenDark:
                    this.m_BWLabel.ForeColor = System.Drawing.Color.White;
                    this.m_TColdLabel.ForeColor = System.Drawing.Color.White;
                    this.m_PointsLabel.ForeColor = System.Drawing.Color.White;
                    this.m_StartFreqLabel.ForeColor = System.Drawing.Color.White;
                    this.m_StopFreqLabel.ForeColor = System.Drawing.Color.White;
                    this.m_NoiseSourceLabel.ForeColor = System.Drawing.Color.White;
                    this.BackColor = System.Drawing.Color.Black;
                    break;

                case ColorThemes.Type.GoldenLight:
                    this.m_BWLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_TColdLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_PointsLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_StartFreqLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_StopFreqLabel.ForeColor = System.Drawing.Color.Black;
                    this.m_NoiseSourceLabel.ForeColor = System.Drawing.Color.Black;
                    this.BackColor = System.Drawing.Color.White;
                    break;
            }
        }
    }
}
