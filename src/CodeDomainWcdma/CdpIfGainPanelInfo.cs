/*
 * Reuses the shared IF gain panel, only setting its help contexts; High and Low gain share one.
 */
using Agilent.SA.InstInterfaces;
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	internal class CdpIfGainPanelInfo : IfGainPanelInfo
	{
		public CdpIfGainPanelInfo(IDataDictionary data)
			: base(data)
		{
			base.HelpContext = 16641;
			IfGainAuto.HelpContext = 16642;
			HighGain.HelpContext = 16643;
			LowGain.HelpContext = 16643;
		}
	}
}
