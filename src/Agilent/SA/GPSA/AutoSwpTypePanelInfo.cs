/*
 * Builds a soft panel with three keys that choose how the sweep type is picked automatically. The
 * auto key turns the SweepTypeRuleAuto flag on, and a best-dynamic-range and best-speed pair form
 * a one-of-N choice bound to the SweepTypeRule parameter. The constructor reads the SweepTypeGroup
 * from the parameter table and creates the keys. ConnectEvents and DisconnectEvents add and remove
 * a listener on SweepTypeRuleAuto, so the auto key's lit state follows that flag. Every key click
 * returns to the previous panel.
 */
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.GPSA
{
    class AutoSwpTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _dynamicRangeBtn;
        private IOneOfNSelectionSoftKeyInfo _speedBtn;
        private IAutoSoftKeyInfo _autoBtn;

        private SweepTypeGroup _swpTypeParam;

        public AutoSwpTypePanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, new object[] { data, theParamGroup })
        {
            // The table must hold a SweepTypeGroup under this key, because the event wiring and
            // every key handler read through this field.
            _swpTypeParam = theParamGroup["SweepTypeGroup"] as SweepTypeGroup;

            AddKeys();

            // The handler that syncs the auto key also serves as the panel's active-context
            // callback, in addition to firing on value changes.
            this.ActiveContext = SweepTypeRuleAutoChanged;
        }

        protected override void ConnectEvents()
        {
            _swpTypeParam.SweepTypeRuleAuto.AfterValueChanged += SweepTypeRuleAutoChanged;

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // Removes exactly the handler added in ConnectEvents, so repeated connect and
            // disconnect cycles do not stack listeners.
            _swpTypeParam.SweepTypeRuleAuto.AfterValueChanged -= SweepTypeRuleAutoChanged;

            base.DisconnectEvents();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.SweepTypeRulesTitle;

            _autoBtn = SoftKeyInfoFactory.CreateInstance(_autoBtn);
            _dynamicRangeBtn = SoftKeyInfoFactory.CreateInstance(_dynamicRangeBtn);
            _speedBtn = SoftKeyInfoFactory.CreateInstance(_speedBtn);
            
            HelpContext = 3285;
            _autoBtn.HelpContext = 3286;
            _dynamicRangeBtn.HelpContext = 3287;
            _speedBtn.HelpContext = 3288;

            _autoBtn.Name = "m_autoBtn";
            _dynamicRangeBtn.Name = "m_dynamicRangeBtn";
            _speedBtn.Name = "m_speedBtn";

            _autoBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            _autoBtn.Click = delegate(object a, System.EventArgs c)
            {
                _swpTypeParam.SweepTypeRuleAuto.Value = true;
                Previous();
            };
            Add(_autoBtn);

            _dynamicRangeBtn.ButtonStyle = ImmediateActionStyle.Auto;
            _dynamicRangeBtn.SetMultilineLabels(SoftpanelResources.BestDynamicRange);
            // Neither rule key writes a value in its click handler; ButtonData tags each key with
            // its SwpTypeAutoRule, and the one-of-N list built at the end of this method binds the
            // pair to SweepTypeRule.
            _dynamicRangeBtn.ButtonData = SwpTypeAutoRule.DynamicRange;
            _dynamicRangeBtn.Click = delegate(object a, System.EventArgs c)
            {
                Previous();
            };
            Add(_dynamicRangeBtn);

            _speedBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _speedBtn.SetMultilineLabels(SoftpanelResources.BestSpeed);
            _speedBtn.ButtonData = SwpTypeAutoRule.Speed;
            _speedBtn.Click = delegate(object a, System.EventArgs c)
            {
                Previous();
            };
            Add(_speedBtn);

            OneOfNInfoList autoDynRangeOneOfN = new OneOfNInfoList(_dynamicRangeBtn, _speedBtn);
            autoDynRangeOneOfN.BindParameter = _swpTypeParam.SweepTypeRule;
            this.OneOfNInfoListCollection.Add(autoDynRangeOneOfN);
        }

        private void SweepTypeRuleAutoChanged(object sender, System.EventArgs e)
        {
            // Mirrors the boolean flag onto the auto key on every change; for example, setting the
            // rule's auto flag to false clears the key's Auto indicator.
            _autoBtn.Auto = _swpTypeParam.SweepTypeRuleAuto.Value;
        }
    }
}
