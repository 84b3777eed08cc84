/*
 * Builds the trigger soft-key panel for a WLAN MIMO measurement, choosing which keys to show from
 * capability flags in the shared data dictionary's platform database. The order of the Add calls
 * in AddKeys sets the panel layout, and a trigger the platform lacks gets a blank key in its
 * place.
 */
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;


namespace Agilent.SA.Measurements.WlanEvmMimo
{
	public class WlanMimoTriggerPannelInfoEx : TriggerPanelInfoEx
	{
		public WlanMimoTriggerPannelInfoEx(IDataDictionary data)
			: base(data, false, false, true, (IEnumParameter)null)
		{
		}

		public WlanMimoTriggerPannelInfoEx(IDataDictionary data, params object[] args)
			: base(data, args)
		{
        }

	    protected override void AddKeys()
	    {
            Hashtable platformCapabilities = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
	        // Each flag is unboxed straight to bool, so a missing entry (null from the Hashtable)
	        // makes the cast throw.
	        bool videoTrigAvail = (bool)platformCapabilities["Video Trigger Available"];
            bool external1Available = (bool)platformCapabilities["External1 Trigger Available"];
            bool rfBurstAvailable = (bool)platformCapabilities["RFBurst Trigger Available"];
            bool external3Available = (bool)platformCapabilities["External3 Trigger Available"];
            bool external4Available = (bool)platformCapabilities["External4 Trigger Available"];

			AddFreeRunKey(); 
	        if (videoTrigAvail)
	            AddVideoKey();
	        else
                AddBlankKey();
            if (external1Available)
	            AddExternal1Key();
            else
                AddBlankKey();
            if (rfBurstAvailable)
	            AddRfBurstKey(false);
            else
                AddBlankKey();
            
			// Keys after this break go on a following page.
			AddPageBreak(); 
			AddLxiKey();
	        AddBbiqKey();
			AddTvKey();
		
			// The format key is added only when a view container exists, after its activation info
			// is stored in the shared dictionary under "FmtExitSoftPanel".
			if (m_measViewContainer != null)
			{
				SoftPanelActivationInfo swpInfo = new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary, m_isRfBurstRelAvailable, m_measView);
				_dataDictionary["FmtExitSoftPanel"] = swpInfo;
				AddFmtKey(m_measViewContainer);
			}
			AddAutoHoldoffKey();
	    }
	}
}
