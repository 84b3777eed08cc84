/*
 * A results view that shows WiMAX OFDMA measurement data in two dockable windows: a power-vs-time
 * waveform control and a power-vs-spectrum control. The measurement constructor first builds both
 * controls through the designer code. It then binds each one to the measurement and display, gives
 * each a window order, registers both with the base view and selects the waveform window. Drawing,
 * activation, deactivation and resource release are passed on to both controls.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using System.ComponentModel;
using Agilent.SA.Vsa;
using Agilent.SA.Data;
using Agilent.SA.Measurements.CoreMeasurement;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]
    public class OfdmaSpectrumResultView : ResultsView
    {
        /// <summary>
        /// The values equal the NextWindowOrder given to each control in the constructor, so 0 is
        /// the waveform window and 1 is the spectrum window.
        /// </summary>
        public enum WindowTypeEnum
        {
            PowerVsTime = 0,
            PowerVsSpectrum
        }
        /// <summary>
        /// Casts the base class's SelectedWindow straight to the enum; any number other than 0 or 1
        /// gives an unnamed enum value without error.
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            get
            {
                return (WindowTypeEnum) SelectedWindow;
            }
        }
        public OfdmaSpectrumResultControl SpectrumResultControl
        {
            get
            {
                return (m_OfdmaSpectrumResultControl);
            }

        }
        public OfdmaWaveformResultControl WaveformResultControl
        {
            get
            {
                return (m_OfdmaWaveformResultControl);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so both controls exist before they are bound
        /// here.
        /// </summary>
        public OfdmaSpectrumResultView(IMeasurement meas, IMeasurementViewContainer display)
            : this()
        {
            this.m_OfdmaWaveformResultControl.ParentMeas = meas;
            this.m_OfdmaWaveformResultControl.ParentDisplay = display;
            this.m_OfdmaWaveformResultControl.NextWindowOrder = (int) WindowTypeEnum.PowerVsTime;

            this.m_OfdmaSpectrumResultControl.ParentMeas = meas;
            this.m_OfdmaSpectrumResultControl.ParentDisplay = display;
            this.m_OfdmaSpectrumResultControl.NextWindowOrder = (int) WindowTypeEnum.PowerVsSpectrum;

            // The waveform window is added before the spectrum window, following their orders 0
            // and 1.
            base.AddWindow(m_OfdmaWaveformResultControl);
            base.AddWindow(m_OfdmaSpectrumResultControl);

            this.CurrentWindow = m_OfdmaWaveformResultControl;
        }
	public OfdmaSpectrumResultView() 
        {
            InitializeComponent();
        }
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

        public void ReleaseResources()
        {
            this.m_OfdmaWaveformResultControl.ReleaseResources();
            this.m_OfdmaSpectrumResultControl.ReleaseResources();
        }

        #region Variables

        private OfdmaWaveformResultControl m_OfdmaWaveformResultControl;
        private OfdmaSpectrumResultControl m_OfdmaSpectrumResultControl;

        private System.ComponentModel.IContainer components;

        #endregion Variables

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OfdmaSpectrumResultView));
            this.m_OfdmaWaveformResultControl = new OfdmaWaveformResultControl();
            this.m_OfdmaSpectrumResultControl = new OfdmaSpectrumResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            //
            // _dockingManager
            //
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_OfdmaWaveformResultControl, "WaveformResultControl");
            this._dockingManager.SetDockLabel(this.m_OfdmaSpectrumResultControl, "OfdmaSpectrumResultControl");
            //
            // m_OfdmaWaveformResultControl
            //
            this.m_OfdmaWaveformResultControl.AllowDrop = true;
            this.m_OfdmaWaveformResultControl.BackColor = System.Drawing.Color.Black;
            this.m_OfdmaWaveformResultControl.Caption = "";
            this.m_OfdmaWaveformResultControl.DefaultMetrics = null;
            this.m_OfdmaWaveformResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_OfdmaWaveformResultControl, true);
            this.m_OfdmaWaveformResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_OfdmaWaveformResultControl.Name = "m_OfdmaWaveformResultControl";
            this.m_OfdmaWaveformResultControl.ParentDisplay = null;
            this.m_OfdmaWaveformResultControl.ParentMeas = null;
            this.m_OfdmaWaveformResultControl.ResultName = "WaveformResultControl";
            this.m_OfdmaWaveformResultControl.Size = new System.Drawing.Size(822, 216);
            this.m_OfdmaWaveformResultControl.TabIndex = 0;
            //  
            // m_OfdmaSpectrumResultControl
            //
            this.m_OfdmaSpectrumResultControl.Caption = "";
            this.m_OfdmaSpectrumResultControl.DefaultMetrics = null;
            this.m_OfdmaSpectrumResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_OfdmaSpectrumResultControl, true);
            this.m_OfdmaSpectrumResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_OfdmaSpectrumResultControl.Name = "m_OfdmaSpectrumResultControl";
            this.m_OfdmaSpectrumResultControl.NextWindowOrder = 1;
            this.m_OfdmaSpectrumResultControl.ParentDisplay = null;
            this.m_OfdmaSpectrumResultControl.ParentMeas = null;
            this.m_OfdmaSpectrumResultControl.ResultName = "OfdmaSpectrumResultControl";
            this.m_OfdmaSpectrumResultControl.Size = new System.Drawing.Size(822, 216);
            this.m_OfdmaSpectrumResultControl.TabIndex = 1;
            //  
            // OfdmaSpectrumResultView
            //
            this.Name = "OfdmaSpectrumResultView";
            this.Size = new System.Drawing.Size(824, 480);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();


        }
	#endregion
        /// <summary>
        /// The spectrum control draws first, then the waveform control.
        /// </summary>
        public void DrawResults()
        {
            m_OfdmaSpectrumResultControl.DrawResults();
            m_OfdmaWaveformResultControl.DrawResults();
        }

        protected override void Activate()
        {
            // The base view is activated before its child controls, and InActivate below keeps the
            // same order.
            base.Activate();

            m_OfdmaSpectrumResultControl.ControlActivate();
            m_OfdmaWaveformResultControl.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();

            m_OfdmaSpectrumResultControl.ControlInactivate();
            m_OfdmaWaveformResultControl.ControlInactivate();
        }

    }

}
