/*
 * Builds a soft panel of radio keys that choose how an offset frequency is defined, measured from
 * the carrier center or edge to the measurement-bandwidth center or edge. Two extra
 * RF-bandwidth-edge keys are added only in the three channel-power-vs-delay modes. The constructor
 * reads the measurement, builds the keys, and groups them once into _selections. ConnectEvents
 * subscribes UpdatePanel to "Radio Device" and calls it once. UpdatePanel posts work to the parent
 * control that binds _selections to entry 0 (BTS) or 1 (MS) of "OffsetFreqDefineArray". Unlike the
 * fail-mask panel, the same list object is reused, and only its binding changes.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.MAC.Sem;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Sem
{
    public class OffsetFreqDefinePanelInfo : SoftPanelInfo
    {
        #region Protected member variables

        protected IOneOfNSelectionSoftKeyInfo _center;
        protected IOneOfNSelectionSoftKeyInfo _closerEdge;
        protected IOneOfNSelectionSoftKeyInfo _carrierEdgeToCenter;
        protected IOneOfNSelectionSoftKeyInfo _carrierEdgeToEdge;
        /// <summary>
        /// Created only in BurstSpectrumChPowerVsDelayFreq, ...TimeFreq and ...Time modes; in any
        /// other mode they stay null and are neither added to the panel nor to _selections.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo _RFBWEdgeToMeasBWCenterKey;
        protected IOneOfNSelectionSoftKeyInfo _RFBWEdgeToMeasBWEdgeKey;

        /// <summary>
        /// Must be assigned before InitializePanel runs, because every key's help context and the
        /// creation of the two extra keys depend on its MeasurementMode.
        /// </summary>
        private SemMeasurement _semMeas;

        /// <summary>
        /// Created once in the constructor and added to OneOfNInfoListCollection; UpdatePanel
        /// changes only its BindParameter.
        /// </summary>
        protected OneOfNInfoList _selections;
        #endregion
        /// <summary>
        /// The order is required. _semMeas is read by InitializePanel, and _selections can only
        /// wrap the key objects after InitializePanel has created them.
        /// </summary>
        public OffsetFreqDefinePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            if ((constructorArgs != null) && (constructorArgs.Length > 0))
            {
                _semMeas = constructorArgs[0] as SemMeasurement;
            }
            InitializePanel();

            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _center, _closerEdge, _carrierEdgeToCenter, _carrierEdgeToEdge });
            // This uses the same three-mode test as InitializePanel, so the extra keys join the
            // list exactly when they were created. For example, BurstSpectrumChPowerVsDelayFreq
            // gives a six-key list, while BurstSpectrum gives four.
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
            {
                _selections.Add(_RFBWEdgeToMeasBWCenterKey);
                _selections.Add(_RFBWEdgeToMeasBWEdgeKey);
            }
            OneOfNInfoListCollection.Add(_selections);

        }
        /// <summary>
        /// Every key is a radio key that returns to the previous panel when pressed, and its
        /// ButtonData is the OffsetFreqDefineType value it selects.
        /// </summary>
        protected virtual void InitializePanel()
        {
            #region center key
            _center = SoftKeyInfoFactory.CreateInstance(_center) as IOneOfNSelectionSoftKeyInfo;                       
            _center.Name = "_center";
            _center.ButtonData = OffsetFreqDefineType.Center;
            _center.ButtonStyle = ImmediateActionStyle.Radio;
            _center.SetMultilineLabels(SoftpanelResources.CarrierCenterToMeasBWCenter);      
            _center.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _center.Enabled = true;
            _center.KeyState = SoftKeyStates.Normal;

            // The help context is 9083 in the three channel-power-vs-delay modes and 9080
            // otherwise; the same rule is repeated for each common key and for the panel itself.
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
                _center.HelpContext = 9083;
            else
                _center.HelpContext = 9080;
            Add(_center); 
            #endregion

            #region closeredge key
            _closerEdge = SoftKeyInfoFactory.CreateInstance(_closerEdge) as IOneOfNSelectionSoftKeyInfo;
            _closerEdge.Name = "_closerEdge";
            _closerEdge.ButtonData = OffsetFreqDefineType.CloserEdge;
            _closerEdge.ButtonStyle = ImmediateActionStyle.Radio;
            _closerEdge.SetMultilineLabels(SoftpanelResources.CarrierCenterToMeasBWEdge);
            _closerEdge.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _closerEdge.Enabled = true;
            _closerEdge.KeyState = SoftKeyStates.Normal;
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
                _closerEdge.HelpContext = 9083;
            else
                _closerEdge.HelpContext = 9080;         
            Add(_closerEdge); 
            #endregion

            #region carrierEdgeToCenter key
            _carrierEdgeToCenter = SoftKeyInfoFactory.CreateInstance(_carrierEdgeToCenter) as IOneOfNSelectionSoftKeyInfo;
            _carrierEdgeToCenter.Name = "_carrierEdgeToCenter";
            _carrierEdgeToCenter.ButtonData = OffsetFreqDefineType.CarrierEdgeToCenter;
            _carrierEdgeToCenter.ButtonStyle = ImmediateActionStyle.Radio;
            _carrierEdgeToCenter.SetMultilineLabels(SoftpanelResources.CarrierEdgeToMeasBWCenter);
            _carrierEdgeToCenter.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _carrierEdgeToCenter.Enabled = true;
            _carrierEdgeToCenter.KeyState = SoftKeyStates.Normal;
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
                _carrierEdgeToCenter.HelpContext = 9083;
            else
                _carrierEdgeToCenter.HelpContext = 9080;       
            Add(_carrierEdgeToCenter); 
            #endregion

            #region carrierEdgeToEdge key
            _carrierEdgeToEdge = SoftKeyInfoFactory.CreateInstance(_carrierEdgeToEdge) as IOneOfNSelectionSoftKeyInfo;
            _carrierEdgeToEdge.Name = "_carrierEdgeToEdge";
            _carrierEdgeToEdge.ButtonData = OffsetFreqDefineType.CarrierEdgeToEdge;
            _carrierEdgeToEdge.ButtonStyle = ImmediateActionStyle.Radio;
            _carrierEdgeToEdge.SetMultilineLabels(SoftpanelResources.CarrierEdgeToMeasBWEdge);
            _carrierEdgeToEdge.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _carrierEdgeToEdge.Enabled = true;
            _carrierEdgeToEdge.KeyState = SoftKeyStates.Normal;
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
                _carrierEdgeToEdge.HelpContext = 9083;
            else
                _carrierEdgeToEdge.HelpContext = 9080;  
             
            Add(_carrierEdgeToEdge); 
            #endregion

            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
            {
                #region RFBWEdgeToMeasBWCenterKey key
                // Both extra keys always get help context 9083, since they exist only in the three
                // modes that use that value for every key.
                _RFBWEdgeToMeasBWCenterKey = SoftKeyInfoFactory.CreateInstance(_RFBWEdgeToMeasBWCenterKey) as IOneOfNSelectionSoftKeyInfo;
                _RFBWEdgeToMeasBWCenterKey.Name = "_RFBWEdgeToMeasBWCenter";
                _RFBWEdgeToMeasBWCenterKey.ButtonData = OffsetFreqDefineType.RFBWEdgeToMeasBWCenter;
                _RFBWEdgeToMeasBWCenterKey.ButtonStyle = ImmediateActionStyle.Radio;
                _RFBWEdgeToMeasBWCenterKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _RFBWEdgeToMeasBWCenterKey.SetMultilineLabels(SoftpanelResources.RFBWEdgeToMeasBWCenter);
                _RFBWEdgeToMeasBWCenterKey.HelpContext = 9083;
                Add(_RFBWEdgeToMeasBWCenterKey);
                #endregion
                #region RFBWEdgeToMeasBWEdgeKey key
                _RFBWEdgeToMeasBWEdgeKey = SoftKeyInfoFactory.CreateInstance(_RFBWEdgeToMeasBWEdgeKey) as IOneOfNSelectionSoftKeyInfo;
                _RFBWEdgeToMeasBWEdgeKey.Name = "_RFBWEdgeToMeasBWEdge";
                _RFBWEdgeToMeasBWEdgeKey.ButtonData = OffsetFreqDefineType.RFBWEdgeToMeasBWEdge;
                _RFBWEdgeToMeasBWEdgeKey.ButtonStyle = ImmediateActionStyle.Radio;
                _RFBWEdgeToMeasBWEdgeKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _RFBWEdgeToMeasBWEdgeKey.SetMultilineLabels(SoftpanelResources.RFBWEdgeToMeasBWEdge);
                _RFBWEdgeToMeasBWEdgeKey.HelpContext = 9083;
                Add(_RFBWEdgeToMeasBWEdgeKey);
                #endregion
            }

            this.Title = SoftpanelResources.OffsetDefineTitle;
            this.Name = "Offset Define";
            if (_semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTimeFreq || _semMeas.MeasurementMode == MeasMode.BurstSpectrumChPowerVsDelayTime)
                HelpContext = 9083;
            else
                HelpContext = 9080;
        }
        /// <summary>
        /// UpdatePanel is attached as a method group and is then called directly with this and null
        /// arguments, so the list is bound before the device first changes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter<RadioDevice> deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>(
                                                                "Radio Device");

            if (deviceSelection != null)
            {
                deviceSelection.AfterValueChanged += UpdatePanel;
            }

            UpdatePanel(this, null);            
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> deviceSelection = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>(
                                                                "Radio Device");

            if (deviceSelection != null)
            {
                // Removing the method group detaches the same handler that ConnectEvents attached.
                deviceSelection.AfterValueChanged -= UpdatePanel;
            }
        }
        /// <summary>
        /// The mode is read from the "MeasMode" dictionary parameter at call time rather than from
        /// _semMeas. The binding runs through SafeBeginInvoke on the parent control, so it happens
        /// later on that control's thread, not within this call. The first group of modes binds the
        /// BTS entry. The second group binds by device, BTS to entry 0 and MS to entry 1. Other
        /// device values and unlisted modes leave the binding unchanged.
        /// </summary>
        private void UpdatePanel(object sender, EventArgs e)
        {
            IEnumParameter measMode = _dataDictionary.SafeGet<IEnumParameter>("MeasMode");
            IEnumParameter<RadioDevice> deviceSelection = null;
            ControlsHelper.SafeBeginInvoke((Control)base.ParentControl, new MethodInvoker(delegate
            {
                switch ((MeasMode)measMode.Value)
                {
                    case MeasMode.BurstSpectrum:
                    case MeasMode.BurstSpectrumMultiCarrier:
                    case MeasMode.BurstSpectrumVsFrequency:
                    case MeasMode.BurstSpectrumVsTime:
                    case MeasMode.BurstSpectrumTxStabilityLess250k:
                    case MeasMode.Burst:
                    case MeasMode.TxStabilityCaps:
                        SetupPanelWithBS();
                        break;
                    case MeasMode.BurstSpectrumMulticarrierWorldWideTest:
                    case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingIMD:
                    case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingSpectralEmission:
                    case MeasMode.BurstSpectrumMulticarrierWorldWideTestMarkingTotal:
                    case MeasMode.BurstSpectrumTxStabilityGreaterEqualTo250k:
                    case MeasMode.BurstSpectrumChPowerVsDelayFreq:
                    case MeasMode.BurstSpectrumChPowerVsDelayTime:
                    case MeasMode.BurstSpectrumChPowerVsDelayTimeFreq:
                        // Assigned inside the delegate to the local declared outside it, using the
                        // dictionary indexer rather than SafeGet.
                        deviceSelection = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                        if (deviceSelection != null)
                        {
                            switch (deviceSelection.Value)
                            {
                                case RadioDevice.BTS:
                                    SetupPanelWithBS();
                                    break;
                                case RadioDevice.MS:
                                    SetupPanelWithMS();
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }));                      
        }
        private void SetupPanelWithBS()
        {
            // Entry 0 of the array holds the BTS definition; if the array is not found, the
            // previous binding stays.
            IEnumParameterArray ary = _dataDictionary["OffsetFreqDefineArray"] as IEnumParameterArray;
            if (ary != null)
            {
                _selections.BindParameter = (IParameter)ary[0];
            }
        }

        /// <summary>
        /// Entry 1 holds the MS definition. For example, BurstSpectrumChPowerVsDelayTime with
        /// device MS binds ary[1].
        /// </summary>
        private void SetupPanelWithMS()
        {
            IEnumParameterArray ary = _dataDictionary["OffsetFreqDefineArray"] as IEnumParameterArray;
            if (ary != null)
            {
                _selections.BindParameter = (IParameter)ary[1];
            }
        }

        #region public properties
        /// <summary>
        /// These properties expose only the four common keys; the two RF-bandwidth keys have no
        /// accessor.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo CenterKeyIndo
        {
            get { return _center; }
        }
        public IOneOfNSelectionSoftKeyInfo CloserEdgeKeyInfo
        {
            get { return _closerEdge; }
        }
        public IOneOfNSelectionSoftKeyInfo CarrierEdgeToCenterKeyInfo
        {
            get { return _carrierEdgeToCenter; }
        }
        public IOneOfNSelectionSoftKeyInfo CarrierEdgeToEdgeKeyInfo
        {
            get { return _carrierEdgeToEdge; }
        }
        #endregion
    }
}
