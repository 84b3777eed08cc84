/*
 * Rebinds the base X-scale panel's keys to the RF envelope X-axis parameters of this PvT
 * measurement: reference position, reference value, auto-scaling and scale per division. Each key
 * gets its own help context. An absent or wrongly typed dictionary entry leaves that key's binding
 * null.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.TdPvT
{
	internal class TdscdmaPvTXScalePanelInfo : Measurements.XScalePanelInfo
	{
		public TdscdmaPvTXScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dict) : base(dict)
		{
			_refPosition.SelectedEnumParameter = dict.SafeGet("PVT_XRefPosition_RfEnv") as Keysight.SA.Data.IEnumParameter;
			_refPosition.HelpContext = 26464;
			_refValue.SelectedDataParameter = dict.SafeGet("PVT_XRefLevel_RfEnv") as Keysight.SA.Data.ITimeParameter;
			_refValue.HelpContext = 26462;
			_autoScaling.SelectedBooleanParameter = dict.SafeGet("PVT_XAutoScale_RfEnv") as Keysight.SA.Data.IBooleanParameter;
			_autoScaling.HelpContext = 26465;
			_scalePerDiv.SelectedDataParameter = dict.SafeGet("PVT_XScalePerDiv_RfEnv") as Keysight.SA.Data.ITimeParameter;
			_scalePerDiv.HelpContext = 26463;
			HelpContext = 26461;
		}
	}
}
