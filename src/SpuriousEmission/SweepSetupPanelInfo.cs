/*
 * Builds the sweep-setup soft panel, which the Sweep Setup key of the sweep-control panel opens.
 * It holds a wrapping rotary key bound to the AutoSweepTimeRules enum parameter, offering Norm and
 * Accy choices. When the LicenseZeroSpanDelayComp feature is licensed, it also holds a rotary
 * Sweep Type key bound to the SweepTypeAuto boolean.
 */
using System.Collections;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class SweepSetupPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo m_autoSweepTimeRules;
        private IRotarySoftKeyInfo _sweepTypeAuto;
        private IEnumParameter autoSweepTimeRule;

        public SweepSetupPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The lookup is cast with as, so an entry that is not an IEnumParameter leaves the
            // field null. AddKeys, which must run after this assignment, then adds the rules key
            // with no choices and no bound parameter.
            autoSweepTimeRule = data[SpuriousEmissionNameStrings.AutoSweepTimeRules] as IEnumParameter;
            AddKeys();
        }

        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.SweepSetupTitle;
            Name = "_sweepsetup";

            // Add an Auto Sweep Time Rules Key
            m_autoSweepTimeRules = SoftKeyInfoFactory.CreateInstance(m_autoSweepTimeRules);
            m_autoSweepTimeRules.ButtonStyle = RotaryStyle.ForceChoiceWrap;
            m_autoSweepTimeRules.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AutoSweepTimeRules);
            if (autoSweepTimeRule != null)
            {
                m_autoSweepTimeRules.AddElement(ResourceCatalog.SoftpanelResources.Norm, AutoSweepTimeRulesSelection.NormalWide);
                m_autoSweepTimeRules.AddElement(ResourceCatalog.SoftpanelResources.Accy, AutoSweepTimeRulesSelection.AccuracyWide);
                m_autoSweepTimeRules.SelectedEnumParameter = autoSweepTimeRule;
            }
            Add(m_autoSweepTimeRules);

            // SCE - sweep type Auto button
            if (LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                _sweepTypeAuto = SoftKeyInfoFactory.CreateInstance(_sweepTypeAuto);
                _sweepTypeAuto.ButtonStyle = RotaryStyle.Normal;
                _sweepTypeAuto.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SweepType);
                // Auto maps to true and Swept maps to false on the bound SweepTypeAuto parameter.
                _sweepTypeAuto.AddElement(ResourceCatalog.SoftpanelResources.Auto, true);
                _sweepTypeAuto.AddElement(ResourceCatalog.SoftpanelResources.Swept, false);
                _sweepTypeAuto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.SweepTypeAuto);
                _sweepTypeAuto.HelpContext = FrameworkHelp.SceIRASoftkeySweepSweepType;
                Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                // The key is added either way, but it is shown only when PlatformUtils.LOCanSweep
                // returns true for the platform database.
                _sweepTypeAuto.Visible = PlatformUtils.LOCanSweep(platformDatabase);
                Add(_sweepTypeAuto);
            }

            // Help Context settings
            HelpContext = FrameworkHelp.SceIRASoftkeysSweep;
            m_autoSweepTimeRules.HelpContext = FrameworkHelp.SceIRASoftkeySweepAutoSweepTime;
        }
    }
}
