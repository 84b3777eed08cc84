using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using CustomAppLib;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Summary description for RemoteConfigView.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RemoteConfigView : Agilent.SA.Application.Controls.ResultsView
    {
        public RemoteConfigViewControl _remoteCfgViewCtrl;
        private System.ComponentModel.Container components;

		public RemoteConfigView()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The AddWindow and current window 
            // methods should be called after InitializeComponent (); 
            // give it the default view of the ResultControl
            this.AddWindow (_remoteCfgViewCtrl);

            // set as default results window
            this.SelectedWindow = 1;
            this.CurrentWindow = _remoteCfgViewCtrl;
 		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoteConfigView));
            this._remoteCfgViewCtrl = new Agilent.SA.Measurements.RemoteConfigViewControl();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._remoteCfgViewCtrl, "RemoteConfigViewControl");
            // 
            // _remoteCfgViewCtrl
            // 
            this._remoteCfgViewCtrl.BackColor = System.Drawing.SystemColors.WindowFrame;
            this._remoteCfgViewCtrl.Caption = "";
            this._remoteCfgViewCtrl.DefaultGraph = null;
            this._remoteCfgViewCtrl.DefaultMetrics = null;
            this._remoteCfgViewCtrl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this._remoteCfgViewCtrl, true);
            this._remoteCfgViewCtrl.Location = new System.Drawing.Point(1, 21);
            this._remoteCfgViewCtrl.Name = "_remoteCfgViewCtrl";
            this._remoteCfgViewCtrl.ResultName = "RemoteConfigViewControl";
            this._remoteCfgViewCtrl.Size = new System.Drawing.Size(134, 114);
            this._remoteCfgViewCtrl.TabIndex = 0;
            // 
            // RemoteConfigView
            // 
            this.Name = "RemoteConfigView";
            this.Size = new System.Drawing.Size(136, 136);
            this.Controls.Add(this._remoteCfgViewCtrl);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
	}
} // namespace Agilent.SA.Measurements
