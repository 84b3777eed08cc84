/*
 * Declares an export measurement-result sub-panel that only passes the data dictionary to the base
 * class and adds no keys, title or bindings.
 */
namespace Agilent.SA.Measurements
{
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Serialize;
    using Keysight.Ccl.Api;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Types;

	public class EmiExportMeasResultPanelInfo : SoftPanelInfo
	{
        public EmiExportMeasResultPanelInfo(IDataDictionary data)
            : base(data)
        {
        }
	}
}
