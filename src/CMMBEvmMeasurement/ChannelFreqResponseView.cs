/*
 * Shows channel frequency response as three stacked result controls for amplitude, phase and group
 * delay against frequency, placed in the top, center and bottom panes of a triple horizontal view.
 * The constructor stores the parent measurement and display first, then builds the controls from
 * them. Activate, inactivate, draw and release calls are each passed on to all three controls in
 * the same top-to-bottom order.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	[DesignerCategory("")]
	public class ChannelFreqResponseView : TripleHorzResultView
	{
		private System.ComponentModel.IContainer components;

		AmpvsFreqControl m_AmpvsFreqControl;
		PhasevsFreqControl m_PhasevsFreqControl;
		GroupDelayvsFreqControl m_GroupDelayvsFreqControl;
		
		IMeasurement m_ParentMeas;
		CMMBEvmViewContainer m_ParentDisplay;

		public ChannelFreqResponseView(IMeasurement parent, CMMBEvmViewContainer display)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_ParentMeas = parent;
			m_ParentDisplay = display;

			// Must run after both fields are set, because each control is built from m_ParentMeas
			// and m_ParentDisplay; called earlier, the controls would get null.
			AssignResultControls();
		}

		// Component designer generated code
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit dispose, not from a
			// finalizer; the base class is disposed in both cases.
			if (disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The base view activates before the three controls do.
		/// </summary>
		protected override void Activate()
		{
            base.Activate();

			m_AmpvsFreqControl.ControlActivate();
			m_PhasevsFreqControl.ControlActivate();
			m_GroupDelayvsFreqControl.ControlActivate();
		}

		protected override void InActivate()
		{
            base.InActivate();

			m_AmpvsFreqControl.ControlInactivate();
			m_PhasevsFreqControl.ControlInactivate();
			m_GroupDelayvsFreqControl.ControlInactivate();
        }

		// Assigns the result controls to the Triple view.
		private void AssignResultControls()
		{
			m_AmpvsFreqControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
			m_PhasevsFreqControl = new PhasevsFreqControl(m_ParentMeas, m_ParentDisplay);
			m_GroupDelayvsFreqControl = new GroupDelayvsFreqControl(m_ParentMeas, m_ParentDisplay);

			this.TopResult = m_AmpvsFreqControl;
			this.CenterResult = m_PhasevsFreqControl;
			this.BottomResult = m_GroupDelayvsFreqControl;

			// The amplitude pane has focus when the view is first created.
			this.CurrentWindow = m_AmpvsFreqControl;
		}

        public ChannelFreqResponseWindowTypeEnum WindowFocus
        {
            get
            {
                // SelectedWindow is treated as one-based: a SelectedWindow of 1 casts to the enum
                // member whose value is 0.
                return (ChannelFreqResponseWindowTypeEnum)(SelectedWindow - 1);
            }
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

        public void DrawResults()
        {
            DrawResults(true);
        }

        public void DrawResults(bool refresh)
        {
            // With refresh false, nothing is redrawn.
            if (refresh)
            {
                m_AmpvsFreqControl.DrawResults();
                m_PhasevsFreqControl.DrawResults();
                m_GroupDelayvsFreqControl.DrawResults();
            }
        }

        public void PrepareResources()
        {
        }

        /// <summary>
        /// The control fields stay set after release, so later calls still reach the same controls.
        /// </summary>
        public void ReleaseResources()
        {
            m_AmpvsFreqControl.ReleaseResources();
            m_PhasevsFreqControl.ReleaseResources();
            m_GroupDelayvsFreqControl.ReleaseResources();
        }
    }
}
