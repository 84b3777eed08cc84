/*
 * Wraps one carrier-info multi-offset mod-switching display in a result control.
 * InitializeComponent builds and styles the display. The constructor then hides its
 * power-control-level readout and makes it the default metrics. MetricsWindow hands the display to
 * callers.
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
    [DesignerCategory("")]
    public class OrfsCarrierInfoMultiOffsetModSwControl : ResultControl
    {
        private System.ComponentModel.IContainer components;

        private OrfsCarrierInfoMultiOffsetModSwDisplay m_carrierInfoDisplay;

        public OrfsCarrierInfoMultiOffsetModSwControl()
        {
            InitializeComponent();
            m_carrierInfoDisplay.PowerControlLevelVisible = false;
            DefaultMetrics = m_carrierInfoDisplay;
        }

        public OrfsCarrierInfoMultiOffsetModSwDisplay MetricsWindow
        {
            get { return m_carrierInfoDisplay; }
        }

        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
                components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// Unlike the plain multi-offset control, no Dock style is set: the display sits at 3,3
        /// with a fixed 855 by 664 size.
        /// </summary>
        private void InitializeComponent()
        {
            m_carrierInfoDisplay = new OrfsCarrierInfoMultiOffsetModSwDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(855, 664);
            // 
            // m_carrierInfoDisplay
            // 
            this.m_carrierInfoDisplay.AnnotationOn = true;
            this.m_carrierInfoDisplay.BackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_carrierInfoDisplay.Location = new System.Drawing.Point(3, 3);
            this.m_carrierInfoDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_carrierInfoDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_carrierInfoDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_carrierInfoDisplay.Name = "m_carrierInfoDisplay";
            this.m_carrierInfoDisplay.Size = new System.Drawing.Size(855, 664);
            this.m_carrierInfoDisplay.TabIndex = 1;
            this.m_carrierInfoDisplay.Theme = ((Agilent.SA.Types.Themes)(0));
            // 
            // OrfsCarrierInfoMultiOffsetModSwControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_carrierInfoDisplay);
            this.Name = "OrfsCarrierInfoMultiOffsetModSwControl";
            this.Size = new System.Drawing.Size(855, 664);
            this.Controls.SetChildIndex(this.m_carrierInfoDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
    }
}
