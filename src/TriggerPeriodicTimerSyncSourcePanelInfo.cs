/*
 * Builds the sync source selection panel for the periodic timer. The constructor reads
 * availability flags from the "PlatformDatabase" hashtable, then adds an Off key plus one key for
 * each available source. The keys are grouped into a one-of-N list bound to the "Periodic Timer
 * Sync Source" enum parameter, and each key carries its PeriodTrigSyncSource value as ButtonData.
 * Every source key except Off branches to a setup panel for that source, using that source's
 * parameter names. Two event handlers keep the keys current: input port changes update source key
 * states, and PXI trigger line changes update the PXI key's supplemental text.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

    public class TriggerPeriodicTimerSyncSourcePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// A source key field stays null when its platform flag is false; ConfigureOneOfN still
        /// passes it, null or not, into the one-of-N list.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _syncOff;
        protected IOneOfNSelectionBranchSoftKeyInfo _external1;
        protected IOneOfNSelectionBranchSoftKeyInfo _external2;
        protected IOneOfNSelectionBranchSoftKeyInfo _external3;
        protected IOneOfNSelectionBranchSoftKeyInfo _external4;
        protected IOneOfNSelectionBranchSoftKeyInfo _rfBurst;
        protected IOneOfNSelectionBranchSoftKeyInfo _pxi;

        /// <summary>
        /// Read once from the platform database in the constructor; they decide which keys AddKeys
        /// creates.
        /// </summary>
        private bool _rfBurstAvail;
        private bool _trig1OutAvail;
        private bool _trig2OutAvail;
        private bool ext3Allowed, ext4Allowed;
        private bool _pxiAvail;

        public TriggerPeriodicTimerSyncSourcePanelInfo(IDataDictionary data)
            : base(data)
        {
            // query platform DB for stuff
            var plat = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // Hashtable returns null for a missing key, and unboxing null to bool throws, so the
            // platform database must contain every one of these six entries.
            _rfBurstAvail = (bool)plat["RFBurst Trigger Available"];
            ext3Allowed =(bool) plat["External3 Trigger Available"];
            ext4Allowed =(bool) plat["External4 Trigger Available"];
            _trig1OutAvail =(bool) plat["External1 Trigger Available"];
            _trig2OutAvail =(bool) plat["External2 Trigger Available"];
            _pxiAvail = (bool)plat["Pxi Backplane Trigger Available"];

            // The flags above must be set before AddKeys, since AddKeys chooses keys from them.
            AddKeys();
            // Both handlers run after the watched parameters change, so the source keys track the
            // input port and the PXI line while the panel exists.
            this.AddEventInfo(_dataDictionary["Input Port"], OnInputPortChanged, "AfterValueChanged");
            this.AddEventInfo(_dataDictionary["Pxi Backplane Trigger Line"], OnPxiTriggerLineValueChanged, "AfterValueChanged");

            this.Title = ResourceCatalog.SoftpanelResources.SyncSourceTitle;
            this.HelpContext = 3402;
        }

        protected virtual void AddKeys()
        {
            AddSyncOffKey();
            // Keys are added in this order: Off, External1, External2, RF burst, External3,
            // External4, PXI; each one after Off only if its flag is true.
            if (_trig1OutAvail)
                AddExterna1Key();
            if (_trig2OutAvail)
                AddExtern2Key();
            if (_rfBurstAvail)
                AddRfBurstKey();
            if (ext3Allowed)
                AddExternal3Key();
            if (ext4Allowed)
                AddExternal4Key();
            if (_pxiAvail)
                AddPxiKey();
            // Runs after all keys are created, so the one-of-N list sees the final key objects.
            ConfigureOneOfN();
        }

        private void OnInputPortChanged(object sender, EventArgs ea)
        {
            // A sender that is not an IEnumParameter is ignored; otherwise its value is treated as
            // a SignalInput.
            var csig = sender as IEnumParameter;
            if (csig != null)
            {
                SignalInput sigIn = (SignalInput)csig.Value;
                // Only External1, External2, RF burst and PXI are passed here; each call gets the
                // key field as it stands, which may be null.
                TriggerPanelBaseInfo.SetTrigSourceKeyState(_external1, TriggerSource.External1, _dataDictionary, sigIn);
                TriggerPanelBaseInfo.SetTrigSourceKeyState(_external2, TriggerSource.External2, _dataDictionary, sigIn);
                TriggerPanelBaseInfo.SetTrigSourceKeyState(_rfBurst, TriggerSource.RfBurst, _dataDictionary, sigIn);
                TriggerPanelBaseInfo.SetTrigSourceKeyState(_pxi, TriggerSource.PxiBackplane, _dataDictionary, sigIn);
            }
        }

        private void OnPxiTriggerLineValueChanged(object sender, EventArgs e)
        {
            // The PXI key exists only when the platform reports PXI backplane triggering, so the
            // handler returns early otherwise.
            if (_pxi == null)
                return;
            // Formats the current trigger line number into the PXiTriggerValue resource and wraps
            // the result in square brackets as the key's supplemental text.
            _pxi.SetMultilineSupplemental("[" + string.Format(ResourceCatalog.SoftpanelResources.PXiTriggerValue, _dataDictionary.SafeGet<IIntParameter>("Pxi Backplane Trigger Line").Value.ToString()) + "]");
        }

        protected virtual void ConfigureOneOfN()
        {
            // The list order differs from the add order: RF burst comes before External3 and
            // External4 here.
            var group1 = new OneOfNInfoList(_syncOff, _external1, _external2, _rfBurst, _external3, _external4, _pxi);
            // The "as" cast yields null if the entry is not an IEnumParameter, which leaves the
            // group without a bound parameter.
            group1.BindParameter = _dataDictionary["Periodic Timer Sync Source"] as IEnumParameter;
            this.OneOfNInfoListCollection.Add(group1);
        }

        protected virtual void AddSyncOffKey()
        {
            _syncOff = SoftKeyInfoFactory.CreateInstance(_syncOff);
            _syncOff.ButtonStyle = ImmediateActionStyle.ActionNoRightAngle;
            _syncOff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Off);
            _syncOff.ButtonData = PeriodTrigSyncSource.Off;
            // Choosing Off returns to the previous panel; there the periodic timer panel sees
            // IsPrevious set, keeps its active function, and refreshes its readback.
            _syncOff.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _syncOff.HelpContext = 3403;
            this.Add(_syncOff);
        }

        protected virtual void AddExterna1Key()
        {
            _external1 = SoftKeyInfoFactory.CreateInstance(_external1);
            _external1.ButtonStyle = BranchStyle.BranchNoRightAngle;
            _external1.ButtonData = PeriodTrigSyncSource.External1;
            _external1.SetMultilineLabels(ResourceCatalog.SoftpanelResources.External1);
            _external1.HelpContext = 3404;
            _external1.UserEnabled = true;
            // Branches to the generic trigger setup panel with External1's level, slope, delay and
            // delay state parameter names.
            _external1.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupGenericPanelInfo), _dataDictionary, ResourceCatalog.SoftpanelResources.Ext1Setup, "External1 Trigger Level", "External1 Trigger Slope", "External1 Trigger Delay", "External1 Trigger Delay State", "", true, true, false, false, false, false);
            this.Add(_external1);
        }

        protected virtual void AddExtern2Key()
        {
            _external2 = SoftKeyInfoFactory.CreateInstance(_external2);
            _external2.ButtonStyle = BranchStyle.BranchNoRightAngle;
            _external2.ButtonData = PeriodTrigSyncSource.External2;
            _external2.SetMultilineLabels(ResourceCatalog.SoftpanelResources.External2);
            _external2.HelpContext = 3407;
            _external2.UserEnabled = true;
            _external2.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupGenericPanelInfo), _dataDictionary, ResourceCatalog.SoftpanelResources.Ext2Setup, "External2 Trigger Level", "External2 Trigger Slope", "External2 Trigger Delay", "External2 Trigger Delay State", "", true, true, false, false, false, false);
            this.Add(_external2);
            // AddKeys calls this only when _trig2OutAvail is true, so on that path the key is
            // always visible.
            _external2.Visible = _trig2OutAvail;
        }

        protected virtual void AddRfBurstKey()
        {
            _rfBurst = SoftKeyInfoFactory.CreateInstance(_rfBurst);
            _rfBurst.ButtonStyle = BranchStyle.BranchExternalRight;
            _rfBurst.ButtonData = PeriodTrigSyncSource.RFBurst;
            _rfBurst.SetMultilineLabels(ResourceCatalog.SoftpanelResources.RFBurst);
            // Supplemental text is the Wideband resource in parentheses.
            _rfBurst.SetMultilineSupplemental("(" + ResourceCatalog.SoftpanelResources.Wideband + ")");
            _rfBurst.HelpContext = 3410;
            _rfBurst.UserEnabled = true;
            // The final argument is true only when the data dictionary is named "GPSA".
            _rfBurst.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupRfBurstPanelInfo), _dataDictionary, false, false, _dataDictionary.Name == "GPSA");
            this.Add(_rfBurst);
        }

        protected virtual void AddExternal3Key()
        {
            _external3 = SoftKeyInfoFactory.CreateInstance(_external3);
            _external3.ButtonStyle = BranchStyle.BranchNoRightAngle;
            _external3.ButtonData = PeriodTrigSyncSource.External3;
            _external3.SetMultilineLabels(ResourceCatalog.SoftpanelResources.External3);
            _external3.HelpContext = 0;
            _external3.UserEnabled = true;
            // Same generic setup branch as External1, with External3's parameter names.
            _external3.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupGenericPanelInfo), _dataDictionary, ResourceCatalog.SoftpanelResources.Ext3Setup, "External3 Trigger Level", "External3 Trigger Slope", "External3 Trigger Delay", "External3 Trigger Delay State", "", true, true, false, false, false, false);
            this.Add(_external3);

        }

        protected virtual void AddExternal4Key()
        {
            _external4 = SoftKeyInfoFactory.CreateInstance(_external4);
            _external4.ButtonStyle = BranchStyle.BranchNoRightAngle;
            _external4.ButtonData = PeriodTrigSyncSource.External4;
            _external4.SetMultilineLabels(ResourceCatalog.SoftpanelResources.External4);
            _external4.HelpContext = 3407;
            _external4.UserEnabled = true;
            // Same generic setup branch, with External4's parameter names.
            _external4.BranchContext = new SoftPanelActivationInfo(typeof(TriggerSetupGenericPanelInfo), _dataDictionary, ResourceCatalog.SoftpanelResources.Ext4Setup, "External4 Trigger Level", "External4 Trigger Slope", "External4 Trigger Delay", "External4 Trigger Delay State", "", true, true, false, false, false, false);
            this.Add(_external4);
        }

        protected virtual void AddPxiKey()
        {
            _pxi = SoftKeyInfoFactory.CreateInstance(_pxi);
            _pxi.ButtonStyle = BranchStyle.BranchExternalRight;
            _pxi.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Pxi);
            _pxi.UserEnabled = true;
            _pxi.HelpContext = 0;
            _pxi.ButtonData = PeriodTrigSyncSource.PXI;
            // Branches to the PXI setup panel with the backplane trigger line, slope, delay and
            // delay state parameter names.
            _pxi.BranchContext = new SoftPanelActivationInfo(typeof(PxiTriggerSetupPanelInfo), _dataDictionary, ResourceCatalog.SoftpanelResources.PxiSetup, "Pxi Backplane Trigger Line", "Pxi Backplane Trigger Slope", "Pxi Backplane Trigger Delay", "Pxi Backplane Trigger Delay State", true, true, false);
            this.Add(_pxi);
        }

    }
}
