/*
 * Wraps one carrier-info multi-offset display in a result control. InitializeComponent creates the
 * display, styles it and docks it to fill the control. The constructor then hides its
 * power-control-level readout and registers it as the default metrics. MetricsWindow exposes the
 * display for callers to fill.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Data;
using Agilent.SA.Vsa.GsmUi;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory( "" )]
    public class OrfsCarrierInfoMultiOffsetControl : ResultControl
    {
        private OrfsCarrierInfoMultiOffsetDisplay m_carrierInfoDisplay;

        private System.ComponentModel.IContainer components;

        public OrfsCarrierInfoMultiOffsetControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the display this line and the next
            // one use.
            m_carrierInfoDisplay.PowerControlLevelVisible = false;
            DefaultMetrics = m_carrierInfoDisplay;
        }


        public OrfsCarrierInfoMultiOffsetDisplay MetricsWindow
        {
            get { return m_carrierInfoDisplay; }
        }

        

        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
                components.Dispose();

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            m_carrierInfoDisplay = new OrfsCarrierInfoMultiOffsetDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(824, 664);
            // 
            // m_carrierInfoDisplay
            // 
            this.m_carrierInfoDisplay.AnnotationOn = true;
            this.m_carrierInfoDisplay.BackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.CausesValidation = false;
            this.m_carrierInfoDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_carrierInfoDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_carrierInfoDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_carrierInfoDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_carrierInfoDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_carrierInfoDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_carrierInfoDisplay.Name = "m_carrierInfoDisplay";
            this.m_carrierInfoDisplay.Size = new System.Drawing.Size(824, 664);
            this.m_carrierInfoDisplay.TabIndex = 1;
            this.m_carrierInfoDisplay.Theme = ((Agilent.SA.Types.Themes)(0));
            // 
            // OrfsCarrierInfoMultiOffsetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_carrierInfoDisplay);
            this.Name = "OrfsCarrierInfoMultiOffsetControl";
            this.Size = new System.Drawing.Size(824, 664);
            this.Controls.SetChildIndex(this.m_carrierInfoDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
