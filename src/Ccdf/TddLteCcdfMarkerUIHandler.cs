/*
 * Marker handling for the TDD-LTE CCDF view, which keeps the base handler's behavior but points it
 * at the graph held by the TDD-LTE view container's result control.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Database;
using Agilent.SA.Application.GuiTask;
using Agilent.SA.Application.ViewPresentation;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.Core;
using Agilent.SA.Measurements.DataObjects;
using Agilent.SA.Measurements.PresentationCommon;
using Agilent.SA.PlatformInterfaces;
using Agilent.SA.Presentation.Options;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Ccdf
{
    /// <summary>
    /// Specal class for handling marker interactions on graph.
    /// </summary>
    public class TddLteCcdfMarkerUIHandler : CcdfMarkerUIHandler
    {
        public TddLteCcdfMarkerUIHandler(IMeasurement theMeas, CcdfViewContainer parentMeasView)
            : base(theMeas, parentMeasView)
        {

        }

        /// <summary>
        /// The view container is cast to TddLteCcdfViewContainer, so a container of any other type
        /// throws InvalidCastException here instead of leaving m_ccdfGraph unset.
        /// </summary>
        protected override void ConnectGraph()
        {
            this.m_ccdfGraph = ((TddLteCcdfViewContainer)m_ccdfViewContainer).CcdfGraphResultControl.CcdfGraph;
        }

    }
}
