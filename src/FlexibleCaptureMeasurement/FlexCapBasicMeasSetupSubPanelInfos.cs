/*
 * Builds the soft-key menus for the basic measurement setups: a common filter panel, Basic IQ
 * Data, Basic EVM, Basic PSD, and a base for filter-type selection panels. The constructors that
 * need data-dictionary parameters fetch them by name first and then build their keys. Keys are
 * made through SoftKeyInfoFactory, given labels, positions and help contexts, and added in order.
 * Branch and one-of-N keys open other panels through SoftPanelActivationInfo. Where a key shows an
 * enum readback, the text is set once at build time and then refreshed by an AfterValueChanged
 * handler that ConnectEvents subscribes and DisconnectEvents removes. The filter-type base groups
 * its four selection keys into one list bound to the enum parameter it receives as its first
 * constructor argument.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.App;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.AppPresentation;
using Agilent.SA.Data;
using Agilent.SA.Drawing;
using Agilent.SA.Frequency;
using Agilent.SA.GraphInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurement;
using Agilent.SA.Types;
using Agilent.SA.Units;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    ///<summary>
    /// BasicDiscretePAvTCommonFilterSettingSoftPanelInfo
    /// </summary>
    internal class BasicDiscretePAvTCommonFilterSettingSoftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Built on the FlexCapBasicMeasSetupPanelInfo type, so GetString looks up labels in that
        /// type's resources; every class here uses the same source.
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager;
        
        /// <summary>
        /// Filter Type Soft Key
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_FilterTypeSoftKey;

        /// <summary>
        /// Filter Bandwidth Soft Key
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_FilterBwSoftKey;

        /// <summary> 
        /// Filter Alpha Soft Key
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_FilterAlphaSoftKey;

        /// <summary>
        /// Filter Type
        /// </summary>
        protected IEnumParameter m_FilterType;

        /// <summary>
        /// Filter BW
        /// </summary>
        protected IFrequencyParameter m_FilterBw;

        /// <summary>
        /// Filter Alpha
        /// </summary>
        protected IDoubleParameter m_FilterAlpha;

        /// <summary>
        /// BasicDiscretePAvTCommonFilterSettingSoftPanelInfo constructor
        /// </summary>
        public BasicDiscretePAvTCommonFilterSettingSoftPanelInfo(IDataDictionary dd) : base(dd)
        {
            // Set the resource manager
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Get parameters
            m_FilterType = _dataDictionary.SafeGet<IEnumParameter>("Filter Type");
            // The lookups happen before InitializeSoftkeys because that method reads
            // m_FilterType's formatted value and binds m_FilterBw and m_FilterAlpha to keys.
            // Unassigned fields would fail there.
            m_FilterBw = _dataDictionary.SafeGet<IFrequencyParameter>("Filter BW");
            m_FilterAlpha = _dataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");

            // Must stay after the parameter lookups above.
            InitializeSoftkeys();
        }

        /// <summary>
        /// The initialize softkeys.
        /// </summary>
        protected void InitializeSoftkeys()
        {
            // A fixed literal rather than a resource string, unlike the key labels below.
            Title = "Common";
            
            #region Filter Type Soft Key

            // The factory result is cast to the one-of-N interface that every later line uses, so
            // any other returned type throws InvalidCastException right here.
            m_FilterTypeSoftKey = (IOneOfNMenuSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(m_FilterTypeSoftKey);

            m_FilterTypeSoftKey.ButtonStyle = OneOfNBranchStyle.Default;

            m_FilterTypeSoftKey.LabelText1 = m_ResourceManager.GetString("FilterType");
            
            // Shows the value as it is at build time; OnFilterTypeValueChanged keeps it current
            // once events are connected.
            m_FilterTypeSoftKey.Readback1 = m_FilterType.FormattedValue.ToString();

            m_FilterTypeSoftKey.UserEnabled = true;
            // Enabled is set false after UserEnabled, and nothing in this class sets it back to
            // true.
            m_FilterTypeSoftKey.Enabled = false;

            // Pressing the key opens the filter-type panel and passes m_FilterType in the object
            // array. BasicTxPowerFilterTypePanelInfoBase reads ConstructorArgs[0] the same way, so
            // this array must keep the enum parameter as its first element.
            m_FilterTypeSoftKey.BranchContext = new SoftPanelActivationInfo(
                typeof(BasicDiscretePAvTCommonFilterTypePanelInfo), new object[] { m_FilterType });

            // The three keys take positions 0, 1 and 2 in the order they are added.
            m_FilterTypeSoftKey.Position = 0;
            m_FilterTypeSoftKey.HelpContext = 0;

            Add(m_FilterTypeSoftKey);

            #endregion // Filter Type Soft Key
            
            #region Filter Bandwidth Soft Key

            // The BW and alpha keys are bound through SelectedDataParameter and have no readback
            // handler here; only the filter type key's readback is refreshed manually.
            m_FilterBwSoftKey = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(m_FilterBwSoftKey);

            m_FilterBwSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            
            m_FilterBwSoftKey.LabelText1 = m_ResourceManager.GetString("FilterBW");

            m_FilterBwSoftKey.SelectedDataParameter = m_FilterBw;

            m_FilterBwSoftKey.Position = 1;
            m_FilterBwSoftKey.HelpContext = 0;

            Add(m_FilterBwSoftKey);

            #endregion // m_FilterBwSoftKey

            #region Filter Alpha Soft Key

            m_FilterAlphaSoftKey = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(m_FilterAlphaSoftKey);

            m_FilterAlphaSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;

            m_FilterAlphaSoftKey.LabelText1 = m_ResourceManager.GetString("FilterAlpha");

            m_FilterAlphaSoftKey.SelectedDataParameter = m_FilterAlpha;

            m_FilterAlphaSoftKey.Position = 2;
            m_FilterAlphaSoftKey.HelpContext = 0;

            Add(m_FilterAlphaSoftKey);

            #endregion // m_FilterAlphaSoftKey
        }

        /// <summary>
        /// BasicDiscretePAvTCommonFilterSettingSoftPanelInfo connect events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Only the filter type parameter is watched, because it is the only key in this panel
            // with a hand-set readback.
            m_FilterType.AfterValueChanged += this.OnFilterTypeValueChanged;
        }

        /// <summary>
        /// BasicDiscretePAvTCommonFilterSettingSoftPanelInfo disconnect events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Without this removal, the parameter's event would keep a reference to this panel and
            // keep updating a key that is no longer shown.
            m_FilterType.AfterValueChanged -= this.OnFilterTypeValueChanged;
        }

        /// <summary>
        /// Handle "FilterType" change.
        /// </summary>
        /// <param name="sender">The parameter that's changing.</param>
        /// <param name="e">Event arguments.</param>
        void OnFilterTypeValueChanged(object sender, EventArgs e)
        {
            // The update is queued through SafeBeginInvoke on SoftPanel rather than written
            // inline. Because the value is read inside the lambda, the readback shows whatever the
            // parameter holds when the delegate runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(() =>
            {
                m_FilterTypeSoftKey.Readback1 = m_FilterType.FormattedValue.ToString();
            }));
        }
    }

    ///<summary>
    /// BasicIQDataSoftPanelInfo
    /// 
    /// This is the menu for Basic IQ Data measurement.
    /// </summary>
    internal class BasicIQDataSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Kept as a field because it is read both while building the key and in OnMeasTypeChanged.
        /// </summary>
        private IEnumParameter m_MeasTypeParam;//measurement type parameter

        private IActiveFunctionSoftKeyInfo m_DigitalIFBwSoftKey;
        private IOneOfNMenuSoftKeyInfo m_MeasTypeSoftKey;

        /// <summary>
        /// BasicIQDataSoftPanelInfo constructor
        /// </summary>	
        public BasicIQDataSoftPanelInfo(IDataDictionary dd) : base(dd)
        {
            // Set the resource manager
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Must be fetched before InitializeSoftkeys, which reads its Value for the initial
            // readback.
            m_MeasTypeParam = dd.SafeGet<IEnumParameter>("Basic IQ Data Measurement Type");

            InitializeSoftkeys();

            // Name and Title are set after the keys are built. HelpContext is assigned 35179 both
            // here and at the end of InitializeSoftkeys, so the final value is the same either
            // way.
            Name = "BasicIQDataSoftPanel";
            Title = m_ResourceManager.GetString("BasicIQData");
            HelpContext = 35179;
        }

        #region Initialization

        private void InitializeSoftkeys()
        {
            #region DigitalIFBwSoftKey

            m_DigitalIFBwSoftKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_DigitalIFBwSoftKey);
            m_DigitalIFBwSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            m_DigitalIFBwSoftKey.LabelText1 = m_ResourceManager.GetString("DigitalIFBW");
            // This parameter is looked up inline and not kept in a field, because no handler here
            // needs it again.
            m_DigitalIFBwSoftKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Basic IQ Data Digital IF BW");

            m_DigitalIFBwSoftKey.Position = 0;
            m_DigitalIFBwSoftKey.HelpContext = 35194;
            Add(m_DigitalIFBwSoftKey);

            #endregion

            #region MeasTypeSoftKey

            m_MeasTypeSoftKey = (IOneOfNMenuSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MeasTypeSoftKey);
            m_MeasTypeSoftKey.ButtonStyle = OneOfNBranchStyle.Default;
            m_MeasTypeSoftKey.LabelText1 = m_ResourceManager.GetString("MeasType");
            // Value is unboxed to ListSequencerBasicIQDataMeasType, so a value of any other type
            // throws InvalidCastException. GetGuiName supplies the displayed text.
            m_MeasTypeSoftKey.Readback1 = ((ListSequencerBasicIQDataMeasType)m_MeasTypeParam.Value).GetGuiName();
            // Unlike the common filter panel's branch, no constructor arguments are passed to the
            // target panel.
            m_MeasTypeSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(BasicIQDataMeasurementTypeSoftPanelInfo));

            m_MeasTypeSoftKey.Position = 1;
            m_MeasTypeSoftKey.HelpContext = 35260;
            Add(m_MeasTypeSoftKey);

            #endregion

            HelpContext = 35179;
        }

        #endregion

        #region Event Handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_MeasTypeParam.AfterValueChanged += this.OnMeasTypeChanged;
        }

        protected override void DisconnectEvents()
        {
            // Unsubscribes before calling the base, which is the reverse of the order used in
            // ConnectEvents.
            m_MeasTypeParam.AfterValueChanged -= this.OnMeasTypeChanged;
            base.DisconnectEvents();
        }

        void OnMeasTypeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(SoftPanel,
                new MethodInvoker(() =>
                {
                    // Uses the same cast and GetGuiName call as the build-time readback, so both
                    // paths show the same text for a given value.
                    m_MeasTypeSoftKey.Readback1 = ((ListSequencerBasicIQDataMeasType)m_MeasTypeParam.Value).GetGuiName();
                }));
        }

        #endregion
    }

    ///<summary>
    /// BasicEVMSoftPanelInfo
    /// </summary>
    internal class BasicEVMSoftPanelInfo : SoftPanelInfo
    {
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Both enum parameters are read while building the readbacks. Only m_ModFormatParam is
        /// subscribed to afterwards, so m_RefFilterParam is read only during InitializeSoftkeys.
        /// </summary>
        private IEnumParameter m_ModFormatParam;//modulation format parameter
        private IEnumParameter m_RefFilterParam;//Ref Filter parameter

        /// <summary>
        /// DigitalIFBw Soft Key
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_DigitalIFBwSoftKey;

        /// <summary>
        /// Modulation Format Soft Key
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_ModulationFormatSoftKey;

        /// <summary>
        /// Symbol Rate Soft Key
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_SymbolRateSoftKey;

        /// <summary>
        /// Meas Interval Soft Key
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_MeasIntervalSoftKey;

        /// <summary>
        /// Burst Search Mode Soft Key
        /// </summary>
        private IRotarySoftKeyInfo m_BurstSearchModeSoftKey;

        /// <summary>
        /// The TestLimits form link button's soft key.
        /// </summary>
        IBranchSoftKeyInfo m_TestLimitsSoftKey;

        /// <summary>
        /// Ref Filter Soft Key
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_RefFilterSoftKey;

        /// <summary>
        /// Alpha Soft Key
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_AlphaSoftKey;

        /// <summary>
        /// BasicEVMSoftPanelInfo constructor
        /// </summary>	
        public BasicEVMSoftPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // Set the resource manager
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // Fetched before InitializeSoftkeys, which casts both values for the readbacks.
            m_ModFormatParam = dd.SafeGet<IEnumParameter>("Basic Evm Modulation Format");
            m_RefFilterParam = dd.SafeGet<IEnumParameter>("Basic Evm Ref Filter");

            InitializeSoftkeys();

            Name = "BasicEVMSoftPanel";
            Title = m_ResourceManager.GetString("BasicEvm");
            HelpContext = 37071;
        }

        #region Initialization

        private void InitializeSoftkeys()
        {
            #region DigitalIFBwSoftKey

            m_DigitalIFBwSoftKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_DigitalIFBwSoftKey);
            m_DigitalIFBwSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            m_DigitalIFBwSoftKey.LabelText1 = m_ResourceManager.GetString("DigitalIFBW");
            m_DigitalIFBwSoftKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Basic Evm Digital IFBW");

            m_DigitalIFBwSoftKey.Position = 0;
            m_DigitalIFBwSoftKey.HelpContext = 37072;
            Add(m_DigitalIFBwSoftKey);

            #endregion

            #region ModulationFormatSoftKey

            m_ModulationFormatSoftKey = (IOneOfNMenuSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ModulationFormatSoftKey);
            // The Wide style carries a two-line label. The literal strings here, and on several
            // keys below, do not come from the resource manager.
            m_ModulationFormatSoftKey.ButtonStyle = OneOfNBranchStyle.Wide;
            m_ModulationFormatSoftKey.LabelText1 = "Modulation";
            m_ModulationFormatSoftKey.LabelText2 = "Format";
            // The unboxing cast throws InvalidCastException if the parameter holds anything other
            // than a ListSequencerBasicEvmModulationFormat.
            m_ModulationFormatSoftKey.Readback1 = ((ListSequencerBasicEvmModulationFormat)m_ModFormatParam.Value).GetGuiName();
            m_ModulationFormatSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(BasicEvmModulationFormatSoftPanelInfo));

            m_ModulationFormatSoftKey.Position = 1;
            m_ModulationFormatSoftKey.HelpContext = 37073;
            Add(m_ModulationFormatSoftKey);

            #endregion

            #region SymbolRateSoftKey

            m_SymbolRateSoftKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_SymbolRateSoftKey);
            m_SymbolRateSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            m_SymbolRateSoftKey.LabelText1 = "Symbol Rate";
            // Symbol rate and measurement interval are looked up by name inline and edited through
            // the key's bound parameter.
            m_SymbolRateSoftKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Basic Evm Symbol Rate");

            m_SymbolRateSoftKey.Position = 2;
            m_SymbolRateSoftKey.HelpContext = 37074;
            Add(m_SymbolRateSoftKey);

            #endregion

            #region MeasIntervalSoftKey

            m_MeasIntervalSoftKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MeasIntervalSoftKey);
            m_MeasIntervalSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            m_MeasIntervalSoftKey.LabelText1 = "Meas Interval";
            m_MeasIntervalSoftKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Basic Evm Meas Interval");

            m_MeasIntervalSoftKey.Position = 3;
            m_MeasIntervalSoftKey.HelpContext = 37075;
            Add(m_MeasIntervalSoftKey);

            #endregion

            #region BurstSearchModeSoftKey

            // A rotary key that toggles a boolean parameter instead of editing a numeric value.
            m_BurstSearchModeSoftKey = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_BurstSearchModeSoftKey);
            m_BurstSearchModeSoftKey.ButtonStyle = RotaryStyle.Default;
            m_BurstSearchModeSoftKey.LabelText1 = "Burst Search";
            // Supplies the two element texts from resources in On, Off order. The key is then
            // bound to the boolean parameter through SelectedBooleanParameter.
            m_BurstSearchModeSoftKey.AddElement(m_ResourceManager.GetString("On"), m_ResourceManager.GetString("Off"));
            m_BurstSearchModeSoftKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Basic Evm Burst Search Mode");

            m_BurstSearchModeSoftKey.Position = 4;
            m_BurstSearchModeSoftKey.HelpContext = 37076;
            Add(m_BurstSearchModeSoftKey);

            #endregion

            #region TestLimitsSoftKey

            // This branch key gets no Position, unlike the first four keys. It is marked
            // horizontal with its selected state set.
            m_TestLimitsSoftKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_TestLimitsSoftKey);
            m_TestLimitsSoftKey.ButtonStyle = BranchStyle.Default;
            m_TestLimitsSoftKey.KeyState = SoftKeyStates.Horizontal;
            // The label lines come from SoftpanelResources.Limits rather than the resource manager
            // used for other labels.
            m_TestLimitsSoftKey.SetMultilineLabels(SoftpanelResources.Limits);
            m_TestLimitsSoftKey.SelectedKeyState = true;
            m_TestLimitsSoftKey.UserEnabled = true;

            // Opens the test limits panel without constructor arguments.
            m_TestLimitsSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(BasicEvmTestLimitsPanelInfo));
            m_TestLimitsSoftKey.HelpContext = 37093;

            Add(m_TestLimitsSoftKey);

            #endregion

            // Ref Filter and Alpha are added after this break, so they come after the first five
            // keys rather than among them.
            AddPageBreak(); 
            
            #region RefFilterSoftKey

            m_RefFilterSoftKey = (IOneOfNMenuSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_RefFilterSoftKey);
            m_RefFilterSoftKey.ButtonStyle = OneOfNBranchStyle.Default;
            m_RefFilterSoftKey.KeyState = SoftKeyStates.Horizontal;
            m_RefFilterSoftKey.LabelText1 = "Ref Filter";
            // The unboxing cast to ListSequencerBasicEvmRefFilter throws InvalidCastException on a
            // value of another type. This readback is written only here.
            m_RefFilterSoftKey.Readback1 = ((ListSequencerBasicEvmRefFilter)m_RefFilterParam.Value).GetGuiName();
            m_RefFilterSoftKey.SelectedKeyState = true;
            m_RefFilterSoftKey.UserEnabled = true;
            m_RefFilterSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(BasicEvmRefFilterSoftPanelInfo));

            // Help context 0 is used for both keys after the break, as it is for the common filter
            // keys.
            m_RefFilterSoftKey.HelpContext = 0;
            Add(m_RefFilterSoftKey);

            #endregion

            #region AlphaSoftKey

            m_AlphaSoftKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AlphaSoftKey);
            m_AlphaSoftKey.ButtonStyle = ActiveFunctionStyle.WithLabel;
            m_AlphaSoftKey.KeyState = SoftKeyStates.Horizontal;
            m_AlphaSoftKey.LabelText1 = "Alpha / BT";
            // Bound by name to the EVM filter alpha parameter. The label "Alpha / BT" is a
            // literal, not a resource string.
            m_AlphaSoftKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Basic Evm Filter Alpha");
            m_AlphaSoftKey.SelectedKeyState = true;
            m_AlphaSoftKey.UserEnabled = true;

            m_AlphaSoftKey.HelpContext = 0;
            Add(m_AlphaSoftKey);

            #endregion

            // Same value the constructor assigns after this method returns.
            HelpContext = 37071;
        }

        #endregion // Initialization

        #region Event Handling

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Only the modulation format readback is refreshed on change.
            m_ModFormatParam.AfterValueChanged += this.OnModFormatChanged;
        }

        protected override void DisconnectEvents()
        {
            // Removes the handler before the base cleanup, mirroring ConnectEvents in reverse.
            m_ModFormatParam.AfterValueChanged -= this.OnModFormatChanged;
            base.DisconnectEvents();
        }

        void OnModFormatChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(SoftPanel,
                new MethodInvoker(() =>
                {
                    // The value is read when the queued delegate runs, so a burst of changes shows
                    // the latest value.
                    m_ModulationFormatSoftKey.Readback1 = ((ListSequencerBasicEvmModulationFormat)m_ModFormatParam.Value).GetGuiName();
                }));
        }

        #endregion
    }

    ///<summary>
    /// BasicPSDSoftPanelInfo
    /// </summary>
    internal class BasicPSDSoftPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Used only for the title; the key labels here come from SoftpanelResources.
        /// </summary>
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// The ref channel form link button's soft key.
        /// </summary>
        IBranchSoftKeyInfo m_RefChannelSoftKey;

        /// <summary>
        /// The offset limits form link button's soft key.
        /// </summary>
        IBranchSoftKeyInfo m_OffsetLimitsSoftKey;

        /// <summary>
        /// BasicPSDSoftPanelInfo constructor
        /// </summary>	
        public BasicPSDSoftPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // Set the resource manager
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // No parameters are needed here, because both keys only branch to other panels.
            InitializeSoftkeys();

            Name = "BasicPSDSoftPanel";
            Title = m_ResourceManager.GetString("BasicPsd");
            HelpContext = 37080;
        }

        #region Initialization

        private void InitializeSoftkeys()
        {
            #region RefChannelSoftKey

            // Both keys are horizontal branch keys with their selected state set and no Position
            // assigned. They are distinguished only by label, target panel, and the order they are
            // added.
            m_RefChannelSoftKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_RefChannelSoftKey);
            m_RefChannelSoftKey.ButtonStyle = BranchStyle.Default;
            m_RefChannelSoftKey.KeyState = SoftKeyStates.Horizontal;
            m_RefChannelSoftKey.SetMultilineLabels(SoftpanelResources.RefChannel);
            m_RefChannelSoftKey.SelectedKeyState = true;
            m_RefChannelSoftKey.UserEnabled = true;

            // Opens the reference channel panel without passing any arguments.
            m_RefChannelSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapBasicPSDRefChannelPanelInfo));

            m_RefChannelSoftKey.HelpContext = 37082;
            Add(m_RefChannelSoftKey);

            #endregion // RefChannelSoftKey

            #region OffsetLimitsSoftKey

            m_OffsetLimitsSoftKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_OffsetLimitsSoftKey);
            m_OffsetLimitsSoftKey.ButtonStyle = BranchStyle.Default;
            m_OffsetLimitsSoftKey.KeyState = SoftKeyStates.Horizontal;
            m_OffsetLimitsSoftKey.SetMultilineLabels(SoftpanelResources.OffsetLimits);
            m_OffsetLimitsSoftKey.SelectedKeyState = true;
            m_OffsetLimitsSoftKey.UserEnabled = true;

            m_OffsetLimitsSoftKey.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapBasicPSDOffsetLimitsPanelInfo));

            // Shares help context 37082 with the reference channel key.
            m_OffsetLimitsSoftKey.HelpContext = 37082;
            Add(m_OffsetLimitsSoftKey);

            #endregion // OffsetLimitsSoftKey

            HelpContext = 37080;
        }

        #endregion // Initialization

        #region Event Handling

        protected override void ConnectEvents()
        {
            // Neither override adds subscriptions, since this panel has no readbacks to refresh.
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        #endregion
    }

    ///<summary>
    /// BasicTxPowerFilterTypePanelInfoBase
    /// </summary>
    internal abstract class BasicTxPowerFilterTypePanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// Assigned from ConstructorArgs[0] and bound to the one-of-N group built in the
        /// constructor.
        /// </summary>
        private IEnumParameter m_FilterType;
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Gaussian Soft Key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_Gaussian;

        /// <summary>
        /// Flat Top Soft Key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_FlatTop;

        /// <summary>
        /// RRC Soft Key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_RRC;

        /// <summary>
        /// Short Nyquist Soft Key
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_ShortNyquist;

        #region Constructor

        /// <summary>
        /// ConstructorArgs must be non-null and non-empty, and its first element must be an
        /// IEnumParameter. An empty array throws IndexOutOfRangeException, and a wrong type throws
        /// InvalidCastException.
        /// </summary>
        public BasicTxPowerFilterTypePanelInfoBase(IDataDictionary _dataDictionary, object[] ConstructorArgs)
            : base(_dataDictionary, ConstructorArgs)
        {
            // Set the resource manager
            m_ResourceManager = new ResourceManager(typeof(FlexCapBasicMeasSetupPanelInfo));

            // The first one must be FilterType
            m_FilterType = (IEnumParameter)ConstructorArgs[0];

            // Virtual calls from a constructor run before any derived constructor body, so
            // overrides of InitializeSoftkeys and InitializeHelpContext must not depend on fields
            // that derived constructors assign.
            InitializeSoftkeys();
            // Runs after the keys exist, so a derived class can set help contexts on m_Gaussian,
            // m_FlatTop, m_RRC and m_ShortNyquist here.
            InitializeHelpContext(); // calls abstract method which must be defined in child classes

            // The group must be built after InitializeSoftkeys. An override that skips creating
            // any of the four keys would put null entries into the list.
            OneOfNInfoList oneOfNInfo = new OneOfNInfoList();
            oneOfNInfo.AddRange(new ISoftKeyInfo[] { m_Gaussian, m_FlatTop, m_RRC, m_ShortNyquist });
            // Binding the group to m_FilterType links the four selection keys to that enum
            // parameter, with each key's ButtonData naming its value.
            oneOfNInfo.BindParameter = m_FilterType;
            OneOfNInfoListCollection.Add(oneOfNInfo);
        }

        #endregion // Constructor

        #region Initialization

        /// <summary>
        /// The initialize help context is an abstract method.
        /// </summary>
        protected abstract void InitializeHelpContext();

        /// <summary>
        /// Virtual, so derived panels can change or extend the key set. Name and Title are also set
        /// here, so an override that does not call the base must set them itself.
        /// </summary>
        protected virtual void InitializeSoftkeys()
        {
            #region GaussianSoftKey

            m_Gaussian = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_Gaussian);
            m_Gaussian.ButtonStyle = ImmediateActionStyle.Default;
            // Each selection key uses ReturnToPrevious, so choosing a filter type goes back to the
            // panel that opened this one.
            m_Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_Gaussian.LabelText1 = m_ResourceManager.GetString("Gaussian");
            // The ListSequencerBandwidthFilterType value this key stands for in the bound group.
            // The four keys use Gaussian, FlatTop, RootRaisedCosine and ShortNyquist.
            m_Gaussian.ButtonData = ListSequencerBandwidthFilterType.Gaussian;
            m_Gaussian.KeyState = SoftKeyStates.Horizontal;
            Add(m_Gaussian);

            #endregion

            #region FlatTopSoftKey

            m_FlatTop = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FlatTop);
            m_FlatTop.ButtonStyle = ImmediateActionStyle.Default;
            m_FlatTop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_FlatTop.LabelText1 = m_ResourceManager.GetString("FlatTop");
            m_FlatTop.ButtonData = ListSequencerBandwidthFilterType.FlatTop;
            m_FlatTop.KeyState = SoftKeyStates.Horizontal;
            Add(m_FlatTop);

            #endregion

            #region RRCSoftKey

            m_RRC = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_RRC);
            // Uses the WithLabel style with two resource label lines, unlike the single-line
            // Default keys around it.
            m_RRC.ButtonStyle = ImmediateActionStyle.WithLabel;
            m_RRC.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RRC.LabelText1 = m_ResourceManager.GetString("RRC_Label1");
            m_RRC.LabelText2 = m_ResourceManager.GetString("RRC_Label2");
            m_RRC.ButtonData = ListSequencerBandwidthFilterType.RootRaisedCosine;
            m_RRC.KeyState = SoftKeyStates.Horizontal;
            Add(m_RRC);

            #endregion

            #region ShortNyquist

            m_ShortNyquist = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ShortNyquist);
            m_ShortNyquist.ButtonStyle = ImmediateActionStyle.Default;
            m_ShortNyquist.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ShortNyquist.LabelText1 = m_ResourceManager.GetString("ShortNyquist");
            m_ShortNyquist.ButtonData = ListSequencerBandwidthFilterType.ShortNyquist;
            m_ShortNyquist.KeyState = SoftKeyStates.Horizontal;
            Add(m_ShortNyquist);

            #endregion

            // Set at the end so both fields are in place before the constructor builds the
            // one-of-N group.
            Name = "FilterType";
            Title = m_ResourceManager.GetString("FilterType");
        }

        #endregion // Initialization
    }
}
