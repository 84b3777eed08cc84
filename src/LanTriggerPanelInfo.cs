namespace Agilent.SA.Measurements
{
	using System.Collections.Generic;
	using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

	/// <summary>
	/// LanTriggerPanelInfo. Creates the buttons based on max no. of events and binds the parameters
	/// from the LanPanelInfo Base class
	/// </summary>
	public class LanTriggerPanelInfo : LanPanelInfo
	{

		/// <summary>
		/// Initializes a new instance of the LanTriggerPanelInfo class
		/// </summary>
		/// <param name="data"> Data Dictionary </param>
		/// <param name="eventListKey"> Event List Key </param>
		/// <param name="keyedEnableKey"> Keyed Enable Key </param>
		public LanTriggerPanelInfo(IDataDictionary data, string eventListKey, string keyedEnableKey) : base (data, eventListKey, keyedEnableKey)
		{
            // The help context is set in the constructor after base construction; AddKeys sets the
            // same value on every event key.
            HelpContext = 3579;
		}

        protected override void AddKeys()
        {
            // The base builds _disableAll and _keys first, so only help contexts and the title are
            // overridden here.
            base.AddKeys();

            Title = SoftpanelResources.LXILanTriggerTitle;
            _disableAll.HelpContext = Help.HIDC_SE_LXI_TRIGGER_LANEVENT_DISABLE_ALL;

            foreach (var l in _keys)
                l.Value.HelpContext = 3579;
        }
	}
}
