/*
 * Builds the Carrier Info panel. It holds one rotary key that switches the carrier frequency type
 * between Offset and Absolute through the "MsrCarrierFreqType" enum parameter. The constructor can
 * also take help ids and callbacks from its argument array, and it invokes the callbacks before it
 * sets the title and adds the key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.Utility;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.Vsa.User;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa.Bursting;
using Agilent.SA.AppFramework;

namespace Agilent.SA.Measurements
{
    public class MsrCarrierInfoSoftPanelInfo : SoftPanelInfo
    {
        IRotarySoftKeyInfo _carrierFreqKey;

        public MsrCarrierInfoSoftPanelInfo(IDataDictionary dic) : this(dic, null)
        { }

        public MsrCarrierInfoSoftPanelInfo(IDataDictionary dic, params object[] args)
            : base(dic, args)
        {
            this._carrierFreqKey = SoftKeyInfoFactory.CreateInstance(this._carrierFreqKey);
            this._carrierFreqKey.ButtonStyle = RotaryStyle.FollowsPrecedingKey;
            this._carrierFreqKey.LabelText1 = "Carrier Freq";
            _carrierFreqKey.AddElement("Offset", Msr.CarrierFreqType.Offset);
            _carrierFreqKey.AddElement("Absolute", Msr.CarrierFreqType.Absolute);
               
            _carrierFreqKey.SelectedEnumParameter = DataDictionaryUtil.SafeGet<IEnumParameter>(dic, "MsrCarrierFreqType");
            // Help ids are read only when the first two arguments are both int. With args (7, 8,
            // ...), the panel gets help id 7 and the key gets 8; otherwise neither is set here.
            if (args != null && args.Length >= 2 && args[0] is int && args[1] is int)
            {
                HelpContext = Convert.ToInt32(args[0]);
                ((ISoftKeyInfo)_carrierFreqKey).HelpContext = Convert.ToInt32(args[1]);
            }
            if (args != null)
            {
                foreach (object o in args)
                {
                    // Every EventHandler in args is invoked in array order, with this panel as
                    // sender, before Title is set and the key is added.
                    if (o is EventHandler)
                    {
                        EventHandler eventHandler = o as EventHandler;
                        if (eventHandler != null)
                        {
                            eventHandler.Invoke(this, EventArgs.Empty);
                        }
                    }
                }
            }
            this.Title = "Carrier Info";
            this.Add(_carrierFreqKey);
        }
    }
}
