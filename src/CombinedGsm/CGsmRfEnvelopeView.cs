/*
 * Shows the RF envelope result as a single graph control built from the supplied data dictionary
 * and registered as the only window of this results view. UpdateResults and ReleaseResources are
 * passed straight to that control, and PrepareResources does nothing.
 */
using System.ComponentModel;
using Agilent.SA.Application.Controls; 
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedGsm
{

    #region CGsmRfEnvelopeView
	/// <summary>
	/// Displays the RfEnvelope view.
	/// </summary>
	[DesignerCategory("")]  // Required to support PhotoEditor.
	public partial class CGsmRfEnvelopeView : ResultsView
    {
        /// <summary>
        /// Created in InitializeComponent with the view's data dictionary. Every result call on the
        /// view is forwarded to it.
        /// </summary>
        private CGsmRfEnvelopeGraphControl rfEnvelopeGraphControl1;
        private System.ComponentModel.IContainer components = null;

        #region public CGsmRfEnvelopeView(IDataDictionary data)
		public CGsmRfEnvelopeView(IDataDictionary data)
		{
            InitializeComponent(data);

            // The control is added as a window before it is made current, so the current window is
            // one the view already holds.
            AddWindow(rfEnvelopeGraphControl1);
			CurrentWindow = rfEnvelopeGraphControl1;
        }
        #endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

        private void InitializeComponent(IDataDictionary data)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CGsmRfEnvelopeView));
            this.rfEnvelopeGraphControl1 = new CGsmRfEnvelopeGraphControl(data);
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
            // CGsmRfEnvelopeView
            // 
            this.Controls.Add(this.rfEnvelopeGraphControl1);
            this.Name = "CGsmRfEnvelopeView";
            this.Size = new System.Drawing.Size(536, 384);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void UpdateResults()
        {
            rfEnvelopeGraphControl1.UpdateResults();
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            rfEnvelopeGraphControl1.ReleaseResources();
        }
	}
	#endregion
}
