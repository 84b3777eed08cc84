using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for RemoteConfigViewControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RemoteConfigViewControl : Agilent.SA.Application.Controls.ResultControl
    {
        public RemoteConfigControl _remoteConfigCtrl;
        private System.ComponentModel.Container components;

       /// <summary>
        /// Constructor
        /// </summary>
        public RemoteConfigViewControl(): base()
        {
            InitializeComponent();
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
            this._remoteConfigCtrl = new Agilent.SA.Measurements.RemoteConfigControl();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // _remoteConfigCtrl
            // 
            this._remoteConfigCtrl.Location = new System.Drawing.Point(8, 8);
            this._remoteConfigCtrl.Name = "_remoteConfigCtrl";
            this._remoteConfigCtrl.Size = new System.Drawing.Size(824, 600);
            this._remoteConfigCtrl.TabIndex = 1;
            this._remoteConfigCtrl.Dock = DockStyle.Fill;
            this._remoteConfigCtrl.Visible = true;
            // 
            // RemoteConfigViewControl
            // 
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.Controls.Add(this._remoteConfigCtrl);
            this.Name = "RemoteConfigViewControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this._remoteConfigCtrl, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

    }
} // namespace Agilent.SA.Measurements
