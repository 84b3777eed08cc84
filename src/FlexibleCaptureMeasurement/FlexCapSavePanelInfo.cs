/*
 * Adapts the Save panel so that its sequence key opens FlexCapSaveSequencePanel with its own help
 * context, and hides and disables the trace key.
 */
using Agilent.SA.Application;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Parameters;
using Keysight.SA.Data;
using Agilent.SA.Services.Data;
using Agilent.SA.Types;

using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	public class FlexCapSavePanelInfo : SavePanelInfo
	{
		public FlexCapSavePanelInfo(IDataDictionary dic)
			: base(dic)
		{

			_sequence.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapSaveSequencePanel));

			_sequence.HelpContext = 3636;

			_trace.Visible = false;
			_trace.Enabled = false;

		}

	}
}
