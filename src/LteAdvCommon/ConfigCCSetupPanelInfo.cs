/*
 * Builds the component carrier setup soft panel: a carrier selector plus keys for measure on/off,
 * frequency offset, bandwidth setup and demod, and, only when the first constructor argument is
 * true, keys for TDD uplink-downlink allocation and DwGP length. BindData fetches the shared
 * selector parameter and the per-carrier parameter arrays from the data dictionary.
 * SelectDataObjects then binds each per-carrier key to the array element at the selected carrier's
 * index. A change to the selector rebinds the keys, and a bandwidth change on any carrier
 * refreshes the bandwidth key's supplemental text. The isTDD flag must be set before BindData runs
 * and before the keys are created, because both branch on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.LteAdvEvmCommon;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// Setup the Component Carrier Soft panel.
    /// </summary>
    public class ConfigCCSetupPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Per-carrier keys. SelectDataObjects points their parameters at the selected carrier's
        /// elements instead of rebuilding the keys.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_carrierFreqOffsetKey;
        private IBranchSoftKeyInfo m_bwKey;
        private IBranchSoftKeyInfo m_demod;
        private IOneOfNMenuSoftKeyInfo m_uldlAllocKey;         //uplink-downlink allocation
        private IOneOfNMenuSoftKeyInfo m_dwGPUpLenConfigKey;   //downlink-Guard Period-uplink Configuration(symbol numbers)
        /// <summary>
        /// Carrier selector offering CC0 through CC4. Its value is the index used into every
        /// per-carrier array.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_selectedCCKey;
        private IRotarySoftKeyInfo m_measureCarrierKey;

        /// <summary>
        /// Shared selector parameter whose integer value indexes the arrays below. A change to it
        /// triggers OnSelectedCcChanged.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_selectedCC;
        /// <summary>
        /// Arrays holding one parameter per component carrier, looked up once in BindData. The last
        /// two are fetched only in TDD mode and stay null otherwise.
        /// </summary>
        private IBooleanParameterArray m_measureCarrierArray;
        private IFrequencyParameterArray m_carrierFreqOffsetArray;
        private IEnumParameterArray m_demodLteBwArray;
        private IEnumParameterArray m_uldlAllocArray;
        private IEnumParameterArray m_dwGPUpLenConfigArray;

        /// <summary>
        /// True only when the first constructor argument is a boolean true. It defaults to false,
        /// which leaves the TDD keys and arrays uncreated.
        /// </summary>
        private bool isTDD;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Delegates with no arguments, so the panel is built in the non-TDD layout.
        /// </summary>
        public ConfigCCSetupPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public ConfigCCSetupPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            HelpContext = 53011;
            Title = LteAdvResources.ConfigCCTitle;

            // With no data dictionary, the panel keeps only its title and help context and gets no
            // keys or event hooks.
            if (dic == null)
            {
                return;
            }

            #region SelectedCC

            // The flag is read here, before BindData, because it decides whether the TDD arrays
            // are fetched and the TDD keys are built below.
            if (constructorArgs != null && constructorArgs.Length > 0)
            {
                if (constructorArgs[0] is bool)
                    isTDD = (bool)constructorArgs[0];       
            }

            // Must run before SelectDataObjects and the event hooks, which dereference the fields
            // it fills.
            BindData();

            m_selectedCCKey = SoftKeyInfoFactory.CreateInstance(m_selectedCCKey);
            m_selectedCCKey.ButtonStyle = OneOfNBranchStyle.TokenLeft;
            m_selectedCCKey.KeyState = SoftKeyStates.On;
            m_selectedCCKey.SetMultilineLabels(LteAdvResources.ComponentCarrier);
            // The branch opens a generic one-of-N menu panel that receives this key so it can list
            // the key's choices.
            m_selectedCCKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), m_selectedCCKey);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC0, LteAdvResources.CC0);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC1, LteAdvResources.CC1);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC2, LteAdvResources.CC2);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC3, LteAdvResources.CC3);
            m_selectedCCKey.Add(LteAdvComponentCarrier.CC4, LteAdvResources.CC4);
            m_selectedCCKey.MenuTitle = LteAdvResources.ComponentCarrierTitle;
            m_selectedCCKey.HelpContext = 53012;
            Add(m_selectedCCKey);

            #endregion

            #region Measure Carrier

            // Its rotary texts are set again in SelectDataObjects each time the carrier selection
            // is applied.
            m_measureCarrierKey = AddRotaryKey(RotaryStyle.OnOff, LteAdvResources.MeasureCarrier);
            m_measureCarrierKey.RotaryTexts = new List<string> { SoftpanelResources.On, SoftpanelResources.Off };
            m_measureCarrierKey.HelpContext = 53013;

            #endregion

            #region Carrier Freq Offset

            m_carrierFreqOffsetKey = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.FreqOffset);
            m_carrierFreqOffsetKey.HelpContext = 53014;

            #endregion

            #region BW Setup

            m_bwKey = AddBranchKey(BranchStyle.MenuTitle, LteAdvResources.BWSetup);            
            // Passes the TDD flag on to the bandwidth setup panel as its activation argument.
            m_bwKey.BranchContext = new SoftPanelActivationInfo(typeof(BandwidthSetupPanelInfo),isTDD);

            #endregion

            #region Demod

            m_demod = SoftKeyInfoFactory.CreateInstance(m_demod);
            m_demod.ButtonStyle = BranchStyle.Menu;
            m_demod.LabelText1 = SoftpanelResources.Demod;
            // No carrier index is passed, because the demod panel reads the selected carrier from
            // the data dictionary itself.
            m_demod.BranchContext = new SoftPanelActivationInfo(typeof (DemodPanel));            
            m_demod.HelpContext = 928891;
            Add(m_demod);

            #endregion

            // Built only in TDD mode. SelectDataObjects touches these two keys under the same
            // flag, so they are never used when uncreated.
            if (isTDD)
            {

                #region UL-DL configuration

                m_uldlAllocKey = SoftKeyInfoFactory.CreateInstance(m_uldlAllocKey);
                m_uldlAllocKey.ButtonStyle = OneOfNBranchStyle.TokenRight;
                m_uldlAllocKey.KeyState = SoftKeyStates.On;
                m_uldlAllocKey.SetMultilineLabels(LteAdvResources.UlDlAlloc);
                m_uldlAllocKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), m_uldlAllocKey);    
            
                // Each allocation choice carries a label, a supplemental label and a readback
                // text.
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc0, LteAdvResources.Alloc0, LteAdvResources.Alloc0_Sup, LteAdvResources.Alloc0_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc1, LteAdvResources.Alloc1, LteAdvResources.Alloc1_Sup, LteAdvResources.Alloc1_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc2, LteAdvResources.Alloc2, LteAdvResources.Alloc2_Sup, LteAdvResources.Alloc2_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc3, LteAdvResources.Alloc3, LteAdvResources.Alloc3_Sup, LteAdvResources.Alloc3_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc4, LteAdvResources.Alloc4, LteAdvResources.Alloc4_Sup, LteAdvResources.Alloc4_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc5, LteAdvResources.Alloc5, LteAdvResources.Alloc5_Sup, LteAdvResources.Alloc5_Readback);
                m_uldlAllocKey.Add(LteUlDlAllocationType.Alloc6, LteAdvResources.Alloc6, LteAdvResources.Alloc6_Sup, LteAdvResources.Alloc6_Readback);

                m_uldlAllocKey.HelpContext = 940453;
                Add(m_uldlAllocKey);

                #endregion

                #region DwGP config

                m_dwGPUpLenConfigKey = SoftKeyInfoFactory.CreateInstance(m_dwGPUpLenConfigKey);
                m_dwGPUpLenConfigKey.ButtonStyle = OneOfNBranchStyle.TokenLeft;
                m_dwGPUpLenConfigKey.KeyState = SoftKeyStates.On;
                m_dwGPUpLenConfigKey.SetMultilineLabels(LteAdvResources.DwGpUpLen);
                m_dwGPUpLenConfigKey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), m_dwGPUpLenConfigKey);    
            
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config0, LteAdvResources.Config0);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config1, LteAdvResources.Config1);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config2, LteAdvResources.Config2);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config3, LteAdvResources.Config3);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config4, LteAdvResources.Config4);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config5, LteAdvResources.Config5);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config6, LteAdvResources.Config6);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config7, LteAdvResources.Config7);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config8, LteAdvResources.Config8);
                m_dwGPUpLenConfigKey.Add(LteDwGPUpConfigType.Config9, LteAdvResources.Config9);
            
                m_dwGPUpLenConfigKey.HelpContext = 940454;
                Add(m_dwGPUpLenConfigKey);
            
                #endregion
            }

            // Binds every key to the parameters of the carrier selected right now; it reruns
            // when the selection changes later.
            SelectDataObjects();
            AddEventInfo(m_selectedCC, OnSelectedCcChanged, "AfterValueChanged");
            // Hooks the bandwidth change of all five carriers, not only the selected one, once.
            for (int i = 0; i < 5; i++)
            {
                // Index i runs from 0 to 4, matching the five carriers CC0 to CC4 offered by the
                // selector.
                AddEventInfo(m_demodLteBwArray[i], OnBWKeyChanged, "AfterValueChanged");
            }

            ActiveContext = OnActiveContext;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up the parameters by dictionary key. The TDD-only arrays are left null when isTDD
        /// is false.
        /// </summary>
        private void BindData()
        {
            m_selectedCC = _dataDictionary.SafeGet<IEnumParameter>("SelectedComponentCarrier");
            m_measureCarrierArray = _dataDictionary.SafeGet<IBooleanParameterArray>(
                                            "MeasureCarrier");
            m_carrierFreqOffsetArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(
                                            "ComponentCarrierFreqOffsetArray");
            m_demodLteBwArray = _dataDictionary.SafeGet<IEnumParameterArray>(
                                            "ModeDemodLTEBW");
            if (isTDD)
            {
                m_uldlAllocArray = _dataDictionary.SafeGet<IEnumParameterArray>(
                                                "ModeUlDlAlloc");
                m_dwGPUpLenConfigArray = _dataDictionary.SafeGet<IEnumParameterArray>(
                                                "ModeDwGPUpLenConfig");
            }
        }

        private void OnActiveContext(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// Rather than rebinding inside the value-change event, this hands SelectDataObjects to
        /// ControlsHelper.SafeBeginInvoke with the parent control, so the rebinding is posted to
        /// that control.
        /// </summary>
        private void OnSelectedCcChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(SelectDataObjects));
        }

        /// <summary>
        /// Points every per-carrier key at element ccIndex of its array. For example, if the
        /// selector's value is 2, the measure key binds to m_measureCarrierArray[2] and the offset
        /// key binds to m_carrierFreqOffsetArray[2].
        /// </summary>
        private void SelectDataObjects()
        {
            // The enum value is cast to int and used directly as the array index, so it must fall
            // within the arrays' bounds.
            int ccIndex = (int)m_selectedCC.Value;
            m_selectedCCKey.Param = m_selectedCC;
            m_measureCarrierKey.RotaryTexts = new System.Collections.Generic.List<string> {
                Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On,
                Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off };
            m_measureCarrierKey.SelectedBooleanParameter = m_measureCarrierArray[ccIndex];
            m_carrierFreqOffsetKey.SelectedDataParameter = m_carrierFreqOffsetArray[ccIndex];
            SetBWKeySupplText(ccIndex);
            if (isTDD)
            {
                m_uldlAllocKey.Param = m_uldlAllocArray[ccIndex];
                m_dwGPUpLenConfigKey.Param = m_dwGPUpLenConfigArray[ccIndex];                
            }
        }

        /// <summary>
        /// Whichever carrier's bandwidth changed, the text is recomputed for the currently selected
        /// carrier, since that is the carrier shown on the key.
        /// </summary>
        private void OnBWKeyChanged(object sender, EventArgs ea)
        {
            int ccIndex = (int)m_selectedCC.Value;
            SetBWKeySupplText(ccIndex);
        }

        /// <summary>
        /// Builds the bandwidth key's supplemental text for the carrier at the given index, joining
        /// the bandwidth label and its supplemental label with a space.
        /// </summary>
        private void SetBWKeySupplText(int index)
        {
            string supplText = string.Empty;
            switch ((LteBWType)m_demodLteBwArray[index].Value)
            {
                case LteBWType.B1_4MHz:
                    supplText = LteAdvResources.B1M4 + " " + LteAdvResources.B1M4_Sup;
                    break;
                case LteBWType.B3MHz:
                    supplText = LteAdvResources.B3M + " " + LteAdvResources.B3M_Sup;
                    break;
                // The default case shares the 5 MHz branch, so any value not listed here shows the
                // 5 MHz text.
                case LteBWType.B5MHz:
                default:
                    supplText = LteAdvResources.B5M + " " + LteAdvResources.B5M_Sup;
                    break;
                case LteBWType.B10MHz:
                    supplText = LteAdvResources.B10M + " " + LteAdvResources.B10M_Sup;
                    break;
                case LteBWType.B15MHz:
                    supplText = LteAdvResources.B15M + " " + LteAdvResources.B15M_Sup;
                    break;
                case LteBWType.B20MHz:
                    supplText = LteAdvResources.B20M + " " + LteAdvResources.B20M_Sup;
                    break;                
                case LteBWType.B200kHz:
                    supplText = LteAdvResources.B200K + " " + LteAdvResources.B200K_Sup;
                    break;
            }

            m_bwKey.SupplementalText = supplText;
        }

        #endregion

        /// <summary>
        /// Matches the AddEnumMenuItem shape. It splits the member's display name on the label line
        /// separators, uses the first two pieces as the key's two labels and the whole name as help
        /// text, and returns true so AddEnumMenuKey skips its default item.
        /// </summary>
        private static bool AddTwoSubMenuItem(IOneOfNMenuSoftKeyInfo parentKey, EnumMemberInfo member)                       
        {
            string[] labels = member.DisplayName.Split(SoftKeyInfo.LabelLineSeparators, StringSplitOptions.None);
            string helpText = member.DisplayName;

            parentKey.Add(member.EnumValue, labels[0], labels[1], helpText, parentKey.HelpContext);
            return true;
        }
    }
}
