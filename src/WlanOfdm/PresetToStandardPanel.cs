/*
 * Shows six immediate-action keys, one per OFDM standard, for presetting the measurement to a
 * standard. Each key stores its OfdmStandards value in ButtonData, and all six share one click
 * handler. The handler copies the clicked key's value into the PresetToStandard enum parameter of
 * the data dictionary.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI.VSA;
using Keysight.SA.Data;

#pragma warning disable 1591

namespace Agilent.SA.Measurements.WlanOfdm
{
	internal class PresetToStandardPanel: VsaPanelBase
	{
        IImmediateActionSoftKeyInfo _ieee11ag;
        IImmediateActionSoftKeyInfo _hiperlan;
        IImmediateActionSoftKeyInfo _ieee11g;
        IImmediateActionSoftKeyInfo _ieee11turbo;
        IImmediateActionSoftKeyInfo _ieee11p;
        IImmediateActionSoftKeyInfo _ieee11j;

		public PresetToStandardPanel(IDataDictionary data)
			:base(data)
		{
		}

        protected override void InitializePanel()
        {
            // The base panel initializes before the keys are configured.
            base.InitializePanel();

            // get resource manager
            ResourceManager resMgr = ResourceMgr;

            // A single delegate instance serves all six keys.
            EventHandler onButtonClick = OnButtonClick;

            HelpContext = 27688;
            _ieee11ag.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfNRadioButton;
            _ieee11ag.ButtonData = OfdmStandards.Ieee11ag;
            _ieee11ag.Click = onButtonClick;
            _ieee11ag.HelpContext = 27689;
            Add(_ieee11ag);

            // Hiperlan alone uses the Normal style; the other five use OneOfNRadioButton.
            _hiperlan.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _hiperlan.ButtonData = OfdmStandards.Hiperlan;
            _hiperlan.Click = onButtonClick;
            _hiperlan.HelpContext = 27690;
            Add(_hiperlan);

            _ieee11g.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfNRadioButton;
            _ieee11g.ButtonData = OfdmStandards.Ieee11g;
            _ieee11g.Click = onButtonClick;
            _ieee11g.HelpContext = 27691;
            Add(_ieee11g);

            _ieee11turbo.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfNRadioButton;
            _ieee11turbo.ButtonData = OfdmStandards.Ieee11Turbo;
            _ieee11turbo.Click = onButtonClick;
            _ieee11turbo.HelpContext = 27692;
            Add(_ieee11turbo);

            _ieee11p.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfNRadioButton;
            _ieee11p.ButtonData = OfdmStandards.Ieee11p;
            _ieee11p.Click = onButtonClick;
            _ieee11p.HelpContext = 27693;
            Add(_ieee11p);

            _ieee11j.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneOfNRadioButton;
            _ieee11j.ButtonData = OfdmStandards.Ieee11j;
            _ieee11j.Click = onButtonClick;
            _ieee11j.HelpContext = 27694;
            Add(_ieee11j);
        }

        /// <summary>
        /// Resources come from a new ResourceManager for MeasSetupPanel on each access.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }

        /// <summary>
        /// The standard is read back from the sender's ButtonData rather than from a specific
        /// field, which is why one handler can serve every key.
        /// </summary>
        private void OnButtonClick(object sender, System.EventArgs e)
        {
            ImmediateActionButton btn = sender as ImmediateActionButton;
            IEnumParameter setting = _dataDictionary[NameStringWlanOfdm.PresetToStandard] as IEnumParameter;
            // Writing the parameter is the only action here; nothing else changes in the panel.
            setting.Value = btn.ButtonData;
        }
	}
}
