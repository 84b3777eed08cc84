/*
 * Shows spectral flatness results in three stacked panes: absolute flatness on top, differential
 * flatness in the center, and a metrics table at the bottom. The bottom pane holds either the
 * normal or the zoomed metrics control, depending on zoom state. All four controls are created
 * once, all receive the same parent measurement and display container, and activation is forwarded
 * to each of them. Zooming, setting the current window and moving to the next window all run
 * SwitchBottomResult. That method swaps the bottom control only while focus is on the bottom pane,
 * then redraws the control it now shows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.Resources;
using AppCommon;
using Keysight.SCPI.WiMaxOFDMA.Rx;
using AppGui;
using Agilent.SA.Data;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public partial class SpectralFlatnessView : TripleHorzResultView
    {
        /// <summary>
        /// WindowTypeEnum
        /// This enum defines the active window on the measurement GUI.
        /// </summary>
        public enum WindowTypeEnum
        {
            AbsFlatness,
            DiffFlatness,
            ResultsFlatness,          
        }       

        // -------- Member variables
        AbsoluteSpectralFlatnessControl m_AbsSpecFlatnessControl;
        DifferencialSpectralFlatnessControl m_DiffSpecFlatnessControl;
        SpectralFlatnessResultMetricsControl m_SpecFlatnessResultControl;
        SpectralFlatnessResultMetricsZoomedControl m_SpecFlatnessZoomedResultControl;
      
        IMeasurement m_ParentMeas;
        WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;

        /// Main UI Constructor
        public SpectralFlatnessView(IMeasurement parent,WimaxOfdmaModAnalysisViewContainer display)
            : base()
        {
            this.InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;

            // Must run after both parent fields are set, because every control is built from them,
            // and before the next lines, which read m_SpecFlatnessResultControl.
            AssignResultControls();
            
            // The bottom pane has no default graph, only the metrics of the non-zoomed result
            // control.
            _bottomView.DefaultGraph = null;
            _bottomView.DefaultMetrics = m_SpecFlatnessResultControl.ResultMetrics;
           
        }

        public void ReleaseResources()
        {
            // Forwards release to the absolute and differential flatness controls.
            m_AbsSpecFlatnessControl.ReleaseResources();
            m_DiffSpecFlatnessControl.ReleaseResources();           
        }

        protected override void Activate()
        {
            base.Activate();

            m_AbsSpecFlatnessControl.ControlActivate();
            m_DiffSpecFlatnessControl.ControlActivate();
            m_SpecFlatnessResultControl.ControlActivate();
            m_SpecFlatnessZoomedResultControl.ControlActivate();       
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_AbsSpecFlatnessControl.ControlInActivate();
            m_DiffSpecFlatnessControl.ControlInactivate();            
            m_SpecFlatnessResultControl.ControlInactivate();
            m_SpecFlatnessZoomedResultControl.ControlInactivate();          
        }

        /// Re-draw the Result View
        public void DrawResults()
        {
            // update the Result controls
            m_AbsSpecFlatnessControl.DrawResults();
            m_DiffSpecFlatnessControl.DrawResults();

            // Both graph panes always redraw; when zoomed, the zoomed metrics redraw only while
            // they hold focus, otherwise the normal metrics redraw.
            if (this._zoomedIn)
            {
                if (this.CurrentWindow == m_SpecFlatnessZoomedResultControl)
                    m_SpecFlatnessZoomedResultControl.DrawResults();
            }
            else
            {
                m_SpecFlatnessResultControl.DrawResults();
            }
            

        }

        public WindowTypeEnum WindowFocus
        {
            get
            {
                // Relies on SelectedWindow counting from 1 and on the enum's order: 1 gives
                // AbsFlatness and 3 gives ResultsFlatness.
                return (WindowTypeEnum)(this.SelectedWindow - 1);
            }
        }

        private void AssignResultControls()
        {
            m_AbsSpecFlatnessControl = new AbsoluteSpectralFlatnessControl(m_ParentMeas,m_ParentDisplay);
            m_DiffSpecFlatnessControl = new DifferencialSpectralFlatnessControl(m_ParentMeas,m_ParentDisplay);      
            m_SpecFlatnessResultControl = new SpectralFlatnessResultMetricsControl(m_ParentMeas, m_ParentDisplay);
            m_SpecFlatnessZoomedResultControl = new SpectralFlatnessResultMetricsZoomedControl(m_ParentMeas, m_ParentDisplay);

            TopResult = m_AbsSpecFlatnessControl;
            CenterResult = m_DiffSpecFlatnessControl;
            
            // The bottom control is chosen from the zoom state at construction time.
            if (this._zoomedIn)
                BottomResult = m_SpecFlatnessZoomedResultControl;
            else
                BottomResult = m_SpecFlatnessResultControl;

            // Goes through the overridden setter, so SwitchBottomResult runs, but the top control
            // is not the bottom pane and nothing is swapped.
            CurrentWindow = m_AbsSpecFlatnessControl;                          
        }

        public AbsoluteSpectralFlatnessControl AbsFlatnessControl
        {
            get
            {
                return m_AbsSpecFlatnessControl;
            }
        }

        public DifferencialSpectralFlatnessControl DiffFlatnessControl
        {
            get
            {
                return m_DiffSpecFlatnessControl;
            }
        }

        public override void Zoom(bool val)
        {
            // val is passed directly, so the swap follows the requested zoom state rather than the
            // value of _zoomedIn.
            this  .SwitchBottomResult(val);
            base.Zoom(val);

        }
        public override IResultControl CurrentWindow
        {
            set
            {
                base.CurrentWindow = value;
                // If focus has just moved onto the bottom pane, this makes sure that pane shows
                // the control matching the zoom state.
                this.SwitchBottomResult(this._zoomedIn);
            }
            get
            {
                return base.CurrentWindow;
            }
        }

        protected override void DoNextWindow()
        {
            base.DoNextWindow();
            // Moving focus onto the bottom pane needs the same check as setting CurrentWindow
            // directly.
            this.SwitchBottomResult(this._zoomedIn);

        }

        private void SwitchBottomResult(bool val)
        {
            // When focus is on the top or center pane, the bottom control is left as it is.
            if (this.CurrentWindow.Equals(this.BottomResult))
            {
                if (val)
                {
                    this.BottomResult = m_SpecFlatnessZoomedResultControl;
                    // Sets base.CurrentWindow rather than this.CurrentWindow, because the
                    // overridden setter would call SwitchBottomResult again.
                    base.CurrentWindow = this.BottomResult as IResultControl; 
                    m_SpecFlatnessZoomedResultControl.DrawResults();
                }
                else
                {
                    this.BottomResult = m_SpecFlatnessResultControl;
                    base.CurrentWindow = this.BottomResult as IResultControl; 
                    m_SpecFlatnessResultControl.DrawResults();
                }
               
            }

        }


    }
}
