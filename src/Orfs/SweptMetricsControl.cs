/*
 * Wraps one OrfsSweptDisplay that fills the result control: InitializeComponent builds and styles
 * it, the constructor registers it with the base class as the default metrics view, and
 * MetricsWindow exposes it to callers.
 */
using System.ComponentModel;

using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class SweptMetricsControl : Application.Controls.ResultControl
	{
        private OrfsSweptDisplay m_sweptMetricsWindow;
		private System.ComponentModel.Container components;

        public OrfsSweptDisplay MetricsWindow
        {
            get { return m_sweptMetricsWindow; }
        }

		public SweptMetricsControl() 
		{
			InitializeComponent();
			// Runs after InitializeComponent because the display field is only created there;
			// assigning it earlier would pass null.
			DefaultMetrics = m_sweptMetricsWindow;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_sweptMetricsWindow = new Agilent.SA.Graph.OrfsSweptDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new global::System.Drawing.Size(824, 189);
            // 
            // m_sweptMetricsWindow
            // 
            this.m_sweptMetricsWindow.BackColor = global::System.Drawing.Color.Black;
            this.m_sweptMetricsWindow.CausesValidation = false;
            this.m_sweptMetricsWindow.DirtyMarkerFont = new global::System.Drawing.Font("Arial", 30F);
            this.m_sweptMetricsWindow.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.m_sweptMetricsWindow.Location = new global::System.Drawing.Point(0, 0);
            this.m_sweptMetricsWindow.MetricsAquaColor = global::System.Drawing.Color.Aqua;
            this.m_sweptMetricsWindow.MetricsBackColor = global::System.Drawing.Color.Black;
            this.m_sweptMetricsWindow.MetricsRedColor = global::System.Drawing.Color.Red;
            this.m_sweptMetricsWindow.MetricsTextColor = global::System.Drawing.Color.White;
            this.m_sweptMetricsWindow.MetricsYellowColor = global::System.Drawing.Color.Yellow;
            this.m_sweptMetricsWindow.Name = "m_sweptMetricsWindow";
            this.m_sweptMetricsWindow.Size = new global::System.Drawing.Size(856, 189);
            this.m_sweptMetricsWindow.TabIndex = 1;
            this.m_sweptMetricsWindow.Theme = Agilent.SA.Types.Themes.Black;
            this.m_sweptMetricsWindow.ResultFailed = false;
            // 
            // SweptMetricsControl
            // 
            this.Controls.Add(this.m_sweptMetricsWindow);
            this.Name = "SweptMetricsControl";
            this.Size = new global::System.Drawing.Size(824, 189);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
