/*
 * Arranges four result controls of the measurement in a two-by-two layout: subcarrier MER at top
 * left, LCH configuration at top right, constellation at bottom left and numeric results at bottom
 * right. The constructor creates the designer container, stores the parent measurement and
 * display, and then builds the four controls from those two references. Activate and InActivate
 * run the base step first and then forward to each control. DrawResults redraws all four when
 * refresh is requested.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Ag = Agilent.SA.Types;
using IData = Agilent.SA.InstInterfaces;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Summary description for QuadView.
    /// </summary>
    [DesignerCategory("")]
    public class QuadView : Agilent.SA.Application.Controls.QuadResultsView
    {
        private System.ComponentModel.IContainer components;
        private QuadSubcarrierMERControl m_SubcarrierMERControl;
        private QuadLCHConfigControl  m_LCHConfigControl;
        private QuadConstellationControl m_PolarResultControl;
        private QuadNumericControl m_NumericControl;

        private IMeasurement m_ParentMeas;
        private CMMBEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// The parent references must be stored before AssignResultControls runs, because each
        /// child control is built from them; in the reverse order the children would receive nulls.
        /// </summary>
        public QuadView(IMeasurement parent, CMMBEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
			m_ParentDisplay = display;
            this.AssignResultControls();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
  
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

         
        #region Implement ResultNotifier Templates

        /// <summary>
        /// The four controls exist from construction onward, so activation can forward to them
        /// directly after the base view has activated.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_SubcarrierMERControl.ControlActivate();
            m_LCHConfigControl.ControlActivate();
            m_PolarResultControl.ControlActivate();
            m_NumericControl.ControlActivate();
            
        }
        
        protected override void InActivate()
        {
            base.InActivate();
            m_SubcarrierMERControl.ControlInactivate();
            m_LCHConfigControl.ControlInactivate();
            m_PolarResultControl.ControlInactivate();
            m_NumericControl.ControlInactivate();
        }
        #endregion

        private void AssignResultControls()
        {
            m_SubcarrierMERControl = new QuadSubcarrierMERControl(m_ParentMeas,
                                                                         m_ParentDisplay);
            m_LCHConfigControl = new QuadLCHConfigControl(m_ParentMeas,
                                                                  m_ParentDisplay);
            // Only the constellation control also receives this view as an extra argument.
            m_PolarResultControl = new QuadConstellationControl(m_ParentMeas, m_ParentDisplay, this);
            m_NumericControl = new QuadNumericControl(m_ParentMeas, m_ParentDisplay);

            //set quad view base class control props
            this.LeftTopResult = m_SubcarrierMERControl;
            this.RightTopResult = m_LCHConfigControl;
            this.LeftBottomResult = m_PolarResultControl;
            this.RightBottomResult = m_NumericControl;

            // set base class props to graph window type
            this.CurrentWindow = m_SubcarrierMERControl;
        }

        /// <summary>
        /// The cast binds before the subtraction, and an enum minus an int is still that enum, so
        /// selected window 1 maps to the enum member with value 0.
        /// </summary>
        public QuadWindowTypeEnum WindowFocus
        {
            get{return (QuadWindowTypeEnum)this.SelectedWindow-1;}
        }

        public QuadSubcarrierMERControl SubcarrierMERControl
        {
            get
            {
                return m_SubcarrierMERControl;
            }
        }

        public QuadLCHConfigControl LCHConfigControl
        {
            get
            {
                return m_LCHConfigControl;
            }
        }

        public void DrawResults()
        {
            this.DrawResults(true);
        }

        /// <summary>
        /// With refresh false nothing is drawn, and the parameterless overload always passes true.
        /// The LCH configuration is drawn first and subcarrier MER last.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // Update results only when Enable is set to true.
            if (refresh)
            {
                //now draw results.
                m_LCHConfigControl.DrawResults();
                m_PolarResultControl.DrawResults();
                m_NumericControl.DrawResults();
                m_SubcarrierMERControl.DrawResults();
            }
        }
    }
}
