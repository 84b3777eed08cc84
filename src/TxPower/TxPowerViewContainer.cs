using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// Base view container of the transmit power screens: the measurement bar that a mode's container
    /// sets up, the RF envelope graph and result lines, and the Tx power panels behind the hard keys. A mode's
    /// container passes its MeasMode and replaces the keys it handles in its own way.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public abstract class TxPowerViewContainer : MeasurementViewContainer
    {
        protected CommonMeasBar m_measBar;
        protected IMeasurement m_parentMeas;
        private readonly MeasMode m_measMode;
        private RfEnvelopeTraceResult m_traceResult;
        private RfEnvelopeTextResult m_textResult;
        private MarkerUIHandler m_markerHandler;

        protected TxPowerViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode)
            : base(theMeas, parentView)
        {
            m_parentMeas = theMeas;
            m_measMode = measMode;
            InitializeMeasBar();

            UseSplitterLayout();
            m_traceResult = new RfEnvelopeTraceResult(measMode);
            m_traceResult.Name = m_traceResult.ResultName = "m_RfEnvelopeTraceResult";
            m_traceResult.Initialize(theMeas);
            m_textResult = new RfEnvelopeTextResult(EventConnectionManager, measMode);
            m_textResult.Name = m_textResult.ResultName = "m_RfEnvelopeTextResult";
            m_textResult.Initialize(theMeas);
            AddLayout("TxPower", LayoutType.Splitter, new List<Control> { m_traceResult, m_textResult });
            ActiveLayout("TxPower");
            m_markerHandler = new MarkerUIHandler((TxPowerMeas)theMeas, this);
            SetSize();
            IsDynamic = true;
        }

        /// <summary>The RF envelope graph, where the markers stand.</summary>
        public Agilent.SA.Graph.TxPowerGraph RfEnvelopeGraph
        {
            get { return m_traceResult.m_RfEnvelopeTraceGraph; }
        }

        /// <summary>Creates the mode's measurement bar and makes it the container's MeasurementBar.</summary>
        protected abstract void InitializeMeasBar();

        private IDataDictionary Data
        {
            get { return ((IDataContainer)m_parentMeas).DataDictionary; }
        }

        protected override void SetSize()
        {
            // The RF envelope takes two thirds of the height, the result lines the rest.
            int height = ViewClientSize.Height * 2 / 3;
            if (m_traceResult != null)
                m_traceResult.DesiredSize = new System.Drawing.Size(ViewClientSize.Width, height);
            if (m_textResult != null)
                m_textResult.DesiredSize = new System.Drawing.Size(ViewClientSize.Width, ViewClientSize.Height - height);
            SizeLayout();
        }

        protected override void DrawResults()
        {
            m_traceResult.UpdateResults();
            m_markerHandler.UpdateMarkers();
            m_textResult.UpdateResults();
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { this }));
        }

        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepControlPanelInfo), new object[] { Data, m_measMode }));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TxPowerViewDisplayPanelInfo), new object[] { Data, this }));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleRfEnvPanelInfo)));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TxPAmplitudeYScalePanelInfo), new object[] { this, m_measMode }));
        }
    }
}
