/*
 * Adapts the generic reference-channel soft panel for SEM. It hides the integration-bandwidth and
 * span keys and points the power-reference key at MsrSemPowerRefPanelInfo, passing the manual
 * sub-panel type. It subscribes the power-reference key update to changes in every parameter that
 * MsrSemPowerRefManualPanelInfo reports as a local state.
 */
using System;
using Agilent.Common.UI;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationConst;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstInterfaces.Common;
using Agilent.SA.InstInterfaces.Traces;
using Agilent.SA.Instruments;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;
#pragma warning disable 612

namespace Agilent.SA.Measurements.Sem
{
    internal class MsrSemRefChannelPanelInfo : RefChannelPanelInfo
    {
        public MsrSemRefChannelPanelInfo(IDataDictionary data)
            : this(data, null)
        { }

        public MsrSemRefChannelPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The wrapper lets static members of MsrSemPowerRefManualPanelInfo be called through
            // _dynamicType, as GetLocalStates is called below.
            _dynamicType = new StaticMembersDynamicWrapper(typeof(MsrSemPowerRefManualPanelInfo));
            _integBwButton.Visible = false;
            _spanButton.Visible = false;
            // The arguments are the manual panel type, three help contexts and two true flags. The
            // first help context matches this key's own help context and the last matches the
            // Manual panel's.
            this._powerRefButton.BranchContext = new SoftPanelActivationInfo(typeof(MsrSemPowerRefPanelInfo), new object[] { typeof(MsrSemPowerRefManualPanelInfo), new int[3] { 9043, 9044, 9045 }, true, true });
            this._powerRefButton.HelpContext = 9043;
            EventHandler powerHandler = new EventHandler(UpdatePowerReferenceSoftkey);
            // If no states are returned, nothing is subscribed. Otherwise all five dictionary
            // entries trigger UpdatePowerReferenceSoftkey after a value change.
            object[] localStateArray = _dynamicType.GetLocalStates(_dataDictionary);
            if (localStateArray != null)
            {
                foreach (object state in localStateArray)
                {
                    AddEventInfo(state, powerHandler, "AfterValueChanged", false);
                }
            }
        }
    }
}
#pragma warning restore 612
