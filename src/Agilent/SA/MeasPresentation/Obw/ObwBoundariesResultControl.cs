/*
 * A Windows Forms result control that hosts one ObwBoundariesResultDisplay, sized to fill it, and
 * registers that display as its default metrics. The constructor must build the child in
 * InitializeComponent before assigning DefaultMetrics.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.Base;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.OccupiedBW;
using Agilent.SA.MeasCore;

namespace Agilent.SA.MeasPresentation.Obw
{
    [DesignerCategoryAttribute("")]
    public class ObwBoundariesResultControl : ResultControl
    {
        private ObwBoundariesResultDisplay m_ObwBoundariesResultMetrics;
        private System.ComponentModel.Container components = null;

        public ObwBoundariesResultControl()
        {
            //Initialize control
            InitializeComponent();
            // InitializeComponent has to run first, or DefaultMetrics would receive null.
            this.DefaultMetrics = m_ObwBoundariesResultMetrics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The setter only replaces the field; the display added to Controls and the one assigned
        /// to DefaultMetrics stay the original instance.
        /// </summary>
        public ObwBoundariesResultDisplay BoundariesResultMetrics
		{
			get { return m_ObwBoundariesResultMetrics; }
			set { m_ObwBoundariesResultMetrics = value; }
		}

        private void InitializeComponent()
        {
            this.m_ObwBoundariesResultMetrics = new ObwBoundariesResultDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(800, 350);
            // 
            // m_ObwBoundariesResultMetrics
            // 
            this.m_ObwBoundariesResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ObwBoundariesResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ObwBoundariesResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ObwBoundariesResultMetrics.Name = "m_ObwBoundariesResultMetrics";
            this.m_ObwBoundariesResultMetrics.OccupiedBW = 0;
            this.m_ObwBoundariesResultMetrics.Size = new System.Drawing.Size(800, 350);
            this.m_ObwBoundariesResultMetrics.TabIndex = 1;
            this.m_ObwBoundariesResultMetrics.TotalPower = 0;
            // 
            // ObwBoundariesResultControl
            // 
            this.Controls.Add(this.m_ObwBoundariesResultMetrics);
            this.Name = "ObwBoundariesResultControl";
            this.Size = new System.Drawing.Size(800, 350);
            this.Controls.SetChildIndex(this.m_ObwBoundariesResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

    }
}
