/*
 * Reuses the shared sync type panel, setting each of the DPCCH, PRACH message and E-DPCCH keys'
 * Click to return to the previous panel.
 */
using Agilent.SA.InstInterfaces;
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	internal class CdpSyncTypeMsPanelInfo : SyncTypeMsPanelInfo
	{
		public CdpSyncTypeMsPanelInfo(IDataDictionary data)
			: base(data)
		{
			KeyDpcch.Click = delegate
			{
				Previous();
			};
			KeyPrachMessage.Click = delegate
			{
				Previous();
			};
			KeyEDpcch.Click = delegate
			{
				Previous();
			};
		}
	}
}
