namespace Agilent.SA.Measurements.PowerStep
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Resources;

    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    internal class PhaseErrorView : ResultsView
    {
        protected Agilent.SA.Application.Controls.ResultControl _topView;
        protected Agilent.SA.Application.Controls.ResultControl _bottomView;

        protected System.Windows.Forms.Control _topResult;
        protected System.Windows.Forms.Control _bottomResult;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private PowerStepMeas           m_parentMeas;
        private IDataDictionary         m_data;
        private IBooleanParameter       m_phaseTableUpdateNeeded;

        private PowerStepViewContainer _viewContainer;

        /// <summary>
        /// constructor for before Application.Run
        /// </summary>
        internal PhaseErrorView()
        {
            InitializeComponent();
        }// PhaseErrorView constructor


        /// <summary>
        /// constructor for during measurement
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="viewContainer"></param>
        internal PhaseErrorView(Agilent.SA.Application.IMeasurement theMeas, PowerStepViewContainer viewContainer)
        {
            _viewContainer = viewContainer;

            // viewName is the instance variable within the ViewControl base class.
            // viewName is used to set the dictionary key for this view's visible property
            ViewName = NameStringDisplay.PhaseErrorView;

            m_parentMeas = theMeas as PowerStepMeas;

            InitializeComponent();
            AddControls();
            base.AddWindow(_topView);
            base.AddWindow(_bottomView);
            base.CurrentWindow = _topView;

            PhaseErrTraceWindow.Initialize(m_parentMeas);
            PhaseErrTextWindow.Initialize(m_parentMeas);
            InitializeDataObjects();
        }// PhaseErrorView constructor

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PhaseErrorView));
            this._topView = new Agilent.SA.Application.Controls.ResultControl();
            this._bottomView = new Agilent.SA.Application.Controls.ResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            //
            this._dockingManager.SetEnableDocking(this._topView, true);
            // 
            // _topView
            // 
            this._topView.Location = new System.Drawing.Point(1, 20);
            this._topView.Name = "_topView";
            this._topView.NextWindowOrder = 1;
            this._topView.Size = new System.Drawing.Size(894, 343);
            this._topView.TabIndex = 0;
            //
            // _dockingManager
            //
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            // 
            // _bottomView
            // 
            this._bottomView.Location = new System.Drawing.Point(1, 20);
            this._bottomView.Name = "_bottomView";
            this._bottomView.NextWindowOrder = 2;
            this._bottomView.Size = new System.Drawing.Size(894, 243);
            this._bottomView.TabIndex = 1;
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // _dockingManager
            // 
            this._dockingManager.SetDockLabel(this._topView, "_topView");
            this._dockingManager.SetDockIcon(this._topView, -1);
            this._dockingManager.SetFloatOnly(this._topView, false);
            this._dockingManager.SetAutoHideOnLoad(this._topView, false);
            this._dockingManager.SetHiddenOnLoad(this._topView, false);
            // 
            // _dockingManager
            // 
            this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
            this._dockingManager.SetDockIcon(this._bottomView, -1);
            this._dockingManager.SetFloatOnly(this._bottomView, false);
            this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
            this._dockingManager.SetHiddenOnLoad(this._bottomView, false);
            // 
            // PhaseErrorView
            // 
            this.Name = "PhaseErrorView";
            this.Size = new System.Drawing.Size(896, 632);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }// InitializeComponent

        #endregion

        private void InitializeDataObjects()
        {
            IDataContainer container = m_parentMeas;
            m_data = container.DataDictionary;
            m_phaseTableUpdateNeeded = m_data.SafeGet<IBooleanParameter>("Phase Table Update Needed");
        }
        /// <summary>
        /// AddControls()
        /// </summary>
        private void AddControls()
        {
            //-----------------------------------------------//
            // Create top result container and set it visible
            //-----------------------------------------------//
            PhaseErrTraceWindow = new PhaseErrTraceResult();
            PhaseErrTextWindow = new PhaseErrTextResult();

            this.SuspendLayout();

            // Assign _topResult here in case user is allowed to switch textWindow and TraceWindow later.
            _topResult = PhaseErrTraceWindow;
            _topView.Clear();

            _topResult.Dock = DockStyle.Fill;
            this._topView.Controls.Add(_topResult);
            this.ResumeLayout();

            // propagate layout configurations to the ResultControl
            ResultControl rc = _topResult as ResultControl;
            if (rc != null)
            {
                _topView.DefaultGraph = rc.DefaultGraph;
            }
            //--------------------------------------------------//
            // Create bottom result container and set it visible
            //--------------------------------------------------//

            this.SuspendLayout();

            // Assign _bottomResult here in case user is allowed to switch textWindow and TraceWindow later.
            _bottomResult = PhaseErrTextWindow;
            _bottomView.Clear();

            _bottomResult.Dock = DockStyle.Fill;
            this._bottomView.Controls.Add(_bottomResult);
            this.ResumeLayout();

            // propagate layout configurations to the ResultControl
            rc = _bottomResult as ResultControl;
            if (rc != null)
            {
                _bottomView.DefaultMetrics = rc.DefaultMetrics;
            }
        }// AddControls

        public PhaseErrTraceResult PhaseErrTraceWindow
        {
            get { return this._viewContainer.PhaseErrTraceWindow; }
            set { this._viewContainer.PhaseErrTraceWindow = value; }
        }

        public PhaseErrTextResult PhaseErrTextWindow
        {
            get { return this._viewContainer.PhaseErrTextWindow; }
            set { this._viewContainer.PhaseErrTextWindow = value; }
        }
        
        public void PrepareResources()
        {
        }
    }// PhaseErrorView class
}// namespace Agilent.SA.Measurements.PowerStep
