/*
 * Builds a soft-key panel with two mutually exclusive keys, Pwr and LogPwr, bound to the
 * "ModAverageMethod" enum parameter of the data dictionary. The constructor first calls
 * InitializePanel to create and set up both keys. It then groups the keys in a OneOfNInfoList
 * bound to that parameter, with each key carrying its ModAverage value as ButtonData. Both keys
 * share one click handler that returns to the previous panel. When a measurement mode arrives in
 * args[0], the panel and both keys receive the same help context.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.InstInterfaces;
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// A Panel is containing One of N softkeys.
    /// </summary>
    public class ModAvgPanelInfo : SoftPanelInfo
    {
        IDataDictionary m_dataDictionary = null;
        IOneOfNSelectionSoftKeyInfo m_pwrAvgButton = null;
        IOneOfNSelectionSoftKeyInfo m_logPwrAvgButton = null;

        public ModAvgPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_dataDictionary = dic;

            // Create the softkey panel.
            InitializePanel();

            // Create the One of N KeyInfo collection.
            OneOfNInfoList oOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
            { 
                m_pwrAvgButton, 
                m_logPwrAvgButton
            });
            // The `as` cast yields null when the dictionary entry is not an IEnumParameter, so the
            // list is then bound to null.
            oOfNList.BindParameter = dic["ModAverageMethod"] as IEnumParameter;

            // Add the One of N KeyInfo collection to The Panel
            this.OneOfNInfoListCollection.Add(oOfNList);

            // Associate the ButtonData with each of the OneOfNInfos.
            m_pwrAvgButton.ButtonData = ModAverage.Pwr;
            m_logPwrAvgButton.ButtonData = ModAverage.LogPwr;

            // When args is not null it must hold at least one element, because args[0] is read
            // directly after the null check.
            if (args != null && args[0] != null)
            {
                // args[0] must be a boxed MeasMode, or unboxing throws InvalidCastException; EList
                // gives 14052 and every other mode gives 11052.
                int measModId = (Agilent.SA.Measurements.MeasMode)args[0] == MeasMode.EList ?
                    14052 : 11052;
                HelpContext = measModId;
                m_pwrAvgButton.HelpContext = measModId;
                m_logPwrAvgButton.HelpContext = measModId;
            }
        }

        /// <summary>
        /// Initialize the panel.
        /// </summary>
        private void InitializePanel()
        {

            // Create the Pwr Button      
            m_pwrAvgButton = SoftKeyInfoFactory.CreateInstance(m_pwrAvgButton);
            m_pwrAvgButton.ButtonStyle = ImmediateActionStyle.OneOfN;
            m_pwrAvgButton.Enabled = true;
            m_pwrAvgButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            m_pwrAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
            m_pwrAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
            m_pwrAvgButton.Name = m_pwrAvgButton.ToString();
            m_pwrAvgButton.UserEnabled = false;
            m_pwrAvgButton.Visible = true;
            // Both keys use the same handler, so neither key has behaviour of its own beyond its
            // ButtonData.
            m_pwrAvgButton.Click += new EventHandler(OnClick);

            // Create the LogPwr Button.            
            m_logPwrAvgButton = SoftKeyInfoFactory.CreateInstance(m_logPwrAvgButton);
            m_logPwrAvgButton.ButtonStyle = ImmediateActionStyle.OneOfN;
            m_logPwrAvgButton.Enabled = true;
            m_logPwrAvgButton.KeyState = SoftKeyStates.Normal;
            m_logPwrAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
            m_logPwrAvgButton.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
            m_logPwrAvgButton.Name = m_logPwrAvgButton.ToString();
            m_logPwrAvgButton.UserEnabled = false;
            m_logPwrAvgButton.Visible = true;
            m_logPwrAvgButton.Click += new EventHandler(OnClick);

            // Assemble the panel
            Add(m_pwrAvgButton);
            Add(m_logPwrAvgButton);
            // The panel's Name is a fixed string, while its Title comes from the resource helper
            // like the key labels.
            Name = "ModAvgPanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModAvg);
        }

        /// <summary>
        /// Event handler for the manual button. 
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs object</param>
        void OnClick(object sender, EventArgs e)
        {
            // The handler only navigates back and writes no parameter, so any change to
            // ModAverageMethod depends on the OneOfNInfoList binding set in the constructor.
            Previous();
        }
    }
}
