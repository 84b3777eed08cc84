using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.GmskPfer
{
	[System.ComponentModel.DesignerCategory("")]
	public class PferDataBitsView : ResultsView
    {
		private IDataDictionary m_data;
		private System.ComponentModel.IContainer components;
		private PferViewContainer _viewContainer;
		#region Constructor / destructor
		public PferDataBitsView(IDataDictionary data, PferViewContainer viewContainer)
		{
			_viewContainer = viewContainer;
			m_data = data;
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			AssignResultControls();

			// Override the assigned names by default view names
			Name = "Data Bits";
		}

		public PferDataBitsResultControl ResultMetricsControl
		{
			// The result control is stored in the shared view container, not in this view, so
			// other views using that container see the same instance.
			get { return _viewContainer.ResultMetricsControl; }
			set { _viewContainer.ResultMetricsControl = value; }
		}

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
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PferDataBitsView));
			this.ResultMetricsControl = new PferDataBitsResultControl(m_data);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();					//Initialize the docking.
			this._dockingManager.SetEnableDocking(this.ResultMetricsControl, true);							//Enable docking.
			this.SuspendLayout();
			// 
			// _dockingManager (from ResultsView)
			//
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			// 
			// ResultMetricsControl
			// 
			this.Controls.Add(this.ResultMetricsControl);
			this.Name = "PferDataBitsView";
			this.Size = new System.Drawing.Size(840, 608);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);

		}

		
		private void AssignResultControls()
		{
			// Registers the control and makes it the current window; this must run after
			// InitializeComponent has created it.
			AddWindow(ResultMetricsControl);
			CurrentWindow = ResultMetricsControl;
		}
		#endregion

		#region IResource Members

		public void PrepareResources()
		{
		}
		public void ReleaseResources()
		{
		}

		#endregion

    }
}
