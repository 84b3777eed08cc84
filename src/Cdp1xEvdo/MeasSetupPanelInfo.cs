/*
 * Builds the measurement-setup soft panel over three pages separated by page breaks. Branch keys
 * open sub-panels for measurement type, channel type, MAC position, data channel attributes and
 * advanced settings. The other keys bind straight to numeric, enum or boolean parameters from the
 * data dictionary. Three enum parameters are cached; while events are connected, a change to any
 * of them queues an update of the matching branch key's readback text on ParentControl's thread
 * through ControlsHelper.SafeBeginInvoke. OnActiveContext forces those same updates when the panel
 * becomes active. The Preset key forwards to the MeasurementBase passed as args[0].
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using Agilent.SA.Instrument.Shared;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Summary description for MeasSetupPanelInfo.
    /// </summary>
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from args[0] and used only by the Preset key's handler.
        /// </summary>
        private MeasurementBase m_theMeas;
        protected IOneOfNBranchSoftKeyInfo m_MeasType;
        protected IOneOfNBranchSoftKeyInfo m_ChanType;
        protected IActiveFunctionSoftKeyInfo m_WalshCodeNum;
        protected IRotarySoftKeyInfo m_IQBranch;
        protected IActiveFunctionSoftKeyInfo m_MeasInterval;
        protected IActiveFunctionSoftKeyInfo m_MeasOffset;
        protected IActiveFunctionSoftKeyInfo m_PNOffset;
        protected IActiveFunctionSoftKeyInfo m_SyncStartSlt;
        protected IOneOfNBranchSoftKeyInfo m_MACPos;
        protected IBranchSoftKeyInfo m_DataChanAttr;
        protected IActiveFunctionSoftKeyInfo m_CaptureInterval;
        protected IRotarySoftKeyInfo m_DemBitTriState;
        protected IRotarySoftKeyInfo m_Spectrum;
        protected IBranchSoftKeyInfo m_Advance;
        protected IGreenSoftKeyInfo m_Preset;
        private ResourceManager _res;


        /// <summary>
        /// These three are subscribed in ConnectEvents and unsubscribed in DisconnectEvents, and
        /// their current values drive the readback text of the three branch keys.
        /// </summary>
        private IEnumParameter _MeasTypeValue;
        private IEnumParameter _ChanTypeValue;
        private IEnumParameter _MACPosValue;

        /// <summary>
        /// The nested soft key panel listing all of the measurement setup keys.
        /// </summary>
        /// <param name="data">The underlying data dictionary</param>
        /// <param name="args">An object representing the measurment handling this panel</param>
        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must hold at least one element, and the first must be a MeasurementBase;
            // otherwise this index or cast throws during construction.
            m_theMeas = (MeasurementBase)args[0];

            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

            // These lookups run before any page is built and before ConnectEvents can attach
            // handlers to them.
            _MeasTypeValue = _dataDictionary.SafeGet<IEnumParameter>("MeasType");
            _ChanTypeValue = _dataDictionary.SafeGet<IEnumParameter>("ChannelType");
            _MACPosValue = _dataDictionary.SafeGet<IEnumParameter>("MacPosition");
            
            // Each InitializePanel call fills one page, and positions restart at 0 on every page.
            // The order of the calls and page breaks therefore fixes which page each key lands on.
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
            AddPageBreak();
            InitializePanel3();

            Name = SoftpanelResources.MeasSetupTitle;
            Title = SoftpanelResources.MeasSetupTitle;
            // When the panel becomes active, this handler pushes the current parameter values into
            // the readbacks.
            ActiveContext = new EventHandler(OnActiveContext);            
            HelpContext = 28148;
        }

        /// <summary>
        /// The keys are added in a different order from their Position values. For example, the
        /// Walsh code number key is added last but given position 2.
        /// </summary>
        private void InitializePanel1()
        {
            m_MeasType = SoftKeyInfoFactory.CreateInstance(m_MeasType);
            m_ChanType = SoftKeyInfoFactory.CreateInstance(m_ChanType);
            m_WalshCodeNum = SoftKeyInfoFactory.CreateInstance(m_WalshCodeNum);
            m_IQBranch = SoftKeyInfoFactory.CreateInstance(m_IQBranch);
            m_MeasInterval = SoftKeyInfoFactory.CreateInstance(m_MeasInterval);
            m_MeasOffset = SoftKeyInfoFactory.CreateInstance(m_MeasOffset);

            // MeasType
            m_MeasType.SetMultilineLabels(SoftpanelResources.MeasType);
            // The branch opens MeasTypePanelInfo, which writes MeasType. That change comes back
            // through OnMeasTypeValueChanged to refresh this key's readback.
            m_MeasType.BranchContext = new SoftPanelActivationInfo(typeof(MeasTypePanelInfo));
            m_MeasType.Position = 0;
            m_MeasType.HelpContext = 28149;
            Add(m_MeasType);

            // Chan Type
            m_ChanType.SetMultilineLabels(_res.GetString("ChanType"));
            m_ChanType.BranchContext = new SoftPanelActivationInfo(typeof(ChanTypePanelInfo));
            m_ChanType.Position = 1;
            m_ChanType.HelpContext = 28151;
            Add(m_ChanType);

            // IQ Branch
            m_IQBranch.SetMultilineLabels(_res.GetString("IQBranch"));
            // The rotary key cycles through the values of the IQBranch enum parameter.
            m_IQBranch.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("IQBranch");
            m_IQBranch.Position = 3;
            m_IQBranch.HelpContext = 28153;
            Add(m_IQBranch);

            // Meas Offset
            m_MeasOffset.SetMultilineLabels(SoftpanelResources.MeasOffset);
            m_MeasOffset.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("MeasOffset");
            m_MeasOffset.Position = 5;
            m_MeasOffset.HelpContext = 28155;
            Add(m_MeasOffset);

            // Meas Interval
            m_MeasInterval.SetMultilineLabels(SoftpanelResources.MeasInterval);
            m_MeasInterval.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("MeasInterval");
            m_MeasInterval.Position = 4;
            m_MeasInterval.HelpContext = 28154;
            Add(m_MeasInterval);

            // Walsh Code Number
            m_WalshCodeNum.SetMultilineLabels(_res.GetString("WalshCodeNumber"));
            m_WalshCodeNum.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("WalshCodeNum");
            m_WalshCodeNum.Position = 2;
            m_WalshCodeNum.HelpContext = 28152;
            Add(m_WalshCodeNum);

        }
        private void InitializePanel2()
        {
            m_PNOffset = SoftKeyInfoFactory.CreateInstance(m_PNOffset);
            m_SyncStartSlt = SoftKeyInfoFactory.CreateInstance(m_SyncStartSlt);
            m_MACPos = SoftKeyInfoFactory.CreateInstance(m_MACPos);
            m_DataChanAttr = SoftKeyInfoFactory.CreateInstance(m_DataChanAttr);
            // On this page, position 4 is left without a key; the keys use 0, 1, 2, 3 and 5.
            m_CaptureInterval = SoftKeyInfoFactory.CreateInstance(m_CaptureInterval);

            // PN Offset
            m_PNOffset.SetMultilineLabels(_res.GetString("PNOffset"));
            m_PNOffset.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PNOffset");
            m_PNOffset.Position = 0;
            m_PNOffset.HelpContext = 28156;
            Add(m_PNOffset);

            // Sync Start Slot
            m_SyncStartSlt.SetMultilineLabels(_res.GetString("SyncStartSlot"));
            // In Binary style the key shows On and Off texts. It binds both a numeric slot
            // parameter and a boolean flag parameter.
            m_SyncStartSlt.ButtonStyle = ActiveFunctionStyle.Binary;
            m_SyncStartSlt.BinaryLeftText = SoftpanelResources.On;
            m_SyncStartSlt.BinaryRightText = SoftpanelResources.Off;
            m_SyncStartSlt.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("SyncStartSlot");
            m_SyncStartSlt.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SyncStartFlag");  
            m_SyncStartSlt.Position = 1;
            m_SyncStartSlt.HelpContext = 28157;
            Add(m_SyncStartSlt);

            // MAC Position
            m_MACPos.SetMultilineLabels(_res.GetString("MacPosition"));
            m_MACPos.BranchContext = new SoftPanelActivationInfo(typeof(MACPositionPanelInfo));
            m_MACPos.Position = 2;
            m_MACPos.HelpContext = 28158;
            Add(m_MACPos);

            // Data Chan Attributes
            m_DataChanAttr.SetMultilineLabels((_res.GetString("DataChannelAttributes")));
            m_DataChanAttr.BranchContext = new SoftPanelActivationInfo(typeof(DataChanPanelInfo));
            m_DataChanAttr.Position = 3;
            m_DataChanAttr.HelpContext = 28159;
            Add(m_DataChanAttr);

            // Capture Interval
            m_CaptureInterval.SetMultilineLabels(_res.GetString("CaptureIntvl"));
            m_CaptureInterval.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("CaptureInterval");
            m_CaptureInterval.Position = 5;
            m_CaptureInterval.HelpContext = 28163;
            Add(m_CaptureInterval);
        }

        private void InitializePanel3()
        {
            m_Spectrum = SoftKeyInfoFactory.CreateInstance(m_Spectrum);

            // Spectrum
            m_Spectrum.SetMultilineLabels(SoftpanelResources.Spectrum);
            m_Spectrum.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Spcetrum");
            m_Spectrum.Position = 3;
            m_Spectrum.HelpContext = 28165;
            Add(m_Spectrum);

            // Demod Bits TriState
            m_DemBitTriState = SoftKeyInfoFactory.CreateInstance(m_DemBitTriState);
            m_DemBitTriState.SetMultilineLabels(_res.GetString("DemodBitsTriState"));
            m_DemBitTriState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DemodBitsTriState");
            // These elements map the On label to true and the Off label to false for the bound
            // boolean parameter.
            m_DemBitTriState.AddElement(SoftpanelResources.On, true);
            m_DemBitTriState.AddElement(SoftpanelResources.Off, false);
            m_DemBitTriState.Position = 0;
            m_DemBitTriState.HelpContext = 28164;
            Add(m_DemBitTriState);

            // Advanced
            m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
            m_Advance.SetMultilineLabels(SoftpanelResources.Advanced);
            m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(AdvancePanelInfo));
            m_Advance.Position = 5;
            m_Advance.HelpContext = 28167;
            Add(m_Advance);

            // Preset
            m_Preset = SoftKeyInfoFactory.CreateInstance(m_Preset);
            m_Preset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            // The click runs Preset on the measurement passed in at construction.
            m_Preset.Click = new EventHandler(Preset_Clicked);
            m_Preset.Position = 4;
            m_Preset.HelpContext = 28166;
            Add(m_Preset);



        }

        /// <summary>
        /// Each handler added here has a matching removal in DisconnectEvents. Adding one without
        /// removing it would leave this panel subscribed to the parameter.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _MeasTypeValue.AfterValueChanged += OnMeasTypeValueChanged;

            _ChanTypeValue.AfterValueChanged += OnChanTypeValueChanged;

            _MACPosValue.AfterValueChanged += MACPosValue_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            _MeasTypeValue.AfterValueChanged -= OnMeasTypeValueChanged;

            _ChanTypeValue.AfterValueChanged -= OnChanTypeValueChanged;

            _MACPosValue.AfterValueChanged -= MACPosValue_ValueChanged;
        }

        /// <summary>
        /// The key is not touched here. ChangeMeasTypeValue is queued on ParentControl's thread,
        /// and _MeasTypeValue.Value is read when the delegate runs, not when the event fires.
        /// </summary>
        private void OnMeasTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke((Control)ParentControl,
                new MethodInvoker(delegate { ChangeMeasTypeValue((MeasResultsType)_MeasTypeValue.Value); }));
        }

        private void ChangeMeasTypeValue(MeasResultsType val)
        {
            // The default label shares the AbsoluteLinear branch, so any value not listed shows
            // the "AbsLinear" string. For example, RelativeLog selects the "RelLog" resource.
            switch (val)
            {
                case MeasResultsType.AbsoluteLinear:
                default:
                    m_MeasType.SetMultilineReadback(_res.GetString("AbsLinear"));
                    break;
                case MeasResultsType.AbsoluteLog:
                    m_MeasType.SetMultilineReadback(_res.GetString("AbsLog"));
                    break;
                case MeasResultsType.RelativeLinear:
                    m_MeasType.SetMultilineReadback(_res.GetString("RelLinear"));
                    break;
                case MeasResultsType.RelativeLog:
                    m_MeasType.SetMultilineReadback(_res.GetString("RelLog"));
                    break;
            }
        }

        private void OnChanTypeValueChanged(object sender, EventArgs e)
        {
            // Same queuing pattern: the channel type is read inside the delegate on the UI thread.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl,
                new MethodInvoker(delegate { ChangeChanTypeValue((BurstType)_ChanTypeValue.Value); }));
        }

        private void ChangeChanTypeValue(BurstType val)
        {
            // Values not listed fall to the Data branch. Pilot reads the resource key "Polit"
            // exactly as written.
            switch (val)
            {
                case BurstType.Data:
                default:
                    m_ChanType.SetMultilineReadback(_res.GetString("Data"));
                    break;
                case BurstType.MAC:
                    m_ChanType.SetMultilineReadback(_res.GetString("MAC"));
                    break;
                case BurstType.Pilot:
                    m_ChanType.SetMultilineReadback(_res.GetString("Polit"));
                    break;
                case BurstType.Preamble:
                    m_ChanType.SetMultilineReadback(_res.GetString("Preamble"));
                    break;
            }
        }

        private void MACPosValue_ValueChanged(object sender, EventArgs e)
        {
            // Queues the MAC position readback update on ParentControl's thread, reading the value
            // when the delegate runs.
            ControlsHelper.SafeBeginInvoke((Control)ParentControl,
                new MethodInvoker(delegate { ChangeMACPosValue((MacPosition)_MACPosValue.Value); }));
        }

        /// <summary>
        /// Updates the readback of the MAC position key.
        /// </summary>
        private void ChangeMACPosValue(MacPosition val)
        {
            // Values not listed show the "FullSlot" readback.
            switch (val)
            {
                case MacPosition.FullSlot:
                default:
                    m_MACPos.SetMultilineReadback(_res.GetString("FullSlot"));
                    break;
                case MacPosition.FirstHalfSlot:
                    m_MACPos.SetMultilineReadback(_res.GetString("FirstHalfSlot"));
                    break;
                case MacPosition.SecondHalfSlot:
                    m_MACPos.SetMultilineReadback(_res.GetString("SecondHalfSlot"));
                    break;
            }
        }






        /// <summary>
        /// Delegates the whole preset to the measurement object; this panel resets nothing itself.
        /// </summary>
        private void Preset_Clicked(object sender, EventArgs e)
        {
            m_theMeas.Preset();
        }

        /// <summary>
        /// Calls the three change handlers with a null sender, so the readbacks match the values
        /// current on activation. Each call queues its update through SafeBeginInvoke, just like a
        /// real change event.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            OnMeasTypeValueChanged(null, EventArgs.Empty);
            OnChanTypeValueChanged(null, EventArgs.Empty);
            MACPosValue_ValueChanged(null, EventArgs.Empty);
        }
    }
}
