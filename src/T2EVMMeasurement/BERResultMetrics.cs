/*
 * Shows DVB-T2 bit-error and packet-error results in a metrics panel that fills a result control.
 * DrawResults copies formatted values from the measurement's data dictionary into the panel's text
 * fields, with one special case for the minimum LDPC iteration count. The dirty marker's
 * visibility follows the "DirtyMarker" parameter: ControlActivate subscribes to it and shows its
 * current state, and ControlInactivate removes the subscription. The marker handler posts its work
 * to the control's thread through ControlsHelper.SafeBeginInvoke.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using System.Windows.Forms;

    using Agilent.SA.Utils;

    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public class BERResultMetrics : ResultControl
    {
        private System.ComponentModel.IContainer components;

        private IMeasurement m_ParentMeas;

        private IDataDictionary m_data;

        private DVBT2BERResults m_BERResultMetrics;

        /// <summary>
        /// InitializeComponent must run first because it creates the panel that is then installed
        /// as DefaultMetrics; before that call the field is null.
        /// </summary>
        public BERResultMetrics(IMeasurement parent)
            : base()
        {
            InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_data = m_ParentMeas.DataDictionary;
            
            this.DefaultMetrics = m_BERResultMetrics;
        }

        private void InitializeComponent()
        {
            this.m_BERResultMetrics = new Agilent.SA.Graph.DVBT2BERResults();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(840, 640);
            // 
            // m_BERResultMetrics
            // 
            this.m_BERResultMetrics.AnnotationOn = true;
            this.m_BERResultMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_BERResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_BERResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_BERResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_BERResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_BERResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_BERResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_BERResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_BERResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_BERResultMetrics.Name = "m_BERResultMetrics";
            this.m_BERResultMetrics.Size = new System.Drawing.Size(840, 640);
            this.m_BERResultMetrics.TabIndex = 1;
            this.m_BERResultMetrics.Theme = Agilent.SA.Types.Themes.Default;
            // 
            // BERResultMetrics
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_BERResultMetrics);
            this.Name = "BERResultMetrics";
            this.Size = new System.Drawing.Size(840, 640);
            this.Controls.SetChildIndex(this.m_BERResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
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
        /// Calls the handler once so the marker matches the current value straight away. Each call
        /// adds one subscription, so calls should be paired with ControlInactivate.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter marker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            marker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            IBooleanParameter marker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // A new delegate for the same method and instance compares equal, so this removes the
            // subscription made in ControlActivate.
            marker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
        }

        /// <summary>
        /// Each field shows the dictionary value formatted by Utilities.GetFormattedValue under its
        /// key, so a key must match a parameter the measurement stores.
        /// </summary>
        public void DrawResults()
        {
            UpdateColors();

            this.m_BERResultMetrics.PLPIDforDecoding.Text = Utilities.GetFormattedValue(m_data, "PLPIDForBER");

            this.m_BERResultMetrics.ErrBitsBLDPC.Text = Utilities.GetFormattedValue(m_data, "ErrBitsBeforeLDPC");
            this.m_BERResultMetrics.TotalBitsBLDPC.Text = Utilities.GetFormattedValue(m_data, "InfoBitsBeforeLDPC");
            this.m_BERResultMetrics.BERBeforeLDPC.Text = Utilities.GetFormattedValue(m_data, "BERBeforeLDPC");
            this.m_BERResultMetrics.ErrBitsBBCH.Text = Utilities.GetFormattedValue(m_data, "ErrBitsBeforeBCH");
            this.m_BERResultMetrics.TotalBitsBBCH.Text = Utilities.GetFormattedValue(m_data, "InfoBitsBeforeBCH");
            this.m_BERResultMetrics.BERBeforeBCH.Text = Utilities.GetFormattedValue(m_data, "BERBeforeBCH");
            this.m_BERResultMetrics.ErrBitsABCH.Text = Utilities.GetFormattedValue(m_data, "ErrBitsAfterBCH");
            this.m_BERResultMetrics.TotalBitsABCH.Text = Utilities.GetFormattedValue(m_data, "InfoBitsAfterBCH");
            this.m_BERResultMetrics.BERAfterBCH.Text = Utilities.GetFormattedValue(m_data, "BERAfterBCH");

            this.m_BERResultMetrics.PacketErrNum.Text = Utilities.GetFormattedValue(m_data, "ErrPackets");
            this.m_BERResultMetrics.PacketTotalNum.Text = Utilities.GetFormattedValue(m_data, "InfoPackets");
            this.m_BERResultMetrics.PacketErrRate.Text = Utilities.GetFormattedValue(m_data, "PacketErrRate");

            this.m_BERResultMetrics.AvgLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "AvgLDPCIterNum");
            this.m_BERResultMetrics.CurrLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "CurrLDPCIterNum");
            this.m_BERResultMetrics.MaxLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "MaxLDPCIterNum");
            // An infinite minimum, of either sign, is shown as "0.0000" rather than passed to the
            // formatter.
            if (Double.IsInfinity(m_data.SafeGet<IDoubleParameter>("MinLDPCIterNum").Value))
            {
                this.m_BERResultMetrics.MinLDPCIterNum.Text = "0.0000";
            }
            else
            {
                this.m_BERResultMetrics.MinLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "MinLDPCIterNum");
            }

            this.m_BERResultMetrics.L1PreCurrLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "L1PreCurrLDPCIterNum");
            this.m_BERResultMetrics.L1PostCurrLDPCIterNum.Text = Utilities.GetFormattedValue(m_data, "L1PostCurrLDPCIterNum");

            this.Invalidate();
        }

        private void UpdateColors()
        {
            this.BackColor = m_BERResultMetrics.MetricsBackColor;
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read again inside the posted delegate, so the panel shows the value
            // at the time it runs, not at the time of the event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                IBooleanParameter marker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_BERResultMetrics.DirtyMarker.Visible =  marker.Value;
                m_BERResultMetrics.Invalidate(false);
            }));
        }
    }
}
