/*
 * Builds a panel of six mutually exclusive spec-style choices for one enum parameter: Maximum,
 * 95th and 80th percentile, Median, Mean and Fixed. The caller supplies the parameter's dictionary
 * key and help ID in args. The constructor creates the keys, groups them into a one-of-N list,
 * tags each key with its UncertCalcSpecStyle value and binds the list to the parameter.
 * ConnectEvents then points the hosting container's active-function display at that parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class SpecStylePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_MaximumKey;
        private IOneOfNSelectionSoftKeyInfo m_95PercentKey;
        private IOneOfNSelectionSoftKeyInfo m_80PercentKey;
        private IOneOfNSelectionSoftKeyInfo m_MedianKey;
        private IOneOfNSelectionSoftKeyInfo m_MeanKey;
        private IOneOfNSelectionSoftKeyInfo m_FixedKey;
        /// <summary>
        /// Holds the parameter's dictionary key, taken from args[0]; the constructor and
        /// ConnectEvents both use it to fetch the same parameter.
        /// </summary>
        string m_ParameterKey = string.Empty;
        public SpecStylePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
			Title = "Spec Style";
            // args needs a string at index 0 and an int at index 1. Fewer items or other types
            // throw here or on the next line.
            m_ParameterKey = (string)args[0];
            int helpID = (int)args[1];
            // This must come before the list is built, because until CreateSoftKeys runs all six
            // key fields are null.
            CreateSoftKeys(helpID);

            // List order matches the key positions 0 to 5, so the first entry, Maximum, is also
            // the key that starts out depressed.
            OneOfNInfoList displayModeOneOfList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] 
                { 
                    m_MaximumKey, 
                    m_95PercentKey,
                    m_80PercentKey,
                    m_MedianKey,
                    m_MeanKey, 
                    m_FixedKey
                });
            m_MaximumKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
            m_95PercentKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Percentile95;
            m_80PercentKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Percentile80;
            m_MedianKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Median;
            m_MeanKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Mean;
            m_FixedKey.ButtonData = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            // Binding the group to the parameter links each key's ButtonData to that parameter's
            // values.
            displayModeOneOfList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(m_ParameterKey);
            OneOfNInfoListCollection.Add(displayModeOneOfList);
            HelpContext = helpID;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            SoftPanel parentPanel = (SoftPanel)this.SoftPanel;
            SoftPanelContainer softPanelContainer = parentPanel.ParentControl as SoftPanelContainer;
            // 'as' gives null when the parent is not a SoftPanelContainer, and then the display is
            // left alone; the cast two lines up throws if SoftPanel is of another type.
            if (softPanelContainer != null)
            {
                ActiveFunctionControl activeFunctionControl = softPanelContainer.ActiveFunction;
                activeFunctionControl.SelectedObject = _dataDictionary.SafeGet<IEnumParameter>(m_ParameterKey);
            }
        }
        /// <summary>
        /// Creates the six keys at positions 0 to 5, all sharing one help ID. Only Maximum starts
        /// depressed, and only the first two keys have ButtonStyle set to PopRelease.
        /// </summary>
        private void CreateSoftKeys(int helpID)
        {
            m_MaximumKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MaximumKey);
            m_MaximumKey.ButtonStyle = ImmediateActionStyle.PopRelease;
            m_MaximumKey.Enabled = true;
            m_MaximumKey.KeyState = SoftKeyStates.Depressed;
            m_MaximumKey.SetMultilineLabels("Maximum");
            m_MaximumKey.Name = "m_MaximumKey";
            m_MaximumKey.Position = 0;
            m_MaximumKey.UserEnabled = false;
            m_MaximumKey.Visible = true;
            m_MaximumKey.HelpContext = helpID;
            Add(m_MaximumKey);

            m_95PercentKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_95PercentKey);
            m_95PercentKey.ButtonStyle = ImmediateActionStyle.PopRelease;
            m_95PercentKey.Enabled = true;
            m_95PercentKey.KeyState = SoftKeyStates.Normal;
            m_95PercentKey.SetMultilineLabels("95th %ile");
            m_95PercentKey.Name = "m_95PercentKey";
            m_95PercentKey.Position = 1;
            m_95PercentKey.UserEnabled = false;
            m_95PercentKey.Visible = true;
            m_95PercentKey.HelpContext = helpID;
            Add(m_95PercentKey);

            // From this key on, no ButtonStyle is assigned; the remaining settings follow the same
            // pattern as the keys above.
            m_80PercentKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_80PercentKey);
            m_80PercentKey.Enabled = true;
            m_80PercentKey.KeyState = SoftKeyStates.Normal;
            m_80PercentKey.SetMultilineLabels("80th %ile");
            m_80PercentKey.Name = "m_80PercentKey";
            m_80PercentKey.Position = 2;
            m_80PercentKey.UserEnabled = false;
            m_80PercentKey.Visible = true;
            m_80PercentKey.HelpContext = helpID;
            Add(m_80PercentKey);	

            m_MedianKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MedianKey);
            m_MedianKey.Enabled = true;
            m_MedianKey.KeyState = SoftKeyStates.Normal;
            m_MedianKey.SetMultilineLabels("Median");
            m_MedianKey.Name = "m_MedianKey";
            m_MedianKey.Position = 3;
            m_MedianKey.UserEnabled = false;
            m_MedianKey.Visible = true;
            m_MedianKey.HelpContext = helpID;
            Add(m_MedianKey);	

            m_MeanKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MeanKey);
            m_MeanKey.Enabled = true;
            m_MeanKey.KeyState = SoftKeyStates.Normal;
            m_MeanKey.SetMultilineLabels("Mean");
            m_MeanKey.Name = "m_MeanKey";
            m_MeanKey.Position = 4;
            m_MeanKey.UserEnabled = false;
            m_MeanKey.Visible = true;
            m_MeanKey.HelpContext = helpID;
            Add(m_MeanKey);

            m_FixedKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FixedKey);
            m_FixedKey.Enabled = true;
            m_FixedKey.KeyState = SoftKeyStates.Normal;
            m_FixedKey.SetMultilineLabels("Fixed");
            m_FixedKey.Name = "m_FixedKey";
            m_FixedKey.Position = 5;
            m_FixedKey.UserEnabled = false;
            m_FixedKey.Visible = true;
            m_FixedKey.HelpContext = helpID;
            Add(m_FixedKey);
        }
    }
}
