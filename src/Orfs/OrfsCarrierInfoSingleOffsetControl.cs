/*
 * Hosts one carrier-info display that fills the control, for the single-offset ORFS result. The
 * constructor builds and styles that display, then registers it as the control's default metrics
 * and exposes it through MetricsWindow.
 */
using Agilent.SA.Graph;
using Agilent.SA.Graph.Common;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.Orfs
{
	/// <summary>
	/// An empty designer category keeps Visual Studio from opening this class in the form designer.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class OrfsCarrierInfoSingleOffsetControl : Agilent.SA.Application.Controls.ResultControl
	{
		#region Private members

        #region Windows Form Designer private members

		private System.ComponentModel.IContainer components = null;

        #endregion
        #region GUI Controls

        /// <summary>
        /// Created in InitializeComponent, so it is null until that call returns.
        /// </summary>
        private OrfsCarrierInfoSingleOffsetDisplay m_carrierInfoDisplay;

        #endregion

        #endregion Private members

		#region Construction


		/// <summary>
		/// InitializeComponent must run first: before it, m_carrierInfoDisplay is null and
		/// DefaultMetrics would be given null.
		/// </summary>
		public OrfsCarrierInfoSingleOffsetControl()
		{
            InitializeComponent();
            this.DefaultMetrics = m_carrierInfoDisplay;
		}


		#endregion

		#region Display property


		/// <summary>
		/// Returns the same instance that was registered as DefaultMetrics, so callers and the base
		/// class work on one display.
		/// </summary>
		public OrfsCarrierInfoSingleOffsetDisplay MetricsWindow
		{
			get
			{
                return m_carrierInfoDisplay;
			}
		}

		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true only on an explicit Dispose call, not from a finalizer, so owned
			// components are released only then.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Runs in both cases so the base control can release its own resources.
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.m_carrierInfoDisplay = new Agilent.SA.Graph.OrfsCarrierInfoSingleOffsetDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(855, 188);
            // 
            // m_carrierInfoDisplay
            // 
            this.m_carrierInfoDisplay.AnnotationOn = true;
            this.m_carrierInfoDisplay.BackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_carrierInfoDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_carrierInfoDisplay.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold);
            this.m_carrierInfoDisplay.ForeColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.Location = new System.Drawing.Point(3, 0);
            this.m_carrierInfoDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_carrierInfoDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_carrierInfoDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_carrierInfoDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_carrierInfoDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_carrierInfoDisplay.Name = "m_carrierInfoDisplay";
            this.m_carrierInfoDisplay.OffsetFrequencyKhz = 0D;
            this.m_carrierInfoDisplay.PowerControlLevelStateText = "AutoRange";
            this.m_carrierInfoDisplay.PowerControlLevelVisible = false;
            this.m_carrierInfoDisplay.Size = new System.Drawing.Size(855, 188);
            this.m_carrierInfoDisplay.TabIndex = 1;
            this.m_carrierInfoDisplay.Theme = Agilent.SA.Types.Themes.Normal;
            // 
            // OrfsCarrierInfoSingleOffsetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_carrierInfoDisplay);
            this.Name = "OrfsCarrierInfoSingleOffsetControl";
            this.Size = new System.Drawing.Size(855, 188);
            this.Controls.SetChildIndex(this.m_carrierInfoDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);
		}

        #endregion

	}
}
