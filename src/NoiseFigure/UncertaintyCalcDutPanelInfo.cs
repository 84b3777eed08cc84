/*
 * Builds a two-key radio panel (Converter, Amplifier) bound to the UncertaintyCalcDut enum
 * parameter. The constructor calls CreateSoftKeys, groups the two keys, tags each with its enum
 * member, binds the group and registers it. When events are connected, the override also points
 * the enclosing container's active-function control at that same enum parameter.
 */
using System;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel fly-out for the DUT selection.
    /// </summary>
    public class UncertaintyCalcDutPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Converter sits at position 0 and Amplifier at position 1; both are assigned in
        /// CreateSoftKeys before the constructor uses them.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_ConverterKey;
        private IOneOfNSelectionSoftKeyInfo m_AmplifierKey;

        public UncertaintyCalcDutPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "DUT";
            HelpContext = 57004;
            CreateSoftKeys();

            // Built only after CreateSoftKeys, since the key fields are null until then.
            var oneOfNInfoList = new OneOfNInfoList(m_ConverterKey, m_AmplifierKey);
            m_ConverterKey.ButtonData = NoiseFigureEnums.UncertaintyCalcDut.Converter;
            m_AmplifierKey.ButtonData = NoiseFigureEnums.UncertaintyCalcDut.Amplifier;
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDut);
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// Binds the container's active function to the DUT parameter.
        /// </summary>
        protected override void ConnectEvents()
		{
			// Base wiring runs before the container binding below.
			base.ConnectEvents();
			// The direct cast throws if SoftPanel is not an AppCommon.SoftPanel. The as-conversion
			// yields null when the parent is not a SoftPanelContainer, and the binding is then
			// skipped.
			AppCommon.SoftPanelContainer container = ((AppCommon.SoftPanel)base.SoftPanel).ParentControl as AppCommon.SoftPanelContainer;
		    if (container != null)
		    {
		        AppCommon.ActiveFunctionControl activeFunction = container.ActiveFunction;
		        // Gives the container's active-function control the same enum parameter that the
		        // key group is bound to.
		        activeFunction.SelectedObject =
		            _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcDut);
		    }
		}

        /// <summary>
        /// Converter is created in the Selected (DisplayOnly) state and Amplifier as NonSelected.
        /// Both keys have UserEnabled set to false.
        /// </summary>
        private void CreateSoftKeys()
        {
            m_ConverterKey = SoftKeyInfoFactory.CreateInstance(m_ConverterKey);
            m_ConverterKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_ConverterKey.Enabled = true;
            m_ConverterKey.KeyState = AppCommon.SoftKeyStates.DisplayOnly | AppCommon.SoftKeyStates.Selected;
            m_ConverterKey.SetMultilineLabels("Converter");
            m_ConverterKey.Name = "m_ConverterKey";
            m_ConverterKey.Position = 0;
            m_ConverterKey.UserEnabled = false;
            m_ConverterKey.Visible = true;
            m_ConverterKey.HelpContext = 57004;
            Add(m_ConverterKey);

            m_AmplifierKey = SoftKeyInfoFactory.CreateInstance(m_AmplifierKey);
            m_AmplifierKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_AmplifierKey.Enabled = true;
            m_AmplifierKey.KeyState = AppCommon.SoftKeyStates.NonSelected;
            m_AmplifierKey.SetMultilineLabels("Amplifier");
            m_AmplifierKey.Name = "m_AmplifierKey";
            m_AmplifierKey.Position = 1;
            m_AmplifierKey.UserEnabled = false;
            m_AmplifierKey.Visible = true;
            m_AmplifierKey.HelpContext = 57004;
            Add(m_AmplifierKey);
        }
    }
}
