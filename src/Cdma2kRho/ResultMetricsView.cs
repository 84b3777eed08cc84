using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.QpskEvm;

namespace Agilent.SA.Measurements.Cdma2kRho
{
	/// <summary>
	/// A specific View that shows the multi channel estimator prompt.
	/// </summary>
	[DesignerCategory("")]
	public class ResultMetricsView : ResultsView
	{
		#region Member variables.
		private IContainer components;
		private TextPanelAskEstimator m_TextPanelAskEstimator;
		#endregion

		#region Init & Dispose.
		/// <summary>
		/// The only window is the estimator prompt, which is also the current window, so this view
		/// shows nothing but the prompt.
		/// </summary>
		public ResultMetricsView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// assign the Metric control to this View.
			AddWindow(m_TextPanelAskEstimator);
            // Window order 1 sets where this panel falls in the layout's next-window cycle.
            m_TextPanelAskEstimator.NextWindowOrder = 1;

			// The metrics result should be the current window in the layout.
			CurrentWindow = m_TextPanelAskEstimator;
		}

		/// <summary>
		/// Overload constructor to include an IMeasurement
		/// </summary>
		public ResultMetricsView(IEvmMeasurement theMeas) : this()
		{
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agilent.SA.Measurements.Cdma2kRho.ResultMetricsView));
            this.m_TextPanelAskEstimator = new TextPanelAskEstimator();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
           
            
            // 
            // m_TextPanelAskEstimator
            // 
						this.m_TextPanelAskEstimator.BackColor = System.Drawing.Color.Black;
            this.m_TextPanelAskEstimator.Caption = "";
            this.m_TextPanelAskEstimator.DefaultGraph = null;
            this.m_TextPanelAskEstimator.DefaultMetrics = null;
            this.m_TextPanelAskEstimator.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_TextPanelAskEstimator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextPanelAskEstimator.ForeColor = System.Drawing.Color.White;
            this.m_TextPanelAskEstimator.Location = new System.Drawing.Point(0, 0);
            this.m_TextPanelAskEstimator.Name = "m_TextPanelAskEstimator";
            this.m_TextPanelAskEstimator.ResultName = "TextPanelAskEstimatorControl";
            this.m_TextPanelAskEstimator.Size = new System.Drawing.Size(879, 405);
            this.m_TextPanelAskEstimator.TabIndex = 0;
            // 
            // ResultMetricsView
            // 
            this.Controls.Add(this.m_TextPanelAskEstimator);
            this.Name = "ResultMetricsView";
            this.Size = new System.Drawing.Size(879, 405);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		public TextPanelAskEstimator TextPanelAskEstimator
		{
			get
			{
				return m_TextPanelAskEstimator;
			}
		}

	} // End class
} //end namespace
