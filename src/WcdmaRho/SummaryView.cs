/*
 * Hosts one SummaryResultControl as the single docked window of a results view. The parameterless
 * constructor creates the control through the SummaryResultControl property and registers it as
 * the current window; at that point no view container exists, so the setter stores the control
 * only. The two-argument constructor then records the container, assigns the same control again so
 * the setter forwards it to the container, and attaches the measurement.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Forms.Design;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.WcdmaRho
{
	#region class SummaryTableView
	/// <summary>
	/// Summary of measurement results and miscellaneous information
	/// </summary>
    [DesignerCategory("")]
    public class SummaryView : ResultsView
    {
        private IContainer components = null;

        private RhoWcdmaMeasurement m_ParentMeas = null;
        private RhoWcdmaViewContainer _viewContainer;
        private SummaryResultControl m_SummaryResultControl;

        #region Constructor
        /// <summary>
        /// The view container is still unset here, so the control is held by the view and
        /// handed to the container once the container is known.
        /// </summary>
        public SummaryView()
        {
            InitializeComponent();
            // Order matters
            AddWindow(this.SummaryResultControl);
            this.CurrentWindow = this.SummaryResultControl;
        }
        
        public SummaryView( RhoWcdmaMeasurement theMeas, RhoWcdmaViewContainer viewContainer) : this() 
        {
            _viewContainer = viewContainer;
            // The same instance is assigned again; only now is _viewContainer non-null, so the
            // container receives it.
            this.SummaryResultControl = m_SummaryResultControl;
            m_ParentMeas = theMeas;
            // This setter runs SetParentMeas, which binds the control to the measurement's data
            // parameters.
            this.SummaryResultControl.ParentMeas = theMeas;
        }
        #endregion
        protected override void Dispose( bool disposing ) 
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region VSDesignerRegion
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SummaryView));
            this.SummaryResultControl = new Agilent.SA.Measurements.WcdmaRho.SummaryResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.SummaryResultControl, "SummaryResultControl");
            //
            // m_SummaryResultControl
            //
            this.SummaryResultControl.Caption = "";
            this.SummaryResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.SummaryResultControl, true);
            this.SummaryResultControl.Location = new System.Drawing.Point(1, 21);
            this.SummaryResultControl.Name = "m_SummaryResultControl";
            this.SummaryResultControl.ResultName = "SummaryResultControl";
            this.SummaryResultControl.Size = new System.Drawing.Size(148, 128);
            this.SummaryResultControl.TabIndex = 0;
            // 
            // SummaryView
            // 
			this.Name = "SummaryView";
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
		#endregion
        #region Public Properties
		/// <summary>
		/// The view keeps the control and passes it to the view container, so the view and the container share one instance.
		/// </summary>
		public SummaryResultControl SummaryResultControl
		{
			get { return m_SummaryResultControl; }
			set
			{
				m_SummaryResultControl = value;
				// Forwarding is skipped while no container is set, as during InitializeComponent.
				if (_viewContainer != null)
					_viewContainer.SummaryResultControl = value;
			}
		}
		#endregion
    }
    #endregion
}
