/*
 * Builds a four-pane results view for a T2 EVM measurement. It creates four result controls, each
 * given the parent measurement and display container, and places them in the upper-left,
 * upper-right, lower-left and lower-right panes of the base quad view. Activation, inactivation
 * and redraw calls on the view are passed on to all four controls in that same pane order. The
 * constructor must store the parent references before calling AssignResultControls, because every
 * control is built from them.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    [System.ComponentModel.DesignerCategory( "" )]
    public class QuadView : QuadResultsView
    {
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;    
        
        #region members

			//UL
			private MERvsCarrierControl m_MERvsCarrierControl;

			//UR
			private PLPLocationControl m_PLPConfigControl;

			//LL
			private PolarResultControl m_PolarResultControl;

			//LR
			private QuadResultMetrics m_QuadResultMetrics;

            private IMeasurement m_ParentMeas;
            private T2EVMViewContainer m_ParentDisplay;

        #endregion

        #region constructors

        public QuadView( IMeasurement parent, T2EVMViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Must follow the two assignments above, since each control's constructor receives
            // m_ParentMeas and m_ParentDisplay and would otherwise get null.
            AssignResultControls();

        }

        #endregion

        #region Private methods

            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                }

            protected override void Dispose( bool disposing )
            {
                // Contained components are disposed only on an explicit Dispose, not from a
                // finalizer; the base class is disposed in both cases.
                if( disposing && components != null )
                {
                    components.Dispose();
                }
                base.Dispose( disposing );
            }

            protected override void Activate()
            {
                base.Activate ();

				m_MERvsCarrierControl.ControlActivate();
				m_PLPConfigControl.ControlActivate();
				m_PolarResultControl.ControlActivate();
				m_QuadResultMetrics.ControlActivate();
            }

            protected override void InActivate()
            {
                base.InActivate ();

				m_MERvsCarrierControl.ControlInactivate();
				m_PLPConfigControl.ControlInactivate();
				m_PolarResultControl.ControlInactivate();
				m_QuadResultMetrics.ControlInactivate();
            }

            private void AssignResultControls()
            {
                m_MERvsCarrierControl = new MERvsCarrierControl(m_ParentMeas, m_ParentDisplay);
                m_PLPConfigControl = new PLPLocationControl(m_ParentMeas, m_ParentDisplay);
                // Only the polar control also gets a reference back to this view.
                m_PolarResultControl = new PolarResultControl(m_ParentMeas, m_ParentDisplay, this);
                m_QuadResultMetrics = new QuadResultMetrics(m_ParentMeas, m_ParentDisplay);

                LeftTopResult = m_MERvsCarrierControl;
                RightTopResult = m_PLPConfigControl;
                LeftBottomResult = m_PolarResultControl;
                RightBottomResult = m_QuadResultMetrics;

                //the following line must be after above controls are created
                CurrentWindow = m_MERvsCarrierControl;
            }

        #endregion

        #region Public methods  


		#region Public Properties

			public QuadWindowTypeEnum WindowFocus
			{
				get
				{
					// SelectedWindow is shifted down by one, so a value of 1 maps to enum value 0
					// and 2 maps to 1; the cast does not check that the result is a defined enum
					// member.
					return (QuadWindowTypeEnum)(SelectedWindow - 1);
				}
			}	

			public MERvsCarrierControl MERvsCarrierControl
			{
				get { return m_MERvsCarrierControl; }
			}

			public PLPLocationControl PLPConfigControl
			{
				get { return m_PLPConfigControl; }
			}

			public PolarResultControl PolarResultControl
			{
				get { return m_PolarResultControl; }
			}

			public QuadResultMetrics QuadResultMetrics
			{
				get { return m_QuadResultMetrics; }
			}

		#endregion

		#region Implementation Methods

			/// <summary>
			/// Redraws every pane in the same upper-left to lower-right order used by Activate and
			/// InActivate.
			/// </summary>
			public void DrawResults()
			{
				m_MERvsCarrierControl.DrawResults();
				m_PLPConfigControl.DrawResults();
				m_PolarResultControl.DrawResults();
				m_QuadResultMetrics.DrawResults();
			}

            public void PrepareResources()
            {
            }

            public void ReleaseResources()
            {
				m_MERvsCarrierControl.ReleaseResources();
				m_PolarResultControl.ReleaseResources();
            }

		#endregion

		#endregion


    }
}
