/*
 * Hosts a full-size metrics display showing the mean power and time slot of the I/Q measured
 * results, plus a dirty marker. The constructor builds the display, then fetches the mean power,
 * first slot, measurement offset and dirty marker parameters, and registers the display as the
 * default metrics. The dirty marker flag is watched while events are connected and is applied
 * again on activation. Result values arrive through the handlers in the partial class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Shows the mean power and time slot of the I/Q measured results.
    /// </summary>
    [DesignerCategory("")]
    public partial class IqMeasuredResultMetricsControl : ResultControl
    {
        private RhoCdma1xevIqMeasuredMetrics m_metricsResultsDisplay;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IDoubleParameter m_ScalarResults;
        private IIntParameter m_TimeSlot;
        private IIntParameter m_MeasOffset;
        protected IBooleanParameter m_ScreenAnnoOn;
        private IDataDictionary _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public IqMeasuredResultMetricsControl(IDataDictionary data) : base(data)
        {
            _data = data;
            // InitializeComponent must run before DefaultMetrics is assigned, because it creates
            // m_metricsResultsDisplay.
            InitializeComponent();
            m_ScalarResults = _data.SafeGet<IDoubleParameter>(" MeanPower ");
            m_TimeSlot = _data.SafeGet<IIntParameter>(" FirstSlotNum ");
            m_MeasOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            base.DefaultMetrics = m_metricsResultsDisplay;
        }

        /// <summary>
        /// Event Connection of Parameters and tore down in uninitialize
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // UnInitializeEvents removes this handler again.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// on activate event
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Applies the current flag on activation, so marker visibility does not wait for the
            // next change of the flag.
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Creates the metrics display docked to fill the control. Mean power starts at negative
        /// infinity until the first result update sets it. The display, the border and the control
        /// all share the same 840 by 616 size.
        /// </summary>
        private void InitializeComponent()
        {
            m_metricsResultsDisplay = new RhoCdma1xevIqMeasuredMetrics(_data);
            this.SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new Size(840, 616);
            // 
            // m_metricsResultsDisplay
            // 
            m_metricsResultsDisplay.BackColor = Color.Black;
            m_metricsResultsDisplay.CausesValidation = false;
            m_metricsResultsDisplay.Dock = DockStyle.Fill;
            m_metricsResultsDisplay.MeanPower = double.NegativeInfinity;
            m_metricsResultsDisplay.Location = new Point(0, 0);
            m_metricsResultsDisplay.Name = "IQ Measured Result Metrics";
            m_metricsResultsDisplay.Size = new Size(840, 616);
            m_metricsResultsDisplay.TabIndex = 1;
            // 
            // IqMeasuredResultMetricsControl
            // 
            this.BackColor = Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(m_metricsResultsDisplay);
            this.Name = "IqMeasuredResultMetricsControl";
            this.Size = new Size(840, 616);
            this.Controls.SetChildIndex(m_metricsResultsDisplay, 3);
            this.Controls.SetChildIndex(_border, 3);
            this.ResumeLayout(false);
        }
    }
}
