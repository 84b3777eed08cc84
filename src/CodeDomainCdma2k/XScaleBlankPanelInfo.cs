using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Captures;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	//class to set up an empty softpanel 
	internal class XScaleBlankPanelInfo : BlankPanelInfo
	{
		public XScaleBlankPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
		}
	}
}
