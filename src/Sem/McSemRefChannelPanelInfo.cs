/*
 * Adapts the generic reference channel panel for multi-carrier SEM. The constructor subscribes to
 * every parameter the manual power reference helpers read, hides the integration bandwidth key,
 * turns the span key into an Auto/Man binary key and points the power reference key at the SEM
 * power reference panel. BindData ties the span key to the current radio device's
 * SemChanSpanAutoMan entry. A NumComponentCarriers change handler enables the span key only when
 * there is at most one component carrier.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    internal class McSemRefChannelPanelInfo : RefChannelPanelInfo
    {
        IIntParameter _numComponentCarriers;
        
        public McSemRefChannelPanelInfo(IDataDictionary data) : this(data, null)
        { }
        
        public McSemRefChannelPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {          
            // The dynamic wrapper calls the static GetLocalStates of the manual panel. Each
            // returned parameter's AfterValueChanged event is routed to
            // UpdatePowerReferenceSoftkey, and a null result skips the subscriptions.
            _dynamicType = new StaticMembersDynamicWrapper(typeof(McSemPowerRefManualPanelInfo));
            object[] getLocalStatesArgs = _dynamicType.GetLocalStates(_dataDictionary);
            if (getLocalStatesArgs != null)
            {
                foreach (object o in getLocalStatesArgs)
                {
                    AddEventInfo(o, new EventHandler(UpdatePowerReferenceSoftkey), "AfterValueChanged");
                }
            }

            _integBwButton.Visible = false;

            _spanButton.ButtonStyle = ActiveFunctionStyle.Binary;
            _spanButton.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _spanButton.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
   
            // Power Reference Change the Branch Context
            _powerRefButton.BranchContext = new SoftPanelActivationInfo(typeof(McSemPowerRefPanelInfo),
                                               new object[]
            { 
               typeof(McSemPowerRefManualPanelInfo),
               new int[] { 9043, 9044, 9045 },
               true,
               false,
               true
            });
            _powerRefButton.HelpContext = 9043; //HELP_ML_SEM_POW_REF
            _numComponentCarriers = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
            AddEventInfo(_numComponentCarriers, new EventHandler(NumCCs_ValueChanged), "AfterValueChanged", true);
        }

        #region Databind Operations

        protected override void BindData()
        {
            base.BindData();
            
            // SemChanSpanAutoMan holds one boolean per radio device, so the span key follows the
            // element for the index GetRadioDeviceIndex returns.
            int radioDev = GetRadioDeviceIndex();
            IBooleanParameterArray SemChanSpanAutoMan = _dataDictionary.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan");
            _spanButton.SelectedBooleanParameter = SemChanSpanAutoMan[radioDev];
        }   

        private void NumCCs_ValueChanged(object sender, EventArgs e)
        {
            // With two or more component carriers the span key stays visible but is disabled. For
            // example, a value of 2 disables it and a value of 1 or 0 enables it again;
            // UserEnabled is set true in both branches.
            if (_numComponentCarriers.Value > 1)
            {
                _spanButton.UserEnabled = true;
                _spanButton.Enabled = false;
                return;
            }
            else
            {
                _spanButton.UserEnabled = true;
                _spanButton.Enabled = true;
            }
        }
        #endregion Databind Operations
    }
}
