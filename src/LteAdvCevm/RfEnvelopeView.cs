using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    /// <summary>
    /// Summary description for RfEnvelopeView.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RfEnvelopeView : ResultsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private RfEnvelopeGraphControl rfEnvelopeGraphControl1;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public RfEnvelopeView(IDataDictionary data)
		{
            // Required for Windows Form Designer support
            InitializeComponent(data);
         

            // Result
            AddWindow(rfEnvelopeGraphControl1);
           

            // The graph control is the only window in this view, so it is also the current window.
            CurrentWindow = rfEnvelopeGraphControl1;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        /// <param name="data">reference to data dictionary for the measurement</param>
        private void InitializeComponent(IDataDictionary data)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RfEnvelopeView));

            this.rfEnvelopeGraphControl1 = new RfEnvelopeGraphControl(data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // rfEnvelopeGraphControl1
            // 
            this.rfEnvelopeGraphControl1.Caption = "";
            this.rfEnvelopeGraphControl1.DesiredSize = new System.Drawing.Size(120, 232);
            this.rfEnvelopeGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rfEnvelopeGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.rfEnvelopeGraphControl1.Name = "rfEnvelopeGraphControl1";
            this.rfEnvelopeGraphControl1.ResultName = "RfEnvelopeGraphControl";
            this.rfEnvelopeGraphControl1.Size = new System.Drawing.Size(536, 384);
            this.rfEnvelopeGraphControl1.TabIndex = 0;
            // 
            // RfEnvelopeView
            // 
            this.Controls.Add(this.rfEnvelopeGraphControl1);
            this.Name = "LteAdvCevmRfEnvelopeView";
            this.Size = new System.Drawing.Size(536, 384);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        
		/// <summary>
		/// Update results to Graph and Grid.
		/// Caution: The values are not to be inserted directly to Data Dictionary
		///          because this method is called every time even if the screen is not visible.
		/// </summary>
		public void UpdateResults()
		{
            // Runs even while hidden; the graph control uses the data only to draw and to update
            // MaxRfEnvPower.
            rfEnvelopeGraphControl1.UpdateResults();
		}

        /// <summary>
        /// Prepare resources of the graph control.
        /// </summary>
        public void PrepareResources()
        {
            
            
        }


        /// <summary>
        /// Release CPU memories of the graph control, but do not deallocate the views themselves.
        /// </summary>
        public void ReleaseResources()
        {
            // Frees the trace's CPU buffers while keeping the control, so the view can be shown
            // again without rebuilding it.
            rfEnvelopeGraphControl1.ReleaseResources();
           
        }


    }
}
