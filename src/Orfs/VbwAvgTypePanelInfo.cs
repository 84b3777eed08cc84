/*
 * Builds a three-key panel for the VBW average type. An Auto key stands next to two one-of-N keys,
 * Pwr and LogPwr, which are bound to the "VbwAvgType" enum parameter. Picking Pwr or LogPwr sets
 * the "VbwAvgTypeAuto" flag to false, picking Auto sets it to true, and each key then returns to
 * the previous panel. The constructor reads the flag before building the keys, so the handlers can
 * rely on it. Unlike ModAvgPanelInfo, it sets no help contexts and passes args only to the base
 * class.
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
    public class VbwAvgTypePanelInfo : SoftPanelInfo
    {
        IDataDictionary m_dataDictionary = null;
        /// <summary>
        /// Both click handlers write this flag with no null check, so the dictionary must hold a
        /// boolean parameter named "VbwAvgTypeAuto".
        /// </summary>
        IBooleanParameter m_vbwAvgTypeAuto = null;
        /// <summary>
        /// The Auto key stays outside the OneOfNInfoList and so is not tied to VbwAvgType; it only
        /// raises the auto flag.
        /// </summary>
        IAutoSoftKeyInfo m_autoButton = null;
        IOneOfNSelectionSoftKeyInfo m_pwrAvgButton = null;
        IOneOfNSelectionSoftKeyInfo m_logPwrAvgButton = null;

        public VbwAvgTypePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_dataDictionary = dic;

            m_vbwAvgTypeAuto = dic.SafeGet<IBooleanParameter>("VbwAvgTypeAuto");

            // Create the softkey panel.
            InitializePanel();

            // Create the One of N KeyInfo collection.
            OneOfNInfoList oOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
            { 
                m_pwrAvgButton, 
                m_logPwrAvgButton
            });
            // The `as` cast gives null if the entry is not an IEnumParameter.
            oOfNList.BindParameter = dic["VbwAvgType"] as IEnumParameter;

            // Add the One of N KeyInfo collection to The Panel
            this.OneOfNInfoListCollection.Add(oOfNList);

            // Associate the ButtonData with each of the OneOfNInfos.
            m_pwrAvgButton.ButtonData = ModAverage.Pwr;
            // VbwAvgType is fed ModAverage values, the same ones ModAvgPanelInfo uses for its own
            // two keys.
            m_logPwrAvgButton.ButtonData = ModAverage.LogPwr;
        }

        /// <summary>
        /// Initialize the panel.
        /// </summary>
        private void InitializePanel()
        {
            // Create the Auto Button.
            m_autoButton = SoftKeyInfoFactory.CreateInstance(m_autoButton);
            // The Auto key uses the Standard style instead of OneOfN, and its Enabled, KeyState
            // and Visible are left as the factory created them.
            m_autoButton.ButtonStyle = ImmediateActionStyle.Standard;
            m_autoButton.LabelText1 = Application.ResourceCatalog.SoftpanelResources.Auto;
            // A method-group subscription, the same as the explicit EventHandler form used for the
            // other keys.
            m_autoButton.Click += OnAutoClick;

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
            Add(m_autoButton);
            Add(m_pwrAvgButton);
            Add(m_logPwrAvgButton);
            Name = "VbwAvgTypePanel";
            Title = Application.ResourceCatalog.SoftpanelResources.VbwAvgType;
        }

        /// <summary>
        /// Event handler for the manual button. 
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs object</param>
        void OnClick(object sender, EventArgs e)
        {
            // The flag is cleared before leaving the panel. Pressing LogPwr therefore turns auto
            // off, and the LogPwr value itself depends on the one-of-N binding.
            m_vbwAvgTypeAuto.Value = false;
            Previous();
        }

        void OnAutoClick(object sender, EventArgs e)
        {
            // Sets only the auto flag and leaves VbwAvgType as it was before the panel closes.
            m_vbwAvgTypeAuto.Value = true;
            Previous();
        }
    }
}
