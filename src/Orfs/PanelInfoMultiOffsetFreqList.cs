using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Panel Info for Multi Offset Frequency List panel.
    /// </summary>
    public class PanelInfoMultiOffsetFreqList : SoftPanelInfo
    {
        /// <summary>
        /// Standard List choice.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_standardButton = null;

        /// <summary>
        /// Short List choice.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_shortButton = null;

        /// <summary>
        /// Custom List choice.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_customButton = null;

        /// <summary>
        /// Customer's Limited Custom List choice.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_limitedCustomButton = null;

        /// <summary>
        /// Soft key to select minimum frequency type: "Minimum Frequency using Power" OR "Minimum Frequency using DIRECT Time".
        /// </summary>
        IActiveFunctionSoftKeyInfo m_minFreqButton;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">Instance key, data dictionary basically.</param>
        /// <exclude></exclude>
        public PanelInfoMultiOffsetFreqList(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Create the panel.
            InitializeMultiOffsetFreqListPanel();

            // Create the One of N KeyInfo collection.
            OneOfNInfoList oOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_standardButton, m_shortButton, m_customButton, m_limitedCustomButton });
            // Button order in the one-of-N list must line up with the ButtonData assignments
            // below; each key carries the MultiOffsetFreqencyList value it writes.
            oOfNList.BindParameter = dic["MultiOffsetFreqList"] as IParameter;

            // Add the One of N KeyInfo collection to The Panel
            OneOfNInfoListCollection.Add(oOfNList);

            // Associate the ButtonData with each of the OneOfNInfos.
            m_standardButton.ButtonData = MultiOffsetFreqencyList.Standard;
            m_shortButton.ButtonData = MultiOffsetFreqencyList.Short;
            m_customButton.ButtonData = MultiOffsetFreqencyList.Custom;
            m_limitedCustomButton.ButtonData = MultiOffsetFreqencyList.LimitedCustom;

            // Only args[0] is read, and it must be a MeasMode; without it the panel and its keys
            // keep the help context from the base class.
            if (args != null && args[0] != null )
            {
                {
                    // EList uses the 14xxx help range and every other mode the 11xxx range, so any
                    // non-EList mode, not only one, gets 11025.
                    int measModId = (Agilent.SA.Measurements.MeasMode)args[0] == MeasMode.EList ? 
                        14025 : 11025;
                    this.HelpContext = measModId;
                    m_standardButton.HelpContext = measModId;
                    m_shortButton.HelpContext = measModId;
                    m_customButton.HelpContext = measModId;
                    m_limitedCustomButton.HelpContext = measModId;
                }
                // The minimum-frequency key has its own help topic, 14049 for EList and 11049
                // otherwise, set apart from the list keys.
                m_minFreqButton.HelpContext = (Agilent.SA.Measurements.MeasMode)args[0] == MeasMode.EList ? 
                    14049 : 11049;
            }

            // Each time the panel becomes active the key's enabled state is worked out again, so
            // it stays right even if MeasType changed while the panel was hidden.
            ActiveContext += new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Handler for the on active context event.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="ea">EventArgs object</param>
        private void OnActiveContext(object sender, EventArgs ea)
        {
            SwitchMinFreqSoftKeyLabel();
        }

        /// <summary>
        /// Interface that defines opening and closing events here. 
        /// In particular, here we are adding after value change
        /// event handler to the MeasType parameter.
        /// </summary>
        /// <seealso cref="SoftPanelInfo.DisconnectEvents"/>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // MeasType may be absent from the dictionary; then no handler is attached, and
            // DisconnectEvents has to look it up the same way to stay balanced.
            IEnumParameter _measType = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            if (_measType != null)
            {
                _measType.AfterValueChanged += new EventHandler(OnMinFreqValueChanged);
            }
        }

        /// <summary>
        /// Interface that defines opening and closing events here. 
        /// In particular, here we are removing after value change
        /// event handler to the MeasType parameter.
        /// </summary>
        /// <seealso cref="SoftPanelInfo.ConnectEvents"/>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter _measType = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            if (_measType != null)
            {
                // Removing a freshly built delegate works because delegate equality compares
                // target and method, so it matches the one added in ConnectEvents.
                _measType.AfterValueChanged -= new EventHandler(OnMinFreqValueChanged);
            }
        }

        /// <summary>
        /// Initialize the panel
        /// </summary>
        private void InitializeMultiOffsetFreqListPanel()
        {
            // Create the Soft Keys.
            m_standardButton = SoftKeyInfoFactory.CreateInstance(m_standardButton);
            m_shortButton = SoftKeyInfoFactory.CreateInstance(m_shortButton);
            m_customButton = SoftKeyInfoFactory.CreateInstance(m_customButton);
            m_limitedCustomButton = SoftKeyInfoFactory.CreateInstance(m_limitedCustomButton);
            // Min freq setup soft key
            m_minFreqButton = SoftKeyInfoFactory.CreateInstance(m_minFreqButton);
            
            // Branch button setup
            m_standardButton.ButtonStyle = ImmediateActionStyle.Branch;
            m_standardButton.KeyState = SoftKeyStates.Normal;
            m_standardButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Standard);
            m_standardButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FreqList);
            m_standardButton.Name = m_standardButton.ToString();
            m_standardButton.UserEnabled = false;
            // Each list choice returns to the previous panel once chosen rather than opening a
            // submenu.
            m_standardButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            m_shortButton.ButtonStyle = ImmediateActionStyle.Branch;
            m_shortButton.KeyState = SoftKeyStates.Normal;
            m_shortButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Short);
            m_shortButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FreqList);
            m_shortButton.Name = m_shortButton.ToString();
            m_shortButton.UserEnabled = false;
            m_shortButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            m_customButton.ButtonStyle = ImmediateActionStyle.Branch;
            m_customButton.KeyState = SoftKeyStates.Normal;
            m_customButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Custom);
            m_customButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FreqList);
            m_customButton.Name = m_customButton.ToString();
            m_customButton.UserEnabled = false;
            m_customButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            m_limitedCustomButton.ButtonStyle = ImmediateActionStyle.Branch;
            m_limitedCustomButton.KeyState = SoftKeyStates.Normal;
            m_limitedCustomButton.LabelText1 = "Limited Custom";
            m_limitedCustomButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FreqList);
            m_limitedCustomButton.Name = m_limitedCustomButton.ToString();
            m_limitedCustomButton.UserEnabled = false;
            m_limitedCustomButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            // Active function min freq setup soft key
            m_minFreqButton.ButtonStyle = ActiveFunctionStyle.Standard;
            m_minFreqButton.Enabled = true;
            m_minFreqButton.KeyState = SoftKeyStates.Normal;
            m_minFreqButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MinFreqUsing);
            m_minFreqButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.DirectTime);
            m_minFreqButton.Name = "m_minFreqButton";
            m_minFreqButton.UserEnabled = true;
            m_minFreqButton.Visible = true;
            // Its label says "using Direct Time", and the key edits the MinFreqUsingDtd parameter.
            m_minFreqButton.SelectedDataParameter = _dataDictionary["MinFreqUsingDtd"] as IParameter;

            // Add the soft keys to the panel
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                Add(m_standardButton);
                Add(m_shortButton);
                Add(m_customButton);
                Add(m_limitedCustomButton);
            }
            else
            {
                AddBlankKey();
                Add(m_shortButton);
                AddBlankKey();
                AddBlankKey();
            }
            // One blank key always comes before the min-freq key, so it stays in the same slot in
            // both layouts.
            AddBlankKey();
            //Min_Freq_Using soft key
            Add(m_minFreqButton);
            Name = "MultiOffsetFreqListPanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetFreqList);
        }

        /// <summary>
        /// Handler for the AfterValueChanged event for the MeasType parameter. 
        /// Used to toggle the enable/disable of the Minimum Freq softkey.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">EventArgs object</param>
        private void OnMinFreqValueChanged(object sender, EventArgs e)
        {
            // AfterValueChanged may fire off the UI thread, so the key update is marshalled to the
            // soft panel's thread.
            System.Windows.Forms.MethodInvoker del = new System.Windows.Forms.MethodInvoker(() =>
            {
                SwitchMinFreqSoftKeyLabel();
            });
            ControlsHelper.SafeBeginInvoke(SoftPanel, del);
        }

        /// <summary>
        /// Switch the minimum freq soft key label.
        /// </summary>
        private void SwitchMinFreqSoftKeyLabel()
        {
            // There is no null check here, unlike ConnectEvents, so this path assumes the
            // dictionary always holds MeasType.
            IEnumParameter _measType = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            // The min-freq option applies only to the 9 kHz offset and 75 ohm offset measurement
            // types; for any other type the key is disabled.
            if (((MeasType)_measType.Value) == MeasType.Z9kHzOffset ||
                ((MeasType)_measType.Value) == MeasType.Z75OhmsOffset)
            {
                m_minFreqButton.Enabled = true;
            }
            else
            {
                m_minFreqButton.Enabled = false;
            }
        }
    }
}
