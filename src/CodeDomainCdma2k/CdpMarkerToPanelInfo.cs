/*
 * Reuses the inherited marker panel unchanged, except that it sets its help context and moves the
 * inherited MarkerDespread key to position 1 with its own help context.
 */
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;


namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	class CdpMarkerToPanelInfo : MarkerToPanelInfo
	{
		public CdpMarkerToPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			HelpContext = 26281;
			MarkerDespread.HelpContext = 26282;
			MarkerDespread.Position = 1;
		}
	}
}
