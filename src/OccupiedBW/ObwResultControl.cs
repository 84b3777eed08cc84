using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.OccupiedBW;
using System.Drawing;

namespace Agilent.SA.Measurements.OccupiedBW
{
    /// <summary>
    /// Result control - detached metrics display container.
    /// </summary>
    /// <remarks>
    /// This is detached at the view manager result structure level for efficiency purposes.
    /// This only needs to brought to front relative when it was already on as I link and tile it along
    /// with other scalars,traces, meters. So the order is set up only if needed by an outside call or event.
    /// At the same time, SetVisible is used to set us on, since
    /// we also need to order the items when we are set visible.
    /// All this latter image manipulation is controlled by the view manager. 
    /// </remarks>
    [System.ComponentModel.DesignerCategory("")]
    public class ObwResultControl : ResultControl
    {
        #region Variables
        /// <summary>
        /// OccupiedBW Result Control.
        /// </summary>
        private ObwResultDisplay m_ObwResultMetrics = null;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion

        #region Operations
        /// <summary>
        /// OccupiedBW Result Control Constructor.
        /// </summary>
        public ObwResultControl()
        {
            // required call for Windows.Forms Designer support
            InitializeComponent();

            // pass the metrics to the view
            DefaultMetrics = m_ObwResultMetrics;
        }

        /// <summary>
        /// Dispose Overrride.
        /// </summary>
        /// <param name="disposing">To Dispose or Not to Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed designer components are released only on an explicit Dispose, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call always runs, whatever the value of disposing.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ObwResultMetrics = new ObwResultDisplay();
            this.SuspendLayout();
            
            // _border
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(696, 248);
            
            // m_ObwResultMetrics
            this.m_ObwResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ObwResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ObwResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ObwResultMetrics.Name = "m_ObwResultMetrics";
            this.m_ObwResultMetrics.OccupiedBW = 0;
            this.m_ObwResultMetrics.Size = new System.Drawing.Size(696, 248);
            this.m_ObwResultMetrics.TabIndex = 1;
            this.m_ObwResultMetrics.TotalPower = 0;
            
            // ObwResultControl
            this.Controls.Add(this.m_ObwResultMetrics);
            this.Name = "ObwResultControl";
            this.Size = new System.Drawing.Size(696, 248);
            this.Controls.SetChildIndex(this.m_ObwResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets modulation result metrics.
        /// </summary>
        public ObwResultDisplay ResultMetrics
        {
            // The constructor hands this same instance to DefaultMetrics.
            get { return m_ObwResultMetrics; }
            // Setting this changes only the field. DefaultMetrics keeps the display set in the
            // constructor, and the old control stays in Controls.
            set { m_ObwResultMetrics = value; }
        }
        #endregion
    }
}
