/*
 * TD-SCDMA CCDF marker UI handler that differs from its base only in where it gets the graph it
 * works on.
 */
using Agilent.SA.Application;

using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Data;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.Sa.System;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements.Ccdf
{
	public class TdscdmaCcdfMarkerUIHandler : CcdfMarkerUIHandler
	{
		public TdscdmaCcdfMarkerUIHandler(IMeasurement theMeas, CcdfViewContainer parentMeasView)
			: base(theMeas, parentMeasView)
		{
		}

		protected override void ConnectGraph()
		{
			// Throws InvalidCastException unless the view container is a TdscdmaCcdfViewContainer.
			m_ccdfGraph = ((TdscdmaCcdfViewContainer)m_ccdfViewContainer).CcdfGraphResultControl.CcdfGraph;
		}
	}
}
