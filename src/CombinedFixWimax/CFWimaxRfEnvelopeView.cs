/*
 * Hosts a single RF envelope graph control as the only window of a results view. The constructor
 * builds the control from the data dictionary and restores the docking layout from resources. It
 * then registers the control as a window and makes it current. UpdateResults and ReleaseResources
 * forward to the graph control, and PrepareResources does nothing.
 */
using System.ComponentModel;
using System.Resources;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [System.ComponentModel.DesignerCategory("")]  // avoid showing us in Designer
    public class CFWimaxRfEnvelopeView : ResultsView
    {
        CFWimaxRfEnvelopeGraphControl rfEnvelopeGraphControl1;

        private IContainer components = null;

        public CFWimaxRfEnvelopeView(IDataDictionary data)
            : base()

        {
            // This must run before AddWindow because it is what creates rfEnvelopeGraphControl1.
            InitializeComponent(data);

            AddWindow(rfEnvelopeGraphControl1);
            CurrentWindow = rfEnvelopeGraphControl1;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
        private void InitializeComponent(IDataDictionary data)
        {
            ResourceManager resources = new ResourceManager(typeof(CFWimaxRfEnvelopeView));
            this.rfEnvelopeGraphControl1 = new CFWimaxRfEnvelopeGraphControl(data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = 
                ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // rfEnvelopeGraphControl1
            // 
            this.rfEnvelopeGraphControl1.Caption = "";
            this.rfEnvelopeGraphControl1.DefaultGraph = null;
            this.rfEnvelopeGraphControl1.DefaultMetrics = null;
            this.rfEnvelopeGraphControl1.DesiredSize = new System.Drawing.Size(120, 232);
            this.rfEnvelopeGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rfEnvelopeGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.rfEnvelopeGraphControl1.Name = "rfEnvelopeGraphControl1";
            this.rfEnvelopeGraphControl1.ResultName = "RfEnvelopeGraphControl";
            this.rfEnvelopeGraphControl1.Size = new System.Drawing.Size(536, 384);
            this.rfEnvelopeGraphControl1.TabIndex = 0;
            // 
            // CFWimaxRfEnvelopeView
            // 
            this.Controls.Add(this.rfEnvelopeGraphControl1);
            this.Name = "CFWimaxRfEnvelopeView";
            this.Size = new System.Drawing.Size(536, 384);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

        /// <summary>
        /// Drawing happens entirely in the graph control, which copies the envelope list into its
        /// trace and repaints.
        /// </summary>
        public void UpdateResults()
        {
            rfEnvelopeGraphControl1.UpdateResults();
        }

        public void PrepareResources()
        { }

        public void ReleaseResources()
        {
            rfEnvelopeGraphControl1.ReleaseResources();
        }
    }
}
