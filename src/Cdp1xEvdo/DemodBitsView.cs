/*
 * Hosts a single demodulated bits results window inside a results view. InitializeComponent builds
 * the window from the shared data dictionary, restores the inherited docking manager's layout from
 * resources and sets the window's designer properties. The constructor then adds the window, makes
 * it current, renames the view and initializes the window. DrawResults just forwards to the
 * window.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.SA.FrameworkCore.Runtime;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.FrameworkPresentation;
	using Agilent.SA.FrameworkPresentationCommon.Scpi;
	using Agilent.SA.FrameworkPresentationCommon.Remote;
	using Agilent.SA.FrameworkPresentationCommon.Scpi.Registry.Math;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Data;
	using Agilent.SA.IO.ConfigFile;
	using Agilent.SA.Measurements.Main;
	using Agilent.SA.Measurements;
	using Agilent.SA.MeasPresentation;
	using Agilent.SA.MeasPresentationCommon.Scpi;
	using Agilent.SA.MeasPresentationCommon.Remote;
	using Agilent.SA.GpsaEngine;
	using System.Windows.Media.Animation;
	using Agilent.SA.DialogModel;
	using Agilent.SA.InstInterfaces;

	[DesignerCategory("")]
	public class DemodBitsView : ResultsView
	{
		private CdpMultiDataBits m_cdpMultiDataBits;
        private IDataDictionary _data;

		/// <summary>
		/// _data must be stored before InitializeComponent passes it to the window's constructor.
		/// The Name set here overrides the "DemodBitsView" that InitializeComponent assigns.
		/// </summary>
		public DemodBitsView( IDataDictionary data )
        {
            _data = data;
            InitializeComponent();
			this.AddWindow( m_cdpMultiDataBits );
			this.CurrentWindow = m_cdpMultiDataBits;
			this.Name = "Demod Bits View";
			m_cdpMultiDataBits.Initialize();
		}

		#region Component Designer generated code
		/// <summary>
		/// BeginInit/EndInit wrap the docking manager's setup, and SuspendLayout with
		/// ResumeLayout(false) keeps layout from running while the window is configured; false
		/// means no layout pass is forced on resume.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemodBitsView));
            this.m_cdpMultiDataBits = new CdpMultiDataBits(_data);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // m_cdpMultiDataBits
            // 
            this.m_cdpMultiDataBits.Caption = "";
            this.m_cdpMultiDataBits.DefaultGraph = null;
            this.m_cdpMultiDataBits.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_cdpMultiDataBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cdpMultiDataBits.Location = new System.Drawing.Point(0, 0);
            this.m_cdpMultiDataBits.Name = "m_cdpMultiDataBits";
            this.m_cdpMultiDataBits.ResultName = "TdCdpResultMetrics3";
            this.m_cdpMultiDataBits.Size = new System.Drawing.Size(776, 469);
            this.m_cdpMultiDataBits.TabIndex = 4;
            // 
            // DemodBitsView
            // 
            this.Controls.Add(this.m_cdpMultiDataBits);
            this.Name = "DemodBitsView";
            this.Size = new System.Drawing.Size(776, 469);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		public void DrawResults()
		{
			m_cdpMultiDataBits.DrawResults();
		}

		public CdpMultiDataBits ResultMetrics 
		{
			get { return m_cdpMultiDataBits;}
		}
	}
}
