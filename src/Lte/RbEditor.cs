/*
 * Hosts the WPF LTE property editor in an ElementHost that fills this results view and exposes it
 * through ILteEditor and INotifyPropertyChanged. Commands for adding or deleting users and
 * allocations and for moving slots are one-line calls on the hosted editor. Its OkCancel and
 * PropertyChanged events are re-raised with this control as sender, and FocusChanged with the
 * editor's own context.
 */
namespace Agilent.SA.Measurements.Lte
{
	using System.Windows.Forms.Integration;

	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Settings;
	using Agilent.SA.Application;

    using Agilent.Vsa.LTE;
    using System.Windows;

    using System.ComponentModel;

	/// <summary>
	/// Summary description for RbEditor.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class RbEditor : Agilent.SA.Application.Controls.ResultsView,  INotifyPropertyChanged, ILteEditor
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Integration.ElementHost _elementHost;
        /// <summary>
        /// Created in InitializeComponent and set as the host's Child; the constructor subscribes
        /// to its events only after that call.
        /// </summary>
        private Agilent.Vsa.LTE.LtePropertyEditor _propEdit;
        #region public event stuff

        public event FocusChangedEventHandler FocusChanged;
        public event OkCancelEventHandler OkCancel;
        #endregion

        internal event RoutedEventHandler ButtonClick;
        internal event RoutedEventHandler ButtonPreviewMouseLeftButtonUp;





        #region Constructor

        public RbEditor()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this._propEdit.IsRunningInGlacier = false;

           
            // event notification... 
            _propEdit.FocusChanged += OnFocusChanged;
            _propEdit.PropertyChanged += OnPropertyChanged;
            _propEdit.OkCancel += OnOkCancel;
		}

		#endregion

        #region ILteEditor stuff

        /// <summary>
        /// Replaces the sender with this control; the cancel flag passes through unchanged.
        /// </summary>
        private void OnOkCancel(object sender, bool cancel)
        {
            if (OkCancel != null)
                OkCancel(this, cancel);
        }

        /// <summary>
        /// Unlike OnOkCancel, this passes the context and property path through exactly as
        /// received.
        /// </summary>
        private void OnFocusChanged(object context, string property)
        {
            if (FocusChanged != null)
                FocusChanged(context, property);
        }



        private void OnButton_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ButtonPreviewMouseLeftButtonUp != null)
            {
                ButtonPreviewMouseLeftButtonUp(sender, e);
            }
        }

        private void OnButton_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(sender, e);
        }

        public DemodLTE Description
        {
            get
            { return _propEdit.Description; }
            set
            { _propEdit.Description = value; }
        }

        public void SetInitialFocus()
        {
            _propEdit.SetInitialFocus();
        }

        public void SetFocus(object context, string path)
        {
            _propEdit.SetFocus(context, path);
        }

        /// <summary>
        /// Routes to the editor's dedicated user-list focus call rather than SetFocus with a path.
        /// </summary>
        public void FocusUserList()
        {
            _propEdit.SetFocusOnUserList();
        }

        public string DebugFocus { get { return _propEdit.DebugFocus; } }

        // when user push F2 Demod Ctl key again, we need a way to get the last state (property/focus)
        public void RestoreFocus()
        {
            _propEdit.RestoreFocus();
        }

        /// <summary>
        /// Adding and deleting users pass true to the hosted editor, while the allocation and slot
        /// commands take no argument.
        /// </summary>
        public void AddUser()
        {
            _propEdit.AddUser(true);
        }

        public void DeleteUser()
        {
            _propEdit.DeleteUser(true);
        }

        public void AddAllocation()
        {
            _propEdit.AddAllocation();
        }

        public void DeleteAllocation()
        {
            _propEdit.DeleteAllocation();
        }

        public void MoveSlotDown()
        {
            _propEdit.MoveSlotDown();
        }

        public void MoveSlotUp()
        {
            _propEdit.MoveSlotUp();
        }

        /// <summary>
        /// The tab index is kept only in the hosted editor; this property just forwards it.
        /// </summary>
        public int ChannelTabIndex
        {
            get { return _propEdit.ChannelTabIndex; }
            set { _propEdit.ChannelTabIndex = value; }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The local copy keeps the handler list from becoming null between the check and the
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The Conditional attribute compiles calls to this method only when DEBUG is defined.
        /// StackPanel fields are resolved by name through the hosted editor's FindName, so a name
        /// not registered there yields null and is not counted.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void VerifyPropertyEditorFields(System.Reflection.FieldInfo[] fields)
        {
            // this section checks the LteImm fields controlling the creation 
            // of the operation buttons.
            int cntrls = 0;
            int lv = 0;
           
            System.Reflection.FieldInfo[] fld = fields;
            for (int i = 0; i < fld.Length; i++)
            {
                if (fld[i].FieldType == typeof(System.Windows.Controls.StackPanel))
                {
                    System.Windows.Controls.StackPanel sp = _propEdit.FindName(fld[i].Name) as System.Windows.Controls.StackPanel;
                    if (null != sp && sp.Visibility == System.Windows.Visibility.Collapsed)
                        cntrls++;

                }
                else if (fld[i].FieldType == typeof(System.Windows.Controls.ListView))
                {
                    lv++;
                }
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agilent.SA.Measurements.Lte.RbEditor));
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._propEdit = new Agilent.Vsa.LTE.LtePropertyEditor();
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
            this._elementHost.Child = this._propEdit;
            this.Controls.Add(this._elementHost);
            // 
            // RbEditor
            // 
            this.Name = "RbEditor";
            this.Size = new System.Drawing.Size(723, 494);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion    
	}
}
