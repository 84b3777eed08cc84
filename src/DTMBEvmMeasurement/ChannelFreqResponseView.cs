/*
 * Shows three result controls, for amplitude, phase and group delay versus frequency, stacked in
 * the three panes of its horizontal base view. The constructor stores the measurement and display
 * container, then builds the controls from them and places them top, center and bottom. Activate
 * and InActivate pass the view's lifecycle on to all three controls after the base call, and
 * DrawResults asks each control to redraw. WindowFocus turns the selected pane into an enum value.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.FrameworkInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.DifferentialVectors;
using Agilent.SA.Vsa.DisplayAPI;
using Agilent.SA.Vsa.DraggableMarkerLabel;
using Agilent.SA.Vsa.GraphLib;
using Agilent.SA.Vsa.InternalDSP;
using Agilent.SA.Vsa.ResultControls;
using Agilent.SA.Vsa.VectorSignalAnalysis;
using Agilent.TMFramework.FormattedData;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.MeasData;
using Agilent.TMFramework.UserInterface;
using Agilent.TMFramework.UserInterface.Controls;
using Agilent.TMFramework.UserInterface.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	/// <summary>
	/// Summary description for ChannelFreqResponseView.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ChannelFreqResponseView : TripleHorzResultView
    {
		#region Private Data

        private System.ComponentModel.IContainer components;

        private AmpvsFreqControl m_AmpvsFreqControl;
        private PhasevsFreqControl m_PhasevsFreqControl;
        private GroupDelayvsFreqControl m_GroupDelayvsFreqControl;
        private IMeasurement m_ParentMeas = null;
        private DTMBEvmViewContainer m_ParentDisplay = null;

      
#endregion

		#region Construction
		/// <summary>
		/// The parent and display must be stored before AssignResultControls runs, because each
		/// control is built from these two fields; in the other order the controls would receive
		/// nulls.
		/// </summary>
		public ChannelFreqResponseView(IMeasurement parent, DTMBEvmViewContainer display)
		{
		    InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose call, while the base class is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion 

        #region Public Functions

        protected override void Activate()
        {
            // The base view activates first, then the controls follow in top, center, bottom
            // order.
            base.Activate();
            // Activate result controls here.
            m_AmpvsFreqControl.ControlActivate();
            m_PhasevsFreqControl.ControlActivate();
            m_GroupDelayvsFreqControl.ControlActivate();
        }

        protected override void InActivate()
        {
            // Mirrors Activate: the base view goes inactive first, then each of the three controls
            // in the same order.
            base.InActivate();
            // InActivate result controls here.
            m_AmpvsFreqControl.ControlInactivate();
            m_PhasevsFreqControl.ControlInactivate();
            m_GroupDelayvsFreqControl.ControlInactivate();
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Called once, from the constructor, so the controls and their pane assignments last for
        /// the life of the view.
        /// </summary>
        private void AssignResultControls()
        {
            m_AmpvsFreqControl= new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_PhasevsFreqControl = new PhasevsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_GroupDelayvsFreqControl = new GroupDelayvsFreqControl(m_ParentMeas, m_ParentDisplay);

            TopResult = m_AmpvsFreqControl;
            CenterResult = m_PhasevsFreqControl;
            BottomResult = m_GroupDelayvsFreqControl;

            // The amplitude pane starts as the current window and keeps focus until another pane
            // is selected.
            CurrentWindow = m_AmpvsFreqControl;
        }

        #endregion
		
        #region Properties
        public ChannelFreqResponseWindowTypeEnum WindowFocus
        {
            // SelectedWindow is offset by one from the enum, so a SelectedWindow of 1 gives the
            // enum member whose value is 0.
            get { return (ChannelFreqResponseWindowTypeEnum)(SelectedWindow-1); }
        }
            
        public AmpvsFreqControl AmpvsFreqControl
        {
            get { return m_AmpvsFreqControl; }
        }

        public PhasevsFreqControl PhasevsFreqControl
        {
            get { return m_PhasevsFreqControl; }
        }

        public GroupDelayvsFreqControl GroupDelayvsFreqControl
        {
            get { return m_GroupDelayvsFreqControl; }
        }
        #endregion


        public void DrawResults()
        {
            // Always passes true, so every call redraws all three controls.
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            // With refresh false the call draws nothing.
            if (refresh)
            {
                m_AmpvsFreqControl.DrawResults();
                m_PhasevsFreqControl.DrawResults();
                m_GroupDelayvsFreqControl.DrawResults();
            }
        }

    }
}
