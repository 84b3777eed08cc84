/*
 * Binds the X-scale keys of the list power step RF envelope display to their data dictionary
 * parameters and clears their help contexts.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;



namespace Agilent.SA.Measurements.ListPowerStep
{
	internal class LpstXScalePanelInfo : Agilent.SA.Measurements.XScalePanelInfo
	{
		public LpstXScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            :base(dic, constructorArgs)
		{
		}

        protected override void Initialize()
        {
            // Unlike the SafeGet calls elsewhere, these lookups use the indexer with as casts, so
            // an entry of the wrong type leaves its key bound to null.
            RefValue.SelectedDataParameter = _dataDictionary["LPS_XRefLevel_RfEnv"] as IParameter;
            ScalePerDiv.SelectedDataParameter = _dataDictionary["LPS_XScalePerDiv_RfEnv"] as IParameter;
            RefPosition.SelectedEnumParameter = _dataDictionary["LPS_XRefPosition_RfEnv"] as IEnumParameter;
            AutoScaling.SelectedBooleanParameter = _dataDictionary["LPS_XAutoScale_RfEnv"] as IBooleanParameter;
    	    HelpContext = 0;
            RefValue.HelpContext = 0;
            ScalePerDiv.HelpContext = 0;
            RefPosition.HelpContext = 0;
            AutoScaling.HelpContext = 0;
        }
    }
}
