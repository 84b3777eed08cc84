/*
 * Hosts the slot EVM, frequency error and peak CDE result controls as docked windows in one
 * results view, and exposes their graphs as a group. The controls live in a RhoWcdmaViewContainer
 * rather than in fields here. Every control property reads and writes through _viewContainer, so
 * the container must be set before InitializeComponent assigns the controls. The private
 * constructor stores the container first, then builds and docks the controls and registers them
 * with AddWindow. The public three-argument constructor chains to it before attaching the
 * measurement and the parent display.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Agilent.SA.Vsa;
using Agilent.SA.Vsa.SpectrumAnalyzer;
using Agilent.SA.Application.Controls;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.QpskEvm;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.WcdmaRho;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Summary description for SlotCdeView.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class SlotCdeView : ResultsView, IGraphContainer
	{
		private IEvmViewContainer m_ParentDisplay;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Backing store for the control and measurement properties below; those properties
		/// dereference it on every get and set.
		/// </summary>
		private RhoWcdmaViewContainer _viewContainer;

		public SlotCdeView() : this(null)
		{
		}

		private SlotCdeView(RhoWcdmaViewContainer viewContainer) : base()
		{
			_viewContainer = viewContainer;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Runs after InitializeComponent, because these properties read back the controls it
            // placed in the container.
            AddWindow(SlotEvmResultControl);
            AddWindow(SlotFreqResultControl);
            AddWindow(SlotCdeResultControl);
            this.CurrentWindow = SlotEvmResultControl;
		}

	    /// <summary>
	    /// Chains to the container constructor, so _viewContainer is set before InitializeComponent
	    /// runs, and the result control properties it touches read through the given
	    /// container.
	    /// </summary>
	    public SlotCdeView(IEvmMeasurement theMeasSlotCdeView, IEvmViewContainer theView, RhoWcdmaViewContainer viewContainer)
            : this(viewContainer)
	    {
	        _viewContainer = viewContainer;
	        this.ParentMeasSlotCdeView = theMeasSlotCdeView;
            // The parent display is kept only in this view, while the measurement above goes into
            // the shared container.
            m_ParentDisplay = theView;
	    }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SlotCdeView));
			this.SlotEvmResultControl = new Agilent.SA.Measurements.WcdmaRho.SlotEvmResultControl();
			this.SlotFreqResultControl = new Agilent.SA.Measurements.WcdmaRho.SlotFreqResultControl();
			this.SlotCdeResultControl = new Agilent.SA.Measurements.WcdmaRho.SlotCdeResultControl();


			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			// 
			// SlotEvmResultControl
			// 
			this._dockingManager.SetDockLabel(this.SlotEvmResultControl, "EVM Result Control");
			// 
			// SlotFreqResultControl
			// 
			this._dockingManager.SetDockLabel(this.SlotFreqResultControl, "Slot Freq Error Result Control");
			// 
			// SlotCdeResultControl
			// 
			this._dockingManager.SetDockLabel(this.SlotCdeResultControl, "Slot CDE Result Control");
            // 
			// SlotEvmResultControl
			// 
			this.SlotEvmResultControl.AllowDrop = true;
			this.SlotEvmResultControl.BackColor = System.Drawing.Color.Black;
			this.SlotEvmResultControl.Caption = "";
			this.SlotEvmResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.SlotEvmResultControl, true);
			this.SlotEvmResultControl.Location = new System.Drawing.Point(1, 21);
			this.SlotEvmResultControl.Name = "m_SlotEvmResultControl";
			this.SlotEvmResultControl.ParentDisplay = null;
			this.SlotEvmResultControl.ParentMeas = null;
			this.SlotEvmResultControl.ResultName = "EVM Result Control";
			this.SlotEvmResultControl.Size = new System.Drawing.Size(766, 168);
			this.SlotEvmResultControl.TabIndex = 0;
			// 
			// SlotFreqResultControl
			// 
			this.SlotFreqResultControl.AllowDrop = true;
			this.SlotFreqResultControl.BackColor = System.Drawing.Color.Black;
			this.SlotFreqResultControl.Caption = "";
			this.SlotFreqResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.SlotFreqResultControl, true);
			this.SlotFreqResultControl.Location = new System.Drawing.Point(1, 21);
			this.SlotFreqResultControl.Name = "m_SlotFreqResultControl";
			this.SlotFreqResultControl.ParentDisplay = null;
			this.SlotFreqResultControl.ParentMeas = null;
			this.SlotFreqResultControl.ResultName = "Slot Freq Error Result Control";
			this.SlotFreqResultControl.Size = new System.Drawing.Size(766, 168);
			this.SlotFreqResultControl.TabIndex = 0;
			// 
			// SlotCdeResultControl
			// 
			this.SlotCdeResultControl.AllowDrop = true;
			this.SlotCdeResultControl.BackColor = System.Drawing.Color.Black;
			this.SlotCdeResultControl.Caption = "";
			this.SlotCdeResultControl.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this.SlotCdeResultControl, true);
			this.SlotCdeResultControl.Location = new System.Drawing.Point(1, 21);
			this.SlotCdeResultControl.Name = "m_SlotCdeResultControl";
			this.SlotCdeResultControl.ParentDisplay = null;
			this.SlotCdeResultControl.ParentMeas = null;
			this.SlotCdeResultControl.ResultName = "Slot CDE Result Control";
			this.SlotCdeResultControl.Size = new System.Drawing.Size(766, 168);
			this.SlotCdeResultControl.TabIndex = 0;
			// 
			// SlotCdeView
			// 
			this.Name = "SlotCdeView";
			this.Size = new System.Drawing.Size(768, 504);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}
		#endregion

        #region IGraphContainer Members

        public ArrayList Graphs
        {
            get
            {
                // A new list is built on each read, always in the order EVM, frequency error, CDE.
                ArrayList graphs = new ArrayList();
                graphs.Add(DisplayUtilities.GetGraph(this.SlotEvmResultControl));
                graphs.Add(DisplayUtilities.GetGraph(this.SlotFreqResultControl));
                graphs.Add(DisplayUtilities.GetGraph(this.SlotCdeResultControl));

                return graphs;
            }
        }

        #endregion

        #region Paths to ViewContainer

        /// <summary>
        /// Setting replaces the control in the container, so any other holder of the same container
        /// sees the new one.
        /// </summary>
        public SlotEvmResultControl SlotEvmResultControl
        {
            get { return _viewContainer.SlotEvmResultControl; }
            set { _viewContainer.SlotEvmResultControl = value; }
        }

        public SlotFreqResultControl SlotFreqResultControl
        {
            get { return _viewContainer.SlotFreqResultControl; }
            set { _viewContainer.SlotFreqResultControl = value; }
        }

        public SlotCdeResultControl SlotCdeResultControl
        {
            get { return _viewContainer.SlotCdeResultControl; }
            set { _viewContainer.SlotCdeResultControl = value; }
        }

        public IEvmMeasurement ParentMeasSlotCdeView
        {
            get { return _viewContainer.ParentMeasSlotCdeView; }
            set { _viewContainer.ParentMeasSlotCdeView = value; }
        }

        #endregion
  
	}
}
