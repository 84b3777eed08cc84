/*
 * Reuses the shared symbol boundary panel, giving the panel and Auto key one help context and
 * Custom another.
 */
using Agilent.SA.InstInterfaces;
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	internal class CdpSymbolBoundaryMsPanelInfo : SymbolBoundayMsPanelInfo
	{
		public CdpSymbolBoundaryMsPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			base.HelpContext = 16622;
			AutoKey.HelpContext = 16622;
			CustomKey.HelpContext = 16623;
		}
	}
}
