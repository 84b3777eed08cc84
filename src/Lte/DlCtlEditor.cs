/*
 * Wraps the WPF downlink control editor in an ElementHost that fills this results view and exposes
 * it through ILteEditor. Its description, focus calls and tab index pass straight through to the
 * hosted editor. Its OkCancel, FocusChanged and PropertyChanged events are re-raised from this
 * control.
 */
namespace Agilent.SA.Measurements.Lte
{
	using System.Windows.Forms.Integration;

	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Settings;
	using Agilent.SA.Application;

    using Agilent.Vsa.LTE;

    using System.ComponentModel;

	/// <summary>
	/// Summary description for DlCtlEditor.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class DlCtlEditor : ResultsView, ILteEditor
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The host fills the control and holds _dlCtlEditor as its Child. Both are created in
		/// InitializeComponent, so the constructor's event wiring must follow that call.
		/// </summary>
		private System.Windows.Forms.Integration.ElementHost _elementHost;
		private LteDlCtlEditor _dlCtlEditor;		

		public DlCtlEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            _dlCtlEditor.IsRunningInGlacier = false;
			// OkCancel and PropertyChanged are re-raised with this control as sender, while
			// FocusChanged keeps the hosted editor's context.
			_dlCtlEditor.PropertyChanged += OnPropertyChanged;
            _dlCtlEditor.FocusChanged += OnFocusChanged;
            _dlCtlEditor.OkCancel += OnOkCancel;
		}

        public event FocusChangedEventHandler FocusChanged;
        public event OkCancelEventHandler OkCancel;
        private void OnOkCancel(object sender, bool cancel)
        {
            if (OkCancel != null)
                OkCancel(this, cancel);
        }

        private void OnFocusChanged(object context, string property)
        {
            if (FocusChanged != null)
                FocusChanged(context, property);
        }

        /// <summary>
        /// Reads and writes go directly to the hosted editor; nothing is cached here.
        /// </summary>
        public DemodLTE Description
        {
            get { return _dlCtlEditor.Description; }
            set { _dlCtlEditor.Description = value; }
        }

        public void SetInitialFocus()
        {
            _dlCtlEditor.SetInitialFocus();
        }

        public void SetFocus(object context, string path)
        {
            _dlCtlEditor.SetFocus(context, path);
        }

        public string DebugFocus { get { return _dlCtlEditor.DebugFocus; }}

        public int ReleaseTabIndex
        {
            get { return _dlCtlEditor.ReleaseTabIndex; }
            set { _dlCtlEditor.ReleaseTabIndex = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        // when user push F2 Demod Ctl key again, we need a way to get the last state (property/focus)
        public void RestoreFocus()
        {
            _dlCtlEditor.RestoreFocus();
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agilent.SA.Measurements.Lte.DlCtlEditor));
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._dlCtlEditor = new Agilent.Vsa.LTE.LteDlCtlEditor();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // _elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(727, 375);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._dlCtlEditor;
            this.Controls.Add(this._elementHost);
            // 
            // DlCtlEditor
            // 
            this.Name = "DlCtlEditor";
            this.Size = new System.Drawing.Size(723, 494);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion    
	}
}
