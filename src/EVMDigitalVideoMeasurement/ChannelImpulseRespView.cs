using Agilent.SA.Infrastructure;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using System.ComponentModel;



namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategoryAttribute("")]
    public class ChannelImpulseRespView : ResultsView
    {


        private System.ComponentModel.IContainer components = null;

        private AmpvsTimeControl m_AmpvsTimeControl;

        /// <summary>
        /// Reference to the parent measurement
        /// </summary>
        private Agilent.SA.Application.IMeasurement m_ParentMeas;


        /// <summary>
        /// Reference to the container, for access to the choose trace dialog
        /// </summary>
        private EVMDigitalVideoViewContainer m_ParentDisplay;


        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="parent">EVMDigital Measurement reference</param>
        public ChannelImpulseRespView(IMeasurement parent, EVMDigitalVideoViewContainer display)
            : base()
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // This must stay after the two assignments above, because the chart control is created
            // from m_ParentMeas and m_ParentDisplay.
            AssignResultControls();

        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the disposing path, so nothing is touched
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region WinForms Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()

        {

            this.components = new System.ComponentModel.Container();
            
            return;
            
      
        }







        #endregion







        #region Activate/Inactivate measurement view

        /// <summary>
        /// Activate control on measurement.
        /// </summary>
        protected override void Activate()
        {
            // The base view is activated before the chart, and the same order is used on
            // deactivation.
            base.Activate();
            m_AmpvsTimeControl.ControlActivate();
        }


        /// <summary>
        /// Inactivate control on measurement.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_AmpvsTimeControl.ControlInactivate();
        }

        #endregion

        #region Display System

        /// <summary>
        /// Assigns each ResultsControl to a WindowStateInfo class and then calls AddWindow()
        /// </summary>
        private void AssignResultControls()
        {
            // The control is built from the parent measurement and display, so the constructor
            // must store both before this method runs. Activate, InActivate, DrawResults and
            // ReleaseResources use this field without a null check, so it must be set during
            // construction.
            m_AmpvsTimeControl = new AmpvsTimeControl(m_ParentMeas, m_ParentDisplay);

            // initialize this *before* setting layout stream
            System.ComponentModel.ComponentResourceManager loadLayoutResources = new System.ComponentModel.ComponentResourceManager(typeof(TPSDecodingView));
        
            // Suppress screen updates so the display won't flicker when
            // laying out the docking panels.
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // Layout stays suspended while the docking layout stream is applied and the chart is
            // added, so the view lays out once when it resumes.
            this.SuspendLayout();
            
            // Specify the layout of the child controls in the form
            this._dockingManager.DockLayoutStream = (System.IO.MemoryStream)loadLayoutResources.GetObject("_dockingManager.DockLayoutStream");
           
            //
            // AmpvsTimeControl
            //
            this.m_AmpvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_AmpvsTimeControl.Location = new System.Drawing.Point(-3, -3);
            this.m_AmpvsTimeControl.Name = "m_DigitalVideoDecodingResultsMetrics";
            this.m_AmpvsTimeControl.TabIndex = 0;
            // Fill docking makes the chart cover the whole view, so the Location above has no
            // effect once the view lays out.
            this.m_AmpvsTimeControl.Dock = DockStyle.Fill;

            this.Controls.Add(this.m_AmpvsTimeControl);
           
            this.Name = "AmpvsTimeControl";
            this.Size = new System.Drawing.Size(857, 541);
            
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            // Passing false leaves the pending layout to run later instead of forcing it here.
            this.ResumeLayout(false);
            // Add all the result controls to the measurement
            base.AddWindow(m_AmpvsTimeControl);
            // The chart is registered with AddWindow first and then made current, so the current
            // window is always one the base view already holds.
            this.CurrentWindow = m_AmpvsTimeControl;
        }

     


        /// <summary>
        /// Gets the AmpVsTime control
        /// </summary>
        /// <value>The AmpvsTime results control</value>
        public AmpvsTimeControl AmpvsTimeControl 
        {
            get { return m_AmpvsTimeControl; }
        }


        /// <summary>
        /// Draws the Results
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }


        /// <summary>
        /// Draws the Results
        /// </summary>
        /// <param name="refresh">If true a full screen refresh is done</param>
        public void DrawResults(bool refresh)
        {
            // With false nothing is drawn at all.
            if (refresh)
            {
                m_AmpvsTimeControl.DrawResults();
            }   
        }




        /// <summary>
        /// Releases all result view resources.
        /// </summary>
        public void ReleaseResources()
        {
            // This frees only the chart's result resources. The view and its container stay alive
            // until Dispose is called.
            m_AmpvsTimeControl.ReleaseResources();
        }

               #endregion
    }

}
