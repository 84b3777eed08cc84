using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class RLMeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// This field is set from args[0] in the constructor, and Preset_Clicked is its only user.
        /// </summary>
        private MeasurementBase m_theMeas;
        private CdpRL1xEvdoViewContainer m_theViewContainer;

        //MeasType
        protected IRotarySoftKeyInfo m_MeasType;                 
        //WalshCodeLength
        protected IActiveFunctionSoftKeyInfo m_WalshCodeLength;  
        //WalshCodeNumber
        protected IActiveFunctionSoftKeyInfo m_WalshCodeNum;
        //IQBranch
        protected IRotarySoftKeyInfo m_IQBranch;
        //MeasInterval
        protected IActiveFunctionSoftKeyInfo m_MeasInterval;
        //MeasOffset
        protected IActiveFunctionSoftKeyInfo m_MeasOffset;

        //SyncType
        protected IOneOfNBranchSoftKeyInfo m_SyncType;
        //SyncStartSlot
        protected IActiveFunctionSoftKeyInfo m_SyncStartSlt;

        //ILongCodeMask
        protected IActiveFunctionSoftKeyInfo m_ILongCodeMask;
        //QLongCodeMask
        protected IActiveFunctionSoftKeyInfo m_QLongCodeMask;
        //ActiveCodeChannel
        protected IOneOfNBranchSoftKeyInfo m_ActiveCodeChannel;        
        //CaptureInterval
        protected IActiveFunctionSoftKeyInfo m_CaptureInterval;

        //Spectrum Option
        protected IRotarySoftKeyInfo m_Spectrum;
        //Advance Option
        protected IBranchSoftKeyInfo m_Advance;

        //Preset
        protected IGreenSoftKeyInfo m_Preset;

        private ResourceManager _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
        /// <summary>
        /// InitializePanel2 reads this once, to decide whether the sync type key is enabled.
        /// </summary>
        private IEnumParameter _subtype;
        /// <summary>
        /// Change events on this parameter drive the sync type readback through
        /// OnSyncTypeValueChanged.
        /// </summary>
        private IEnumParameter _SyncTypeValue;
        /// <summary>
        /// Change events on this parameter drive the active code channel readback through
        /// OnActiveChanValueChanged.
        /// </summary>
        private IEnumParameter _ActiveChanValue;

        public RLMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            _subtype = _dataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            _SyncTypeValue = _dataDictionary.SafeGet<IEnumParameter>("SyncType");
            _ActiveChanValue = _dataDictionary.SafeGet<IEnumParameter>("ActiveCodeChannel");
            // args must hold at least two entries, a MeasurementBase followed by a
            // CdpRL1xEvdoViewContainer. Otherwise the index or the cast throws before any key is
            // built.
            m_theMeas = (MeasurementBase)args[0];
            m_theViewContainer = (CdpRL1xEvdoViewContainer)args[1];
            // Each AddPageBreak moves the keys added after it onto the next page. Position values
            // therefore start again from 0 on each page; page one and page two both use slots 0 to
            // 5.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
            AddPageBreak();
            InitializePanel3();

            this.Name = SoftpanelResources.MeasSetupTitle;
            this.Title = SoftpanelResources.MeasSetupTitle;
            this.HelpContext = 28567;

            // Activation re-reads both enum parameters, so the sync type and active code channel
            // readbacks are current whenever the panel is shown.
            this.ActiveContext = OnActiveContext;
        }

        private void InitializePanel1()
        {
            m_MeasType = SoftKeyInfoFactory.CreateInstance(m_MeasType);
            m_WalshCodeLength = SoftKeyInfoFactory.CreateInstance(m_WalshCodeLength);
            m_WalshCodeNum = SoftKeyInfoFactory.CreateInstance(m_WalshCodeNum);
            m_IQBranch = SoftKeyInfoFactory.CreateInstance(m_IQBranch);
            m_MeasInterval = SoftKeyInfoFactory.CreateInstance(m_MeasInterval);
            m_MeasOffset = SoftKeyInfoFactory.CreateInstance(m_MeasOffset);

            //MeasType
            m_MeasType.SetMultilineLabels(SoftpanelResources.MeasType);
            m_MeasType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            m_MeasType.Position = 0;
            m_MeasType.HelpContext = 28449;
            Add(m_MeasType);

            //WalshCodeLength
            m_WalshCodeLength.SetMultilineLabels(_res.GetString("WalshCodeLength"));
            // Numeric keys bind straight to their dictionary parameter, and this class adds no
            // handler for them.
            m_WalshCodeLength.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("WalshCodeLength");
            m_WalshCodeLength.HelpContext = 28450;
            m_WalshCodeLength.Position = 1;
            Add(m_WalshCodeLength);

            //WalshCodeNum
            m_WalshCodeNum.SetMultilineLabels(_res.GetString("WalshCodeNumber"));
            m_WalshCodeNum.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("WalshCodeNum");
            m_WalshCodeNum.HelpContext = 28451;
            m_WalshCodeNum.Position = 2;
            Add(m_WalshCodeNum);

            //IQBranch
            m_IQBranch.SetMultilineLabels(_res.GetString("IQBranch"));
            m_IQBranch.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("IQBranch");
            m_IQBranch.HelpContext = 28452;
            m_IQBranch.Position = 3;
            Add(m_IQBranch);

            //MeasOffset
            m_MeasOffset.SetMultilineLabels(SoftpanelResources.MeasOffset);
            m_MeasOffset.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("MeasOffset");
            m_MeasOffset.HelpContext = 28454;
            // MeasOffset is added first but takes slot 5. MeasInterval, added after it, takes slot
            // 4.
            m_MeasOffset.Position = 5;
            Add(m_MeasOffset);

            //MeasInterval
            m_MeasInterval.SetMultilineLabels(SoftpanelResources.MeasInterval);
            m_MeasInterval.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("MeasInterval");
            m_MeasInterval.HelpContext = 28455;
            m_MeasInterval.Position = 4;
            Add(m_MeasInterval);

        }

        private void InitializePanel2()
        {
            m_SyncType = SoftKeyInfoFactory.CreateInstance(m_SyncType);
            m_SyncStartSlt = SoftKeyInfoFactory.CreateInstance(m_SyncStartSlt);
            m_CaptureInterval = SoftKeyInfoFactory.CreateInstance(m_CaptureInterval);
            m_ActiveCodeChannel = SoftKeyInfoFactory.CreateInstance(m_ActiveCodeChannel);
            m_ILongCodeMask = SoftKeyInfoFactory.CreateInstance(m_ILongCodeMask);
            m_QLongCodeMask = SoftKeyInfoFactory.CreateInstance(m_QLongCodeMask);

            //SyncType
            m_SyncType.SetMultilineLabels(_res.GetString("SyncType"));
            // The key only opens SyncTypePanelInfo, where the value is chosen. The text shown on
            // this key is set separately by ChangeSyncTypeValue.
            m_SyncType.BranchContext = new SoftPanelActivationInfo(typeof(SyncTypePanelInfo));
            m_SyncType.HelpContext = 28455;
            m_SyncType.Position = 0;
            // Sync type can be chosen only when the physical layer subtype is nonzero. A subtype
            // of 0 disables the key. Enabled is decided once here, from the value the subtype has
            // at construction.
            if ((int)_subtype.Value == 0)
            {
                m_SyncType.Enabled = false;
            }
            else
            {
                m_SyncType.Enabled = true;
            }
            Add(m_SyncType);

            //SyncStartSlot
            m_SyncStartSlt.SetMultilineLabels(_res.GetString("SyncStartSlot"));
            // One key carries two bindings. The On/Off toggle drives SyncStartFlag, and the
            // numeric label edits SyncStartSlot.
            m_SyncStartSlt.ButtonStyle = ActiveFunctionStyle.BooleanButtonWithNumericLabel;
            m_SyncStartSlt.BinaryLeftText = SoftpanelResources.On;
            m_SyncStartSlt.BinaryRightText = SoftpanelResources.Off;
            m_SyncStartSlt.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("SyncStartSlot");
            m_SyncStartSlt.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SyncStartFlag");
            m_SyncStartSlt.HelpContext = 28467;
            m_SyncStartSlt.Position = 4;
            Add(m_SyncStartSlt);


            //ActiveCodeChannel
            m_ActiveCodeChannel.SetMultilineLabels(_res.GetString("ActiveCodeChannel"));
            // The readback for this branch key comes from ChangeActiveChanValue, not from a
            // binding.
            m_ActiveCodeChannel.BranchContext = new SoftPanelActivationInfo(typeof(ActiveCodeChanPanelInfo));
            m_ActiveCodeChannel.HelpContext = 28458;
            m_ActiveCodeChannel.Position = 3;
            Add(m_ActiveCodeChannel);

            //ILongCodeMask
            m_ILongCodeMask.SetMultilineLabels(_res.GetString("ILongCodeMask"));
            // The hex input sub-panel receives the view container, the raw mask parameter and its
            // hex string parameter. The key itself displays the hex string parameter. The Q mask
            // below uses the same pattern with its own pair.
            m_ILongCodeMask.BranchContext = new SoftPanelActivationInfo(typeof(HexInputPanelInfo), m_theViewContainer, _dataDictionary["ILongCodeMask"], _dataDictionary[RLNameStringResults.IHexString]);
            m_ILongCodeMask.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>(RLNameStringResults.IHexString);
            m_ILongCodeMask.HelpContext = 28456;
            m_ILongCodeMask.Position = 1;
            Add(m_ILongCodeMask);

            //QLongCodeMask
            m_QLongCodeMask.SetMultilineLabels(_res.GetString("QLongCodeMask"));
            m_QLongCodeMask.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>(RLNameStringResults.QHexString);
            m_QLongCodeMask.BranchContext = new SoftPanelActivationInfo(typeof(HexInputPanelInfo), m_theViewContainer, _dataDictionary["QLongCodeMask"], _dataDictionary[RLNameStringResults.QHexString]);
            m_QLongCodeMask.HelpContext = 28457;
            m_QLongCodeMask.Position = 2;
            Add(m_QLongCodeMask);

            //CaptureInterval
            m_CaptureInterval.SetMultilineLabels(_res.GetString("CaptureInterval"));
            m_CaptureInterval.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("CaptureInterval");
            m_CaptureInterval.HelpContext = 28468;
            m_CaptureInterval.Position = 5;
            Add(m_CaptureInterval);

        }

        private void InitializePanel3()
        {
            //Spectrum Option
            m_Spectrum = SoftKeyInfoFactory.CreateInstance(m_Spectrum);
            m_Spectrum.SetMultilineLabels(SoftpanelResources.Spectrum);
            m_Spectrum.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Spcetrum");
            m_Spectrum.HelpContext = 28469;
            m_Spectrum.Position = 3;
            Add(m_Spectrum);


            //Advance Option
            m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
            m_Advance.SetMultilineLabels(SoftpanelResources.Advanced);
            // This branch key opens RLAdvancePanelInfo and binds no parameter of its own.
            m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(RLAdvancePanelInfo));
            m_Advance.HelpContext = 28550;
            m_Advance.Position = 5;
            Add(m_Advance);

            m_Preset = SoftKeyInfoFactory.CreateInstance(m_Preset);
            m_Preset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            // Preset acts on the measurement object supplied to the constructor, not on a
            // dictionary parameter.
            m_Preset.Click = Preset_Clicked;
            m_Preset.HelpContext = 28470;
            m_Preset.Position = 4;
            Add(m_Preset);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // DisconnectEvents removes each subscription added here, in matching pairs.
            _SyncTypeValue.AfterValueChanged += OnSyncTypeValueChanged;
            _ActiveChanValue.AfterValueChanged += OnActiveChanValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SyncTypeValue.AfterValueChanged -= OnSyncTypeValueChanged;
            _ActiveChanValue.AfterValueChanged -= OnActiveChanValueChanged;
        }

        private void OnSyncTypeValueChanged(object sender, EventArgs e)
        {
            // The readback update is posted to the thread of ParentControl. The parameter is read
            // inside the posted call, so the text reflects the value at the moment the call runs.
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                ChangeSyncTypeValue((RLSyncType)_SyncTypeValue.Value);
            });
        }

        /// <summary>
        /// This is a two-way choice: Pilot shows the PilotChan resource text, and every other
        /// RLSyncType value shows AuxPilotChan.
        /// </summary>
        private void ChangeSyncTypeValue(RLSyncType val)
        {
            if (val == RLSyncType.Pilot)
            {
                m_SyncType.SetMultilineReadback(_res.GetString("PilotChan"));
            }
            else
            {
                m_SyncType.SetMultilineReadback(_res.GetString("AuxPilotChan"));
            }
        }

        private void OnActiveChanValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                ChangeActiveChanValue((RLActiveCodeChan)_ActiveChanValue.Value);
            });
        }

        /// <summary>
        /// This is a three-way choice: Auto and Combination each get their own text, and every
        /// other RLActiveCodeChan value falls through to the Predefined text.
        /// </summary>
        private void ChangeActiveChanValue(RLActiveCodeChan val)
        {
            if (val == RLActiveCodeChan.Auto)
            {
                m_ActiveCodeChannel.SetMultilineReadback(SoftpanelResources.Auto);
            }
            else if (val == RLActiveCodeChan.Combination)
            {
                m_ActiveCodeChannel.SetMultilineReadback(_res.GetString("Combination"));
            }
            else
            {
                m_ActiveCodeChannel.SetMultilineReadback(_res.GetString("Predefined"));
            }
        }

        private void Preset_Clicked(object sender, EventArgs e)
        {
            // The measurement handles its own preset; this panel does not refresh any key
            // afterwards.
            m_theMeas.Preset();
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Both change handlers are called directly, with a null sender that they ignore. Each
            // one posts a readback refresh from the current value, even when no change event has
            // fired.
            OnSyncTypeValueChanged(null, EventArgs.Empty);
            OnActiveChanValueChanged(null, EventArgs.Empty);
        }
    }
}
