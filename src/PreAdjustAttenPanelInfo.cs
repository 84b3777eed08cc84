/*
 * Builds the pre-adjust attenuation menu as a one-of-N group bound to the "Pre-Adjust Atten" enum
 * parameter. The "SingleAttenuator" flag in the shared "PlatformDatabase" table decides the
 * layout. A single-attenuator unit gets Off and On keys; otherwise the menu has Off,
 * electronic-only and mechanical-plus-electronic keys, each with its own help context. After the
 * panel is built, an optional EventHandler passed as the first argument is called with the panel
 * as sender.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    public class PreAdjustAttenPanelInfo : SoftPanelInfo
    {
        #region Fields
        private IOneOfNSelectionSoftKeyInfo _Off;
        private IOneOfNSelectionSoftKeyInfo _ElecAtten;
        private IOneOfNSelectionSoftKeyInfo _MechAndElecAtten;
        #endregion

        #region Constructors

        public PreAdjustAttenPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public PreAdjustAttenPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Hashtable plat = dic.SafeGet<Hashtable>("PlatformDatabase");
            // The table and a boxed bool under "SingleAttenuator" must both be present for this
            // index and cast to succeed.
            bool b_IsSingleAttenUnit = (bool)plat["SingleAttenuator"];

            InitializePanel(dic);

            if (args != null && args.Length != 0 && args[0] != null)
            {
                // Only an EventHandler in args[0] is called; any other object is ignored. The
                // handler runs after InitializePanel, so it sees a finished panel.
                EventHandler ev = args[0] as EventHandler;
                if (ev != null)
                    ev(this, EventArgs.Empty);
            }
        }
        #endregion
        protected virtual void InitializePanel(IDataDictionary dic)
        {
            Hashtable plat = dic.SafeGet<Hashtable>("PlatformDatabase");
            bool b_IsSingleAttenUnit = (bool)plat["SingleAttenuator"];

            _Off = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_Off);
            _ElecAtten = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_ElecAtten);
            // All three keys are created regardless of layout, so the mechanical-plus-electronic
            // key exists even when it is not added to the panel.
            _MechAndElecAtten = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_MechAndElecAtten);

            _Off.ButtonStyle = ImmediateActionStyle.Standard;
            _Off.SetMultilineLabels(SoftpanelResources.Off);
            _Off.Name = "_Off";
            _Off.ButtonData = PreAdjustAttenMethod.Off;
            _Off.BranchContext = ReturnToPrevious;
            Add(_Off);

            // On a single-attenuator unit, the electronic key is labelled On in the standard
            // style. On other units, it shows the electronic-only label in the lower style next to
            // the third key.
            if (b_IsSingleAttenUnit)
            {
                _ElecAtten.ButtonStyle = ImmediateActionStyle.Standard;
                _ElecAtten.SetMultilineLabels(SoftpanelResources.On);
            }
            else
            {
                _ElecAtten.ButtonStyle = ImmediateActionStyle.StandardLower;
                _ElecAtten.SetMultilineLabels(SoftpanelResources.ElecAttenOnly);
            }
            _ElecAtten.Name = "_ElecAtten";
            _ElecAtten.ButtonData = PreAdjustAttenMethod.ElecAtten;
            _ElecAtten.BranchContext = ReturnToPrevious;
            Add(_ElecAtten);

            if (!b_IsSingleAttenUnit)
            {
                _MechAndElecAtten.ButtonStyle = ImmediateActionStyle.StandardLower;
                _MechAndElecAtten.SetMultilineLabels(SoftpanelResources.MechAndElecAtten);
                _MechAndElecAtten.Name = "_MechAndElecAtten";
                _MechAndElecAtten.ButtonData = PreAdjustAttenMethod.MechAndElecAtten;
                _MechAndElecAtten.BranchContext = ReturnToPrevious;
                Add(_MechAndElecAtten);
            }

            Title = SoftpanelResources.PreAdjustAttenTitle;
            Name = "PreAdjustAtten";
            HelpContext = 3008;

            if (b_IsSingleAttenUnit)
            {
                _Off.HelpContext = 3008;
                _ElecAtten.HelpContext = 3008;
            }
            else
            {
                _Off.HelpContext = 3010;
                _ElecAtten.HelpContext = 3011;
                _MechAndElecAtten.HelpContext = 3012;

            }

            // Each key's ButtonData holds its PreAdjustAttenMethod value, and the group ties the
            // keys to the enum parameter. On a single-attenuator unit, the group still lists the
            // third key that was not added.
            var op = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _Off, _ElecAtten, _MechAndElecAtten })
                         {
                             BindParameter = 			
                                 _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten")
                         };
            OneOfNInfoListCollection.Add(op);
        }        
    }
}
