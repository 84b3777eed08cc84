using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Split view with burst summary information in the top pane and the decoded signal fields in
    /// the bottom pane.
    /// </summary>
    [DesignerCategory("")]
    public class AxBurstInfoView : DualHorzResultView, IGraphContainer
    {

        #region // Member Variables

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private WlanBurstInfoControl m_WlanBurstInfoControl;
        private AxHELSigControl m_HELSigCOntrol;
        Agilent.SA.Application.IMeasurement m_ParentMeas;
        Agilent.SA.InstInterfaces.IDataDictionary m_data;
        #endregion // Member Variables

        #region // Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AxBurstInfoView(Agilent.SA.Application.IMeasurement parent)
            : base()
        {
            // The measurement and its data dictionary must be stored before InitializeComponent,
            // because the child controls are constructed from m_ParentMeas there.
            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;
            InitializeComponent();
            AssignResultControls();
        }

        #endregion // Constructors

        #region // Public Methods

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


        #endregion // Public Methods

        #region // Designer-generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            //
            // WlanBurstInfoControl
            //
            this.m_WlanBurstInfoControl = new WlanBurstInfoControl(m_ParentMeas);
            this.m_WlanBurstInfoControl.Caption = "";
            this.m_WlanBurstInfoControl.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_WlanBurstInfoControl.Location = new System.Drawing.Point(0, 0);
            this.m_WlanBurstInfoControl.Name = "Burst Info Control";
            this.m_WlanBurstInfoControl.NextWindowOrder = 1;
            this.m_WlanBurstInfoControl.ResultName = "Burst Info Control";
            this.m_WlanBurstInfoControl.Size = new System.Drawing.Size(750, 302);
            this.m_WlanBurstInfoControl.TabIndex = 0;
            //
            // HELSigControl
            //
            this.m_HELSigCOntrol = new AxHELSigControl(m_ParentMeas);
            this.m_HELSigCOntrol.Caption = "";
            this.m_HELSigCOntrol.DesiredSize = new System.Drawing.Size(120, 100);
            this.m_HELSigCOntrol.Location = new System.Drawing.Point(0, 0);
            this.m_HELSigCOntrol.Name = "HELSigControl";
            this.m_HELSigCOntrol.NextWindowOrder = 2;
            this.m_HELSigCOntrol.ResultName = "HELSigControl";
            this.m_HELSigCOntrol.Size = new System.Drawing.Size(750, 302);
            this.m_HELSigCOntrol.TabIndex = 1;
            //
            // AxBurstInfoView
            //
            this.Name = "AxBurstInfoView";
            this.Size = new System.Drawing.Size(882, 440);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        #endregion // Designer-generated Code

        #region // Helper Functions

        void AssignResultControls(){

            this.TopResult = this.m_WlanBurstInfoControl;
            this.BottomResult = this.m_HELSigCOntrol;
            
            // Both panes get the same background so the split view looks like one surface.
            m_WlanBurstInfoControl.BackColor = System.Drawing.SystemColors.ControlText;
            m_HELSigCOntrol.BackColor = System.Drawing.SystemColors.ControlText;

            m_WlanBurstInfoControl.Dock = DockStyle.Fill;

            // The bottom pane, which holds the signal fields, is given the smaller share of the
            // height.
            base.Proportion = Agilent.SA.Application.Controls.DualHorzResultView.WindowProportion.WindowPropBottomSmaller;
            this.CurrentWindow = m_WlanBurstInfoControl;
        }
        #endregion // Helper Functions

        #region Methods

        /// <summary>
        /// This method specifies any behavior that should be performed when the view should become the active view.  
        /// This simply involves adding parameters to the view's EventConnectionManager for parameters that are shared by the view and the measurement.
        /// EventConnectionManager parameters are automatically connected while the view is active.
        /// </summary>
        protected override void Activate()
        {
            // The base view is activated first, then each child control subscribes to its own
            // parameters.
            base.Activate();
            m_WlanBurstInfoControl.ControlActivate();
            m_HELSigCOntrol.ControlActivate();
        }

        /// <summary>
        /// This method specifies any behavior that should be performed when the view becomes inactive.  
        /// Typically, this simply involves removing the measurement parameters from the view's EventConnectionManager.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_WlanBurstInfoControl.ControlInactivate();
            m_HELSigCOntrol.ControlInactivate();
        }

        /// <summary>
        /// Implementation of the DrawResults() method which is called by the measurement when the view should be updating.
        /// </summary>
        public void DrawResults()
        {
            // Each child refreshes itself, and results are drawn top pane first.
            m_WlanBurstInfoControl.DrawResults();
            m_HELSigCOntrol.DrawResults();
        }

        #endregion

        #region IGraphContainer Members

        /// <summary>
        /// Always returns a new empty list, so this view exposes no graphs through IGraphContainer.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {
                ArrayList l = new ArrayList();
                return l;
            }
        }

        #endregion

        #region Interface Methods
        public WlanBurstInfoControl WlanBurstInfoControl
        {
            get
            {
                return this.m_WlanBurstInfoControl;
            }
        }
        public AxHELSigControl HELSigControl
        {
            get
            {
                return this.m_HELSigCOntrol;
            }
        }
        #endregion

    }
}
