/*
 * Reuses the inherited display panel and only sets its own help context, assigned after
 * base.AddKeys() so it replaces any value set there.
 */
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;


namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	internal class CdpCdma2kDisplayPanelInfo : DisplayPanelInfo
	{
		public CdpCdma2kDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theMeasView)
			: base(data, theMeasView)
		{
		}

		protected override void AddKeys()
		{
			base.AddKeys();
			HelpContext = 26216;
		}
	}
}
