/*
 * Shows channel frequency response as three stacked result panes: amplitude, phase and group delay
 * versus frequency. The constructor stores the measurement and display, then builds the three
 * controls with both and places them in the base view's top, center and bottom slots. Activation,
 * inactivation, drawing and resource release each pass to all three controls in that same order.
 * WindowFocus turns the base view's selected window number into a pane enum value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Agilent.SA.Measurements.T2EVMMeasurement;
using Agilent.SA.Measurements.T2EVMMeasurement.Resources;

using GpsaTypes = Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa;
using FPData = Agilent.SA.FrameworkPresentation.FPData;
using FPBase = Agilent.SA.FrameworkPresentation.FPBase;
using Agilent.SA.Vsa.T2EVM;
using Agilent.SA.Measurements.Data2;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
	/// Summary description for ChannelFreqResponseView
	/// </summary>
   [System.ComponentModel.DesignerCategory("")]
   public class ChannelFreqResponseView : Application.Controls.TripleHorzResultView
	{
      /// <summary>
      /// Created empty in InitializeComponent and disposed in Dispose when disposing is true.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private AmpvsFreqControl m_AmpvsFreqControl;
      private PhasevsFreqControl m_PhasevsFreqControl;
      private GroupDelayvsFreqControl m_GroupDelayvsFreqControl;
      /// <summary>
      /// Kept only so AssignResultControls can pass it, with the display, to each pane control.
      /// </summary>
      private Application.IMeasurement m_ParentMeas;
      private T2EVMViewContainer m_ParentDisplay;

      //--------------------------------------------------------------------------
      /// <summary>
      /// Constructor
      /// </summary>
      // Constructor
      //--------------------------------------------------------------------------
      public ChannelFreqResponseView(Application.IMeasurement parent, T2EVMViewContainer display)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

         m_ParentMeas = parent;
         m_ParentDisplay = display;

         // Must run after the two fields above are set, because each control is built from them
         // and would otherwise receive null.
         AssignResultControls();
		}

      //--------------------------------------------------------------------------

      /// <summary>
      /// InitializeComponent
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // When disposing is false, only the base cleanup runs and the container is left alone.
         if (disposing && (components != null))
         {
            components.Dispose();
         }

         base.Dispose(disposing);
      }


      /// <summary>
      /// Activate Controll received.
      /// </summary>
      protected override void Activate()
      {
         // The base view activates first, then each pane control is notified in top, center,
         // bottom order.
         base.Activate();

         m_AmpvsFreqControl.ControlActivate();
         m_PhasevsFreqControl.ControlActivate();
         m_GroupDelayvsFreqControl.ControlActivate();
      }

      /// <summary>
      /// Inactivate Controll received.
      /// </summary>
      protected override void InActivate()
      {
         // Mirrors Activate: the base view goes first, then the controls in the same order.
         base.InActivate();

         m_AmpvsFreqControl.ControlInactivate();
         m_PhasevsFreqControl.ControlInactivate();
         m_GroupDelayvsFreqControl.ControlInactivate();
      }

      //--------------------------------------------------------------------------
      /// <summary>
      /// AssignResultControls
      /// </summary>
      private void AssignResultControls()
      {
         // Every call to this method builds new controls and replaces the earlier ones, so it
         // should run only once, from the constructor.
         m_AmpvsFreqControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
         m_PhasevsFreqControl = new PhasevsFreqControl(m_ParentMeas, m_ParentDisplay);
         m_GroupDelayvsFreqControl = new GroupDelayvsFreqControl(m_ParentMeas, m_ParentDisplay);

         // The slot order sets the on-screen stacking, and the amplitude pane starts as the
         // current window.
         TopResult = m_AmpvsFreqControl;
         CenterResult = m_PhasevsFreqControl;
         BottomResult = m_GroupDelayvsFreqControl;
         CurrentWindow = m_AmpvsFreqControl;
      }

      //--------------------------------------------------------------------------
      /// <summary>
      /// WindowFocus
      /// </summary>
      public ChannelFreqResponseWindowTypeEnum WindowFocus
      {
         // The enum value is one less than SelectedWindow, so SelectedWindow 1 gives enum value 0.
         // The cast does no range check, so an out-of-range number yields an undefined enum value
         // rather than an exception.
         get { return (ChannelFreqResponseWindowTypeEnum)(SelectedWindow - 1); }
      }

      //--------------------------------------------------------------------------
      /// <summary>
      /// AmpvsFreqControl
      /// </summary>
      public AmpvsFreqControl AmpvsFreqControl => m_AmpvsFreqControl;

      //--------------------------------------------------------------------------
      /// <summary>
      /// PhasevsFreqControl
      /// </summary>
      public PhasevsFreqControl PhasevsFreqControl => m_PhasevsFreqControl;

      //--------------------------------------------------------------------------
      /// <summary>
      /// GroupDelayvsFreqControl
      /// </summary>
      public GroupDelayvsFreqControl GroupDelayvsFreqControl => m_GroupDelayvsFreqControl;

      //--------------------------------------------------------------------------
      /// <summary>
      /// DrawResults
      /// </summary>
      public void DrawResults()
      {
         // Redraws all three panes on every call, with no check of which one has focus.
         m_AmpvsFreqControl.DrawResults();
         m_PhasevsFreqControl.DrawResults();
         m_GroupDelayvsFreqControl.DrawResults();
      }

      //--------------------------------------------------------------------------
      /// <summary>
      /// PrepareResources
      /// </summary>
      public void PrepareResources()
      {
      }

      //--------------------------------------------------------------------------
      /// <summary>
      /// ReleaseResources
      /// </summary>
      public void ReleaseResources()
      {
         // Forwards the release to each pane control in the same top, center, bottom order.
         m_AmpvsFreqControl.ReleaseResources();
         m_PhasevsFreqControl.ReleaseResources();
         m_GroupDelayvsFreqControl.ReleaseResources();
      }
   }
}
