using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using Agilent.SA.Application;
using System.Drawing;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph.Results.Understanding;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Results view for for SAM all parameters view.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SAMParameterView : ResultsView
    {
        private System.ComponentModel.IContainer components = null;
        private SAMParameterResultControl m_parameterResultControl;

        #region Constructor
        public SAMParameterView( IDataDictionary data, SAMManager manager )
        {
            InitializeComponent();
                        
            // The result control is created with the same data and manager as the view, so
            // selection and values stay with that instrument's data.
            m_parameterResultControl = new SAMParameterResultControl( data, manager );                        
            this.Controls.Add(m_parameterResultControl);
            m_parameterResultControl.Dock = DockStyle.Fill;                                        
            
            // The control is registered as a window so the Window menu can bring it up; it also
            // becomes the current window.
            this.AddWindow(m_parameterResultControl);//Add window so that the Window menu can bring this window     
            this.CurrentWindow = m_parameterResultControl;            
        }

        /// <summary>
        /// The view of a measurement's own settings and summary manager.
        /// </summary>
        public SAMParameterView(IMeasurement meas)
            : this(meas.DataDictionary, (SAMManager)((dynamic)meas).SAMManager)
        {
        }
#endregion //Constructor

        /// <summary>
        /// clean event handlers
        /// </summary>
        protected override void InActivate()
        {
            // The soft panel's handlers are cleared when the view is deactivated, so the panel no
            // longer drives this grid while it is hidden.
            SAMParamViewSoftPanel.ClearEventHandlers();            
        }             
        
        #region Properties
        public SAMParameterResultControl ResultControl
        {
            get
            {
                return m_parameterResultControl;
            }
        }

        #endregion //Properties

        #region Clean up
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
        #endregion

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion //Designer generated code
    }
}
