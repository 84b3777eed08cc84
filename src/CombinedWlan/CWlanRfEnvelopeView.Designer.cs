using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedWlan
{
    [DesignerCategory("")]
    public class CWlanRfEnvelopeView : ResultsView
    {
        #region Field declarations
		private CWlanRfEnvelopGraphControl rfEnvelopeGraphControl1;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region .ctor

		public CWlanRfEnvelopeView(IDataDictionary data)
		{
			InitializeComponent(data);

			AddWindow(rfEnvelopeGraphControl1);

			CurrentWindow = rfEnvelopeGraphControl1;
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(IDataDictionary data)
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CWlanRfEnvelopeView));
			this.rfEnvelopeGraphControl1 = new Agilent.SA.Measurements.CombinedWlan.CWlanRfEnvelopGraphControl(data);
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
			this.rfEnvelopeGraphControl1.DefaultGraph = null;
			this.rfEnvelopeGraphControl1.DefaultMetrics = null;
			this.rfEnvelopeGraphControl1.DesiredSize = new System.Drawing.Size(120, 232);
			this.rfEnvelopeGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rfEnvelopeGraphControl1.Location = new System.Drawing.Point(0, 0);
			this.rfEnvelopeGraphControl1.Name = "rfEnvelopeGraphControl1";
			this.rfEnvelopeGraphControl1.ResultName = "RfEnvelopeGraphControl";
			this.rfEnvelopeGraphControl1.Size = new System.Drawing.Size(536, 384);
			this.rfEnvelopeGraphControl1.TabIndex = 0;
			this.Controls.Add(this.rfEnvelopeGraphControl1);
			this.Name = "CWlanRfEnvelopeView";
			this.Size = new System.Drawing.Size(536, 384);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Update

		public void UpdateResults()
		{
			this.rfEnvelopeGraphControl1.UpdateResults();
		}

		#endregion

		#region PrepareResources

		public void PrepareResources()
		{
		}

		#endregion

		#region ReleaseResources

		public void ReleaseResources()
		{
			this.rfEnvelopeGraphControl1.ReleaseResources();
		}

		#endregion
    }
}
