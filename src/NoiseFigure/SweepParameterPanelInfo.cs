/*
 * Builds a four-key radio panel for choosing the sweep parameter, bound to the
 * UncertaintyCalcSweepParamType enum parameter. The constructor first calls CreateSoftKeys, which
 * creates and adds the keys. It then groups them in a OneOfNInfoList, tags each key with its enum
 * member, binds the list to the parameter and registers it in OneOfNInfoListCollection.
 */
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Child panel fly-out for the  sweep parameter selection.
    /// </summary>
    public class SweepParameterPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// One selection key per enum member (DutNF, DutGain, DutInputMatch, DutOutputMatch), at
        /// panel positions 0 to 3 in that order.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_DutNFKey;
        private IOneOfNSelectionSoftKeyInfo m_DutGainKey;
        private IOneOfNSelectionSoftKeyInfo m_DutInputMatch;
        private IOneOfNSelectionSoftKeyInfo m_DutOutputMatch;

        public SweepParameterPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Sweep Parameter";
            HelpContext = 57025;

            // Must come before the list is built below, because the key fields stay null until
            // CreateSoftKeys assigns them.
            CreateSoftKeys();
            var oneOfNInfoList = new OneOfNInfoList(m_DutNFKey, m_DutGainKey, m_DutInputMatch, m_DutOutputMatch);
            // ButtonData ties each key to the enum member it stands for in the bound parameter.
            // For example, the key labelled "DUT Gain" maps to
            // UncertaintyCalcSweepParamType.DutGain.
            m_DutNFKey.ButtonData = NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF;
            m_DutGainKey.ButtonData = NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain;
            m_DutInputMatch.ButtonData = NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch;
            m_DutOutputMatch.ButtonData = NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch;
            // Binds the whole group to one enum parameter, so the four keys act as alternatives
            // for a single value.
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcSweepParamType);
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// Creates, configures and adds the four keys in position order 0, 1, 2, 3. Each factory
        /// call receives the still-unassigned field and its result replaces that field.
        /// </summary>
        private void CreateSoftKeys()
        {
            m_DutNFKey = SoftKeyInfoFactory.CreateInstance(m_DutNFKey);
            m_DutNFKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_DutNFKey.Enabled = true;
            // DUT NF is the only key created in the Selected state (combined with DisplayOnly);
            // the other three start NonSelected.
            m_DutNFKey.KeyState = AppCommon.SoftKeyStates.DisplayOnly | AppCommon.SoftKeyStates.Selected;
            m_DutNFKey.SetMultilineLabels("Dut NF");
            m_DutNFKey.Name = "m_DutNFKey";
            m_DutNFKey.Position = 0;
            // UserEnabled is set to false on every key in this panel, while Enabled and Visible
            // are set to true.
            m_DutNFKey.UserEnabled = false;
            m_DutNFKey.Visible = true;
            m_DutNFKey.HelpContext = 57025;
            Add(m_DutNFKey);

            m_DutGainKey = SoftKeyInfoFactory.CreateInstance(m_DutGainKey);
            m_DutGainKey.ButtonStyle = AppCommon.ImmediateActionStyle.RadioButton;
            m_DutGainKey.Enabled = true;
            m_DutGainKey.KeyState = AppCommon.SoftKeyStates.NonSelected;
            m_DutGainKey.SetMultilineLabels("DUT Gain");
            m_DutGainKey.Name = "m_DutGainKey";
            m_DutGainKey.Position = 1;
            m_DutGainKey.UserEnabled = false;
            m_DutGainKey.Visible = true;
            m_DutGainKey.HelpContext = 57025;
            Add(m_DutGainKey);

            m_DutInputMatch = SoftKeyInfoFactory.CreateInstance(m_DutInputMatch);
            m_DutInputMatch.Enabled = true;
            m_DutInputMatch.KeyState = AppCommon.SoftKeyStates.NonSelected;
            // The "\n" splits the label over two lines; the output-match key below does the same.
            m_DutInputMatch.SetMultilineLabels("DUT Input\nMatch");
            m_DutInputMatch.Name = "m_DutInputMatch";
            m_DutInputMatch.Position = 2;
            m_DutInputMatch.UserEnabled = false;
            m_DutInputMatch.Visible = true;
            m_DutInputMatch.HelpContext = 57025;
            Add(m_DutInputMatch);

            m_DutOutputMatch = SoftKeyInfoFactory.CreateInstance(m_DutOutputMatch);
            m_DutOutputMatch.Enabled = true;
            m_DutOutputMatch.KeyState = AppCommon.SoftKeyStates.NonSelected;
            m_DutOutputMatch.SetMultilineLabels("DUT Output\nMatch");
            m_DutOutputMatch.Name = "m_DutOutputMatch";
            m_DutOutputMatch.Position = 3;
            m_DutOutputMatch.UserEnabled = false;
            m_DutOutputMatch.Visible = true;
            m_DutOutputMatch.HelpContext = 57025;
            Add(m_DutOutputMatch);
        }
    }
}
