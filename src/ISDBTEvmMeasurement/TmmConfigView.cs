using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph;

using Agilent.SA.Graph.ISDBTUtilities;


namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    ///<summary> 
    /// The C# example view.
    /// This creates the display in the center of the 
    /// _measurement bar.  
    /// </summary>
    [DesignerCategory("")]
    public class TmmConfigView : ResultsView
    {
        #region construction & destruction

        ///<summary>
        ///The constructor for the view
        ///</summary>
        public TmmConfigView(Agilent.SA.Application.IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // The parent fields are set before InitializeComponent because it passes them to the
            // metrics control's constructor.
            m_parentMeas = parent;
            m_parentDisplay = display;
            InitializeComponent();
            
            // The metrics control is registered as the view's only window and made current, so it
            // receives the drawing.
            AddWindow( m_TmmConfigMetrics );        //create the view

            CurrentWindow = m_TmmConfigMetrics;
            
        }
        #endregion
        #region GPSA Design support
        ///<summary>
        ///This method is necessary for GPSA windows.
        ///</summary>
        private void InitializeComponent()
        {
            m_TmmConfigMetrics = new TmmConfigMetrics(m_parentMeas,
                                        (IMeasurementViewContainer)m_parentDisplay,
                                        (IResultsView)this,
                                        ((IDataContainer)m_parentMeas).DataDictionary);
                    
            m_TmmConfigMetrics.BackColor = System.Drawing.SystemColors.ControlText;

            m_TmmConfigMetrics.Location = new System.Drawing.Point(-3, -3);
            m_TmmConfigMetrics.Name = "m_TmmConfigMetrics";
            m_TmmConfigMetrics.TabIndex = 0;
            m_TmmConfigMetrics.Dock = System.Windows.Forms.DockStyle.Fill;

            
            this.Controls.Add(m_TmmConfigMetrics);
            this.Name = "TMCCDecodingView";
            this.Size = new Size(860, 600);
            this.ResumeLayout(false);
        }

        ///<summary>
        /// Clean up any resources being used.
        /// this method is from the designer properties
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Add code to execute when this view is activated
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Subscribes the metrics control to super segment and dirty marker changes. This must
            // pair with InActivate so handlers do not pile up.
            m_TmmConfigMetrics.ControlActivate();
        }

        /// <summary>
        /// Add code to execute when this view is no longer the active view
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            // Removes the handlers added on activation, so parameter changes stop redrawing this
            // control while it is inactive.
            m_TmmConfigMetrics.ControlInactivate();
        }
        /// <summary>
        /// Forces the results to be drawn.  This will usually be called
        /// by the Measurement.
        /// </summary>
        public void DrawResults()
        {
            // Only forwards the call. Visibility, colours and the segment map are all decided in
            // the metrics control.
            m_TmmConfigMetrics.DrawResults();
        }
        #region Private Members
        private System.ComponentModel.IContainer components;
        private TmmConfigMetrics m_TmmConfigMetrics;

        private Agilent.SA.Application.IMeasurement m_parentMeas;           // The parent measurement.
        private ISDBTEvmViewContainer m_parentDisplay;                 // this is the view container for this class.
        #endregion			//end private members-------------------------------------------



    }
}
