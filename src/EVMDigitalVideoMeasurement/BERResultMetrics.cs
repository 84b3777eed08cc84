/*
 * Shows bit-error and packet-error counts, totals and rates for the HP and LP streams in a docked
 * result window, reading each value as a formatted string from the parent measurement's data
 * dictionary. The constructor builds the child summary control in InitializeComponent and caches
 * the dictionary from the parent measurement. ControlActivate subscribes to the DirtyMarker
 * parameter and ControlInactivate removes that subscription, so the two are meant to be called in
 * pairs. DrawResults resets colours, decides which LP rows are shown from the annotation and
 * Transmission flags, then writes every HP and LP value label and requests a repaint. The
 * dirty-marker handler runs separately whenever the DirtyMarker parameter changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.Measurements.EVMDigitalVideoMeasurement;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class BERResultMetrics : ResultControl
    {
        #region Private Members
        private IContainer components;
        /// <summary>
        /// Measurement that owns this window; its data dictionary supplies every flag and value
        /// shown here.
        /// </summary>
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// Cached once in the constructor so ControlActivate, ControlInactivate, DrawResults and
        /// the dirty-marker handler all read the same dictionary.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Child summary control that owns the labels, borders and the dirty marker; created in
        /// InitializeComponent and docked to fill this window.
        /// </summary>
        private DVBBERResultMetricsSummary m_BERResultMetrics;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for a simple windowed EVM metrics summary view.
        /// </summary>
        /// 
        public BERResultMetrics(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            // InitializeComponent must run before the DefaultMetrics assignment below, because it
            // is what creates m_BERResultMetrics; reversing the order would register null as the
            // default metrics control.
            InitializeComponent();
            m_ParentMeas = parent;
            // The cast throws InvalidCastException if the parent measurement does not implement
            // IDataContainer, so only data-container measurements can host this window.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            this.DefaultMetrics = m_BERResultMetrics;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the layout in designer style. The border and child are both sized to 848 by 616,
        /// and the child gets a dark theme with a black background, white text and a 30-point Arial
        /// dirty-marker font. The child is docked to fill and added to Controls. Setting the child
        /// to index 0 and then the border to index 0 leaves the border at the front of the z-order,
        /// with the metrics control directly behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_BERResultMetrics = new DVBBERResultMetricsSummary();
            this.SuspendLayout();
            // 
            // _border
            // 
            ((Control)this._border).Size = new System.Drawing.Size(848, 616);
            // 
            // m_BERResultMetrics
            // 
            this.m_BERResultMetrics.AnnotationOn = true;
            this.m_BERResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_BERResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            ((Control)this.m_BERResultMetrics).Dock = System.Windows.Forms.DockStyle.Fill;
            ((Control)this.m_BERResultMetrics).Location = new System.Drawing.Point(0, 0);
            this.m_BERResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_BERResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_BERResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_BERResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            ((Control)this.m_BERResultMetrics).Name = "m_BERResultMetrics";
            ((Control)this.m_BERResultMetrics).Size = new System.Drawing.Size(848, 616);
            ((Control)this.m_BERResultMetrics).TabIndex = 1;
            this.m_BERResultMetrics.Theme = Themes.Dark;
            // 
            // BERResultMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_BERResultMetrics);
            this.Name = "BERResultMetrics";
            this.Size = new System.Drawing.Size(848, 616);
            base.Controls.SetChildIndex(this.m_BERResultMetrics, 0);
            base.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The component container is released only on explicit disposal, when disposing is true;
        /// the base class then releases the control's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Hooks the DirtyMarker change event, then calls the handler once straight away so the
        /// marker's visibility matches the current value without waiting for a change. Calling this
        /// twice without ControlInactivate in between adds a second subscription, and the handler
        /// then runs twice per change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyParam;
            dirtyParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyParam.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches the same handler that ControlActivate attached, so a deactivated window no
        /// longer queues marker updates.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyParam;

            dirtyParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyParam.AfterValueChanged -= dirtyMarker_ValueChanged;
        }

        /// <summary>
        /// Refreshes the whole summary from the data dictionary in a fixed order: colours, then LP
        /// row visibility, then the text of each HP and LP field, then a repaint request. The
        /// real-time receiver status is cleared on every draw.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();
            m_BERResultMetrics.RealTimeReceiverStatus = false;
            
            // Turning off either screen annotation or system annotations hides the outer border
            // and the entire LP section, including its separator labels. HP fields are not toggled
            // anywhere in this method.
            if (m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value == false ||
                m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value == false)
            {
                m_BERResultMetrics.m_Border.Visible = false;

                m_BERResultMetrics.LP_label.Visible = false;
                m_BERResultMetrics.LP_Border.Visible = false;

                m_BERResultMetrics.LPBERbeforeV_label.Visible = false;
                m_BERResultMetrics.LPBERbeforeV.Visible = false;
                m_BERResultMetrics.label1.Visible = false;
                m_BERResultMetrics.LPErrNumBV.Visible = false;
                m_BERResultMetrics.label3.Visible = false;
                m_BERResultMetrics.LPTotalNumBV.Visible = false;

                m_BERResultMetrics.label2.Visible = false;

                m_BERResultMetrics.LPBERbeforeRS_label.Visible = false;
                m_BERResultMetrics.LPBERbeforeRS.Visible = false;
                m_BERResultMetrics.label8.Visible = false;
                m_BERResultMetrics.LPErrNumBRS.Visible = false;
                m_BERResultMetrics.label9.Visible = false;
                m_BERResultMetrics.LPTotalNumBRS.Visible = false;

                m_BERResultMetrics.label11.Visible = false;

                m_BERResultMetrics.LPBERafterRS_label.Visible = false;
                m_BERResultMetrics.LPBERafterRS.Visible = false;
                m_BERResultMetrics.label22.Visible = false;
                m_BERResultMetrics.LPErrNumARS.Visible = false;
                m_BERResultMetrics.label23.Visible = false;
                m_BERResultMetrics.LPTotalNumARS.Visible = false;

                m_BERResultMetrics.label24.Visible = false;

                m_BERResultMetrics.LPPacketErrRate_Label.Visible = false;
                m_BERResultMetrics.LPPacketErrRate.Visible = false;
                m_BERResultMetrics.label19.Visible = false;
                m_BERResultMetrics.LPPacketErrNum.Visible = false;
                m_BERResultMetrics.label18.Visible = false;
                m_BERResultMetrics.LPPacketTotalNum.Visible = false;

                m_BERResultMetrics.label17.Visible = false;
                m_BERResultMetrics.label29.Visible = false;
                m_BERResultMetrics.label30.Visible = false;
                m_BERResultMetrics.label31.Visible = false;
                m_BERResultMetrics.label34.Visible = false;
                m_BERResultMetrics.label35.Visible = false;
                m_BERResultMetrics.label36.Visible = false;
            }
            else
            {
                // With both annotation flags on, the border is shown and the LP section depends
                // only on the Transmission flag.
                m_BERResultMetrics.m_Border.Visible = true;

                // When Transmission is false, the LP heading, the LP border, and the
                // before-Viterbi, before-RS, after-RS and packet-error rows are hidden together
                // with their separator labels. When it is true, exactly the same set is shown.
                if (m_data.SafeGet<IBooleanParameter>("Transmission").Value == false)
                {
                    m_BERResultMetrics.LP_label.Visible = false;
                    m_BERResultMetrics.LP_Border.Visible = false;

                    m_BERResultMetrics.LPBERbeforeV_label.Visible = false;
                    m_BERResultMetrics.LPBERbeforeV.Visible = false;
                    m_BERResultMetrics.label1.Visible = false;
                    m_BERResultMetrics.LPErrNumBV.Visible = false;
                    m_BERResultMetrics.label3.Visible = false;
                    m_BERResultMetrics.LPTotalNumBV.Visible = false;

                    m_BERResultMetrics.label2.Visible = false;

                    m_BERResultMetrics.LPBERbeforeRS_label.Visible = false;
                    m_BERResultMetrics.LPBERbeforeRS.Visible = false;
                    m_BERResultMetrics.label8.Visible = false;
                    m_BERResultMetrics.LPErrNumBRS.Visible = false;
                    m_BERResultMetrics.label9.Visible = false;
                    m_BERResultMetrics.LPTotalNumBRS.Visible = false;

                    m_BERResultMetrics.label11.Visible = false;

                    m_BERResultMetrics.LPBERafterRS_label.Visible = false;
                    m_BERResultMetrics.LPBERafterRS.Visible = false;
                    m_BERResultMetrics.label22.Visible = false;
                    m_BERResultMetrics.LPErrNumARS.Visible = false;
                    m_BERResultMetrics.label23.Visible = false;
                    m_BERResultMetrics.LPTotalNumARS.Visible = false;

                    m_BERResultMetrics.label24.Visible = false;

                    m_BERResultMetrics.LPPacketErrRate_Label.Visible = false;
                    m_BERResultMetrics.LPPacketErrRate.Visible = false;
                    m_BERResultMetrics.label19.Visible = false;
                    m_BERResultMetrics.LPPacketErrNum.Visible = false;
                    m_BERResultMetrics.label18.Visible = false;
                    m_BERResultMetrics.LPPacketTotalNum.Visible = false;

                    m_BERResultMetrics.label17.Visible = false;
                    m_BERResultMetrics.label29.Visible = false;
                    m_BERResultMetrics.label30.Visible = false;
                    m_BERResultMetrics.label31.Visible = false;
                    m_BERResultMetrics.label34.Visible = false;
                    m_BERResultMetrics.label35.Visible = false;
                    m_BERResultMetrics.label36.Visible = false;
                }
                else
                {
                    m_BERResultMetrics.LP_label.Visible = true;
                    m_BERResultMetrics.LP_Border.Visible = true;

                    m_BERResultMetrics.LPBERbeforeV_label.Visible = true;
                    m_BERResultMetrics.LPBERbeforeV.Visible = true;
                    m_BERResultMetrics.label1.Visible = true;
                    m_BERResultMetrics.LPErrNumBV.Visible = true;
                    m_BERResultMetrics.label3.Visible = true;
                    m_BERResultMetrics.LPTotalNumBV.Visible = true;

                    m_BERResultMetrics.label2.Visible = true;

                    m_BERResultMetrics.LPBERbeforeRS_label.Visible = true;
                    m_BERResultMetrics.LPBERbeforeRS.Visible = true;
                    m_BERResultMetrics.label8.Visible = true;
                    m_BERResultMetrics.LPErrNumBRS.Visible = true;
                    m_BERResultMetrics.label9.Visible = true;
                    m_BERResultMetrics.LPTotalNumBRS.Visible = true;

                    m_BERResultMetrics.label11.Visible = true;

                    m_BERResultMetrics.LPBERafterRS_label.Visible = true;
                    m_BERResultMetrics.LPBERafterRS.Visible = true;
                    m_BERResultMetrics.label22.Visible = true;
                    m_BERResultMetrics.LPErrNumARS.Visible = true;
                    m_BERResultMetrics.label23.Visible = true;
                    m_BERResultMetrics.LPTotalNumARS.Visible = true;

                    m_BERResultMetrics.label24.Visible = true;

                    m_BERResultMetrics.LPPacketErrRate_Label.Visible = true;
                    m_BERResultMetrics.LPPacketErrRate.Visible = true;
                    m_BERResultMetrics.label19.Visible = true;
                    m_BERResultMetrics.LPPacketErrNum.Visible = true;
                    m_BERResultMetrics.label18.Visible = true;
                    m_BERResultMetrics.LPPacketTotalNum.Visible = true;

                    m_BERResultMetrics.label17.Visible = true;
                    m_BERResultMetrics.label29.Visible = true;
                    m_BERResultMetrics.label30.Visible = true;
                    m_BERResultMetrics.label31.Visible = true;
                    m_BERResultMetrics.label34.Visible = true;
                    m_BERResultMetrics.label35.Visible = true;
                    m_BERResultMetrics.label36.Visible = true;
                }
            }
            // Text is written to the HP and LP fields whether or not they are visible, so hidden
            // LP labels already hold current values if Transmission later turns on. Each field is
            // keyed by dictionary parameter name, grouped as error count, total count and rate for
            // before Viterbi, before RS, after RS and packets.
            m_BERResultMetrics.HPErrNumBV.Text = Utilities.GetFormattedValue(m_data, "dvbHPErrNumbeforeViterbi");
            m_BERResultMetrics.HPTotalNumBV.Text = Utilities.GetFormattedValue(m_data, "dvbHPTotalNumbeforeViterbi");
            m_BERResultMetrics.HPBERbeforeV.Text = Utilities.GetFormattedValue(m_data, "dvbHPBERbeforeViterbi");

            m_BERResultMetrics.LPErrNumBV.Text = Utilities.GetFormattedValue(m_data, "dvbLPErrNumbeforeViterbi");
            m_BERResultMetrics.LPTotalNumBV.Text = Utilities.GetFormattedValue(m_data, "dvbLPTotalNumbeforeViterbi");
            m_BERResultMetrics.LPBERbeforeV.Text = Utilities.GetFormattedValue(m_data, "dvbLPBERbeforeViterbi");

            m_BERResultMetrics.HPErrNumBRS.Text = Utilities.GetFormattedValue(m_data, "dvbHPErrNumbeforeRS");
            m_BERResultMetrics.HPTotalNumBRS.Text = Utilities.GetFormattedValue(m_data, "dvbHPTotalNumbeforeRS");
            m_BERResultMetrics.HPBERbeforeRS.Text = Utilities.GetFormattedValue(m_data, "dvbHPBERbeforeRS");

            m_BERResultMetrics.LPErrNumBRS.Text = Utilities.GetFormattedValue(m_data, "dvbLPErrNumbeforeRS");
            m_BERResultMetrics.LPTotalNumBRS.Text = Utilities.GetFormattedValue(m_data, "dvbLPTotalNumbeforeRS");
            m_BERResultMetrics.LPBERbeforeRS.Text = Utilities.GetFormattedValue(m_data, "dvbLPBERbeforeRS");

            m_BERResultMetrics.HPErrNumARS.Text = Utilities.GetFormattedValue(m_data, "dvbHPErrNumafterRS");
            m_BERResultMetrics.HPTotalNumARS.Text = Utilities.GetFormattedValue(m_data, "dvbHPTotalNumafterRS");
            m_BERResultMetrics.HPBERafterRS.Text = Utilities.GetFormattedValue(m_data, "dvbHPBERafterRS");

            m_BERResultMetrics.LPErrNumARS.Text = Utilities.GetFormattedValue(m_data, "dvbLPErrNumafterRS");
            m_BERResultMetrics.LPTotalNumARS.Text = Utilities.GetFormattedValue(m_data, "dvbLPTotalNumafterRS");
            m_BERResultMetrics.LPBERafterRS.Text = Utilities.GetFormattedValue(m_data, "dvbLPBERafterRS");

            m_BERResultMetrics.HPPacketErrNum.Text = Utilities.GetFormattedValue(m_data, "dvbHPPacketErrNum");
            // Unlike the other packet fields, the packet totals are read from keys with a Res
            // prefix.
            m_BERResultMetrics.HPPacketTotalNum.Text = Utilities.GetFormattedValue(m_data, "ResdvbHPPacketNum");
            m_BERResultMetrics.HPPacketErrRate.Text = Utilities.GetFormattedValue(m_data, "dvbHPPacketErrRate");

            m_BERResultMetrics.LPPacketErrNum.Text = Utilities.GetFormattedValue(m_data, "dvbLPPacketErrNum");
            m_BERResultMetrics.LPPacketTotalNum.Text = Utilities.GetFormattedValue(m_data, "ResdvbLPPacketNum");
            m_BERResultMetrics.LPPacketErrRate.Text = Utilities.GetFormattedValue(m_data, "dvbLPPacketErrRate");

            // Marks this window for repaint so the new texts and visibility settings appear on the
            // next paint cycle.
            this.Invalidate();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the HP and LP headings to fixed aqua and gives the before-Viterbi and before-RS
        /// value labels the summary's MetricsTextColor. It then sets this window's background to
        /// MetricsBackColor. Because DrawResults calls this first, any change to those metric
        /// colours is picked up on the next redraw.
        /// </summary>
        private void UpdateColors()
        {
            m_BERResultMetrics.HP_label.ForeColor = System.Drawing.Color.Aqua;
            m_BERResultMetrics.LP_label.ForeColor = System.Drawing.Color.Aqua;

            m_BERResultMetrics.HPErrNumBV.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.HPTotalNumBV.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.HPBERbeforeV.ForeColor = m_BERResultMetrics.MetricsTextColor;

            m_BERResultMetrics.LPErrNumBV.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.LPTotalNumBV.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.LPBERbeforeV.ForeColor = m_BERResultMetrics.MetricsTextColor;

            m_BERResultMetrics.HPErrNumBRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.HPTotalNumBRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.HPBERbeforeRS.ForeColor = m_BERResultMetrics.MetricsTextColor;


            m_BERResultMetrics.LPErrNumBRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.LPTotalNumBRS.ForeColor = m_BERResultMetrics.MetricsTextColor;
            m_BERResultMetrics.LPBERbeforeRS.ForeColor = m_BERResultMetrics.MetricsTextColor;

            this.BackColor = m_BERResultMetrics.MetricsBackColor;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Hands the update to ControlsHelper.SafeBeginInvoke with this control as the target,
        /// instead of touching the controls directly on the thread that raised the event.
        /// DirtyMarker is read again inside the delegate, so the marker shows the value that is
        /// current when the delegate runs, not the value at the time of the event.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                IBooleanParameter dirtyParam;

                dirtyParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_BERResultMetrics.DirtyMarker.Visible = dirtyParam.Value;
                
                // Passing false repaints only the summary control itself without also invalidating
                // its child controls.
                m_BERResultMetrics.Invalidate(false);
            });  // SafeBeginInvoke
        }
        #endregion
    }
}
