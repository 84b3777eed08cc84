/*
 * Builds a two-key radio panel (Auto, Manual) bound to the UncertaintyCalcInstrument enum
 * parameter. The constructor calls CreateSoftKeys, groups the keys, tags each with its enum
 * member, binds the group and registers it. When events are connected, the override also points
 * the enclosing container's active-function control at that parameter.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel fly-out for instrument selection.
    /// </summary>
    public class UncertaintyCalcInstPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Auto sits at position 0 and Manual at position 1; both are assigned in CreateSoftKeys
        /// before the constructor groups them.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_AutoKey;
        private IOneOfNSelectionSoftKeyInfo m_ManualKey;

        public UncertaintyCalcInstPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Instrument";
            HelpContext = 57007;
            CreateSoftKeys();
            // Built only after CreateSoftKeys, since the key fields are null until then.
            var oneOfNInfoList = new OneOfNInfoList(m_AutoKey, m_ManualKey);
            m_AutoKey.ButtonData = NoiseFigureEnums.UncertaintyCalcInstrument.Auto;
            m_ManualKey.ButtonData = NoiseFigureEnums.UncertaintyCalcInstrument.Manual;
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstrument);
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// Binds the container's active function to the instrument parameter.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Base wiring runs before the container binding below.
            base.ConnectEvents();
            // The direct cast throws if SoftPanel is not an AppCommon.SoftPanel. When the parent
            // is not a SoftPanelContainer, container is null and no binding is made.
            AppCommon.SoftPanelContainer container = ((AppCommon.SoftPanel)base.SoftPanel).ParentControl as AppCommon.SoftPanelContainer;
            if (container != null)
                container.ActiveFunction.SelectedObject =
                    _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcInstrument);
        }

        /// <summary>
        /// Auto is created in the Selected (DisplayOnly) state and Manual as NonSelected. Both keys
        /// have UserEnabled set to false and use help context 57007, as the panel does.
        /// </summary>
        private void CreateSoftKeys()
        {
            m_AutoKey = SoftKeyInfoFactory.CreateInstance(m_AutoKey);
            m_AutoKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_AutoKey.Enabled = true;
            m_AutoKey.KeyState = AppCommon.SoftKeyStates.DisplayOnly | AppCommon.SoftKeyStates.Selected;
            m_AutoKey.SetMultilineLabels("Auto");
            m_AutoKey.Name = "m_AutoKey";
            m_AutoKey.Position = 0;
            m_AutoKey.UserEnabled = false;
            m_AutoKey.Visible = true;
            m_AutoKey.HelpContext = 57007;
            Add(m_AutoKey);

            m_ManualKey = SoftKeyInfoFactory.CreateInstance(m_ManualKey);
            m_ManualKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_ManualKey.Enabled = true;
            m_ManualKey.KeyState = AppCommon.SoftKeyStates.NonSelected;
            m_ManualKey.SetMultilineLabels("Manual");
            m_ManualKey.Name = "m_ManualKey";
            m_ManualKey.Position = 1;
            m_ManualKey.UserEnabled = false;
            m_ManualKey.Visible = true;
            m_ManualKey.HelpContext = 57007;
            Add(m_ManualKey);
        }
    }
}
