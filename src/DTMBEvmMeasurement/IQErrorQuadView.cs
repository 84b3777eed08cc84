/*
 * Lays out four result controls in a quad view: subcarrier MER at top left, spectrum at top right,
 * the polar I/Q graph at bottom left and peak metrics at bottom right. The controls are created
 * once in the constructor. Activate and InActivate first call the base class, then forward to each
 * control's ControlActivate or ControlInactivate. DrawResults fans a redraw out to all four
 * controls, and properties expose each control and the focused window.
 */
namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Utils;


    [DesignerCategory("Code")]
    public class IQErrorQuadView : QuadResultsView
    {

        private IContainer components = null;

        SubcarrierMERControl m_SubcarrierMERControl;
        SpectrumControl m_SpectrumControl;
        IqPolarGraphResult m_PolarResultControl;
        PeakMetrics m_PeakMetrics;

        IMeasurement m_ParentMeas = null;
        DTMBEvmViewContainer m_ParentDisplay = null;

        public IQErrorQuadView(IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Has to run after the parent fields are set, because every control is built from
            // m_ParentMeas and m_ParentDisplay.
            AssignResultControls();
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Subscribes all four controls to their data-dictionary events once the base activation
        /// has finished.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_SubcarrierMERControl.ControlActivate();
            m_SpectrumControl.ControlActivate();
            m_PolarResultControl.ControlActivate();
            m_PeakMetrics.ControlActivate();
        }
        /// <summary>
        /// Mirrors Activate, so each control releases the listeners it added and frees trace memory
        /// while the view is inactive.
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            m_SubcarrierMERControl.ControlInactivate();
            m_SpectrumControl.ControlInactivate();
            m_PolarResultControl.ControlInactivate();
            m_PeakMetrics.ControlInactivate();
        }

        private void AssignResultControls()
        {
            this.m_SubcarrierMERControl = new SubcarrierMERControl(this.m_ParentMeas, this.m_ParentDisplay);
            this.m_SpectrumControl = new SpectrumControl(this.m_ParentMeas, this.m_ParentDisplay);
            // Only the polar control is also given this view as its results view.
            this.m_PolarResultControl = new IqPolarGraphResult(this.m_ParentMeas, this.m_ParentDisplay, this);
            this.m_PeakMetrics = new PeakMetrics(this.m_ParentMeas, this.m_ParentDisplay);
            this.LeftTopResult = m_SubcarrierMERControl;
            this.RightTopResult = m_SpectrumControl;
            this.LeftBottomResult = m_PolarResultControl;
            this.RightBottomResult = m_PeakMetrics;
            // The MER control starts as the current window.
            this.CurrentWindow = m_SubcarrierMERControl;
        }

        public IqErrorQuadWindowTypeEnum WindowFocus
        {
            get
            {
                // SelectedWindow is one-based, so subtracting 1 maps window 1 to enum value 0,
                // window 2 to 1, and so on.
                return (IqErrorQuadWindowTypeEnum)(this.SelectedWindow - 1);
            }
        }
        public SubcarrierMERControl SubcarrierMERControl
        {
            get
            {
                return this.m_SubcarrierMERControl;
            }
        }
        public SpectrumControl SpectrumControl
        {
            get
            {
                return this.m_SpectrumControl;
            }
        }
        public IqPolarGraphResult PolarResultControl
        {
            get
            {
                return this.m_PolarResultControl;
            }
        }
        public PeakMetrics PeakMetrics
        {
            get
            {
                return this.m_PeakMetrics;
            }
        }

        public void DrawResults()
        {
            // The parameterless overload always forces a redraw.
            DrawResults(true);
        }

        /// <summary>
        /// With refresh false the call does nothing. With true, all four controls redraw in a fixed
        /// order.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // force views to redraw
            if (refresh)
            {
                m_SubcarrierMERControl.DrawResults();
                m_SpectrumControl.DrawResults();
                m_PolarResultControl.DrawResults();
                m_PeakMetrics.DrawResults();
            }
        }

    }
}
