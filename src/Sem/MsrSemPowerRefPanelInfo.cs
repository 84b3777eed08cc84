/*
 * Extends the power-reference softkey panel with one rotary key bound to the "MeasAllRefCarriers"
 * boolean parameter, offering On and Off. The key is fully configured before the inherited panel
 * is initialized and is appended only afterwards.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.Sem
{
    internal class MsrSemPowerRefPanelInfo : MsrPowerRefPanelInfo
    {
        private IRotarySoftKeyInfo _measAllCarrierKey;

        public MsrSemPowerRefPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        { }

        protected override void InitializePanel()
        {
            // The factory call receives the still-unassigned field and its result is stored back,
            // so the key exists before any property is set.
            _measAllCarrierKey = SoftKeyInfoFactory.CreateInstance(_measAllCarrierKey);
            _measAllCarrierKey.ButtonStyle = RotaryStyle.NoCheckMark;
            _measAllCarrierKey.SetMultilineLabels(SoftpanelResources.MeasAllRefCarriers);
            _measAllCarrierKey.RotaryTexts = new List<string>() { "On", "Off" };
            _measAllCarrierKey.HelpContext = HelpTopicEnum.MEASURE_PAGE_SEM_MEAS_ALL_CARRIER;
            // Binding the key to this dictionary parameter ties the On/Off rotary to that boolean
            // value.
            _measAllCarrierKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MeasAllRefCarriers");

            // The base keys are built first, so Add places the carrier key after them in the
            // panel.
            base.InitializePanel();
            base.Add(_measAllCarrierKey);
        }
    }
}
