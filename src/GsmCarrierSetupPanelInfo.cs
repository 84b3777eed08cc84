using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Inst.Dignostics;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Utils.UI;
using Keysight.SA.Data;

#if Gsm_Enabled

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Carrier setup panel
    /// </summary>
    public class GsmCarrierSetupPanelInfo : SoftPanelInfo
    {
        private IAutoOneOfNSoftKeyInfo _btsClass;
        private IAutoOneOfNSoftKeyInfo _mcBtsClass;
        private IActiveFunctionSoftKeyInfo _numOfCarriers;
        private IActiveFunctionSoftKeyInfo _refCarrier;
        private IBranchSoftKeyInfo _configureCarriers;       
        private IOneOfNBranchSoftKeyInfo _carrFreqAlloc;
        private IAutoOneOfNSoftKeyInfo _carrierBpf;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">Data dictionary</param>
        /// <param name="args">Panel arguments</param>
        public GsmCarrierSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Initialize panel
            InitializePanel();
        }

        /// <summary>
        /// Initialize panel
        /// </summary>
        private void InitializePanel()
        {
            _btsClass = SoftKeyInfoFactory.CreateInstance(_btsClass);
            _mcBtsClass = SoftKeyInfoFactory.CreateInstance(_mcBtsClass);
            _numOfCarriers = SoftKeyInfoFactory.CreateInstance(_numOfCarriers);
            _refCarrier = SoftKeyInfoFactory.CreateInstance(_refCarrier);
            _configureCarriers = SoftKeyInfoFactory.CreateInstance(_configureCarriers);
            _carrFreqAlloc = SoftKeyInfoFactory.CreateInstance(_carrFreqAlloc);
            _carrierBpf = SoftKeyInfoFactory.CreateInstance(_carrierBpf);

            // BtsClass
            _btsClass.HelpContext = 5545;

            _btsClass.LabelText1 = SoftpanelResources.BTSClass;
            _btsClass.Position = 0;
            _btsClass.KeyState = SoftKeyStates.Normal;
            _btsClass.UserEnabled = false;
            _btsClass.Name = "_btsClass";
            _btsClass.SelectedKeyState = false;
            _btsClass.Visible = true;
            _btsClass.UserEnabled = true;            
            _btsClass.BranchContext = new SoftPanelActivationInfo(typeof(GsmBtsClassPanelInfo));

            // MCBtsClass
            _mcBtsClass.LabelText1 = SoftpanelResources.MCBTSClass;
            _mcBtsClass.HelpContext = -1;
            _mcBtsClass.KeyState = SoftKeyStates.Normal;
            _mcBtsClass.Name = "_mcBtsClass";
            _mcBtsClass.SelectedKeyState = false;
            _mcBtsClass.UserEnabled = false;
            _mcBtsClass.Position = 1;
            _mcBtsClass.RotaryTexts = new List<string>() 
            {
                SoftpanelResources.AutoDet,
                SoftpanelResources.Man
            };
            _mcBtsClass.Visible = true;
            _mcBtsClass.UserEnabled = true;

            _mcBtsClass.BranchContext = new SoftPanelActivationInfo(typeof(GsmMCBtsClassPanelInfo));
            
            _mcBtsClass.Visible = GsmCommonUtilities.IsEnhancedCLicensed();

            //_numOfCarriers
            _numOfCarriers.ButtonStyle = ActiveFunctionStyle.Default;
            _numOfCarriers.Enabled = true;
            _numOfCarriers.HelpContext = 5535;
            _numOfCarriers.KeyState = SoftKeyStates.Normal;
            _numOfCarriers.LabelText1 = SoftpanelResources.Carriers;
            _numOfCarriers.Name = "_numOfCarriers";
            _numOfCarriers.Position = GsmCommonUtilities.IsEnhancedCLicensed() ? 2 : 1;
            _numOfCarriers.UserEnabled = true;
            _numOfCarriers.Visible =  true;

            //_refCarrier
            _refCarrier.ButtonStyle = ActiveFunctionStyle.Default;
            _refCarrier.Enabled = true;
            _refCarrier.HelpContext = 5536;
            _refCarrier.KeyState = SoftKeyStates.Normal;
            _refCarrier.LabelText1 = SoftpanelResources.RefCarrier; 
            _refCarrier.Name = "_refCarrier";
            _refCarrier.Position = GsmCommonUtilities.IsEnhancedCLicensed() ? 3 : 2;
            _refCarrier.UserEnabled = true;
            _refCarrier.Visible =  true;

            _configureCarriers.SetMultilineLabels(SoftpanelResources.GsmConfigureCarriersTitle);

            _configureCarriers.BranchContext = new SoftPanelActivationInfo(typeof(ConfigCarrierPanelInfo), new object[0]);
            _configureCarriers.Enabled = true;
            _configureCarriers.HelpContext = 5537;
            _configureCarriers.KeyState = SoftKeyStates.Normal;
            _configureCarriers.Name = "_configureCarriers";
            _configureCarriers.Position = GsmCommonUtilities.IsEnhancedCLicensed() ? 4 : 3;
            _configureCarriers.UserEnabled = true;
            _configureCarriers.Visible = true;

            _carrFreqAlloc.BranchContext = new SoftPanelActivationInfo(typeof(CarrFeqAllocPanelInfo), new object[0]);
            _carrFreqAlloc.ButtonStyle = OneOfNBranchStyle.Default;
            _carrFreqAlloc.Enabled = true;
            _carrFreqAlloc.HelpContext = 5541;
            _carrFreqAlloc.KeyState = SoftKeyStates.Normal;
            _carrFreqAlloc.LabelText1 = SoftpanelResources.CarrFreqAlloc; 
            _carrFreqAlloc.Name = "_carrFreqAlloc";
            _carrFreqAlloc.Position = GsmCommonUtilities.IsEnhancedCLicensed() ? 5 : 4;
            _carrFreqAlloc.UserEnabled = true;
            _carrFreqAlloc.Visible = true;

            _carrierBpf.DataText = "DataText";
            _carrierBpf.HelpContext = 5546;
            _carrierBpf.KeyState = SoftKeyStates.Normal;
            _carrierBpf.LabelText1 = SoftpanelResources.CarrierBPF;
            _carrierBpf.Name = "_carrierBpf";
            _carrierBpf.SelectedKeyState = false;
            _carrierBpf.UserEnabled = false;
            _carrierBpf.Position = 6;
            _carrierBpf.Visible = true;
            _carrierBpf.UserEnabled = true;            
            _carrierBpf.BranchContext = new SoftPanelActivationInfo(typeof(GsmCarrierBpfPanelInfo));

            Add(_btsClass);
            Add(_mcBtsClass);
            Add(_numOfCarriers);
            Add(_refCarrier);
            Add(_configureCarriers);
            Add(_carrFreqAlloc);
            Add(_carrierBpf);

            Name = "GsmCarrierBpfPanelInfo";
            Title = SoftpanelResources.CarrierSetup;
            ActiveContext = OnActiveContext;

            this.HelpContext = 5534;
        }

        /// <summary>
        /// Connects to the datapool properties and events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            IBooleanParameter btsClassAutoParam
                    = _dataDictionary.SafeGet("BtsClassAuto") as IBooleanParameter;
                if (_btsClass != null && btsClassAutoParam != null)
                {
                    _btsClass.SelectedBooleanParameter = btsClassAutoParam;
                }

                IEnumParameter _btsClassParam
                    = _dataDictionary.SafeGet("BtsClass") as IEnumParameter;
                if (_btsClassParam != null)
                {
                    _btsClassParam.AfterValueChanged += OnBtsClassChanged;
                }                                       

                IBooleanParameter mcBtsClassAutoParam
                    = _dataDictionary.SafeGet("MCBtsClassAutoDet") as IBooleanParameter;
                if (_mcBtsClass != null && mcBtsClassAutoParam != null)
                {
                    _mcBtsClass.SelectedBooleanParameter = mcBtsClassAutoParam;
                }

                IEnumParameter _mcBtsClassParam
                    = _dataDictionary.SafeGet("MCBtsClass") as IEnumParameter;
                if (_mcBtsClassParam != null)
                {
                    _mcBtsClassParam.AfterValueChanged += OnMCBtsClassChanged;
                }

                IIntParameter entryNumOfCarriersParam
                    = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
                if (entryNumOfCarriersParam != null)
                {
                    _numOfCarriers.SelectedDataParameter = entryNumOfCarriersParam;
                    entryNumOfCarriersParam.AfterValueChanged += OnNumOfCarriersChanged;
                }

                IIntParameter entryRefCarrierParam
                    = _dataDictionary.SafeGet("RefCarrier") as IIntParameter;
                if (entryRefCarrierParam != null)
                {
                    _refCarrier.SelectedDataParameter = entryRefCarrierParam;
                }                               

                IEnumParameter entryCarrFreqAllocParam
                    = _dataDictionary.SafeGet("CarrierFreqAllocation") as IEnumParameter;
                if (_carrFreqAlloc != null)
                {
                    _carrFreqAlloc.SelectedEnumParameter = entryCarrFreqAllocParam;
                }                              

                IBooleanParameter carrierBpfAutoParam
                    = _dataDictionary.SafeGet("CarrierBandpassFilterAuto") as IBooleanParameter;
                if (_carrierBpf != null && carrierBpfAutoParam != null)
                {
                    _carrierBpf.SelectedBooleanParameter = carrierBpfAutoParam;
                }

                IEnumParameter carrierBpfParam
                    = _dataDictionary.SafeGet("CarrierBandpassFilter") as IEnumParameter;
                if (carrierBpfParam != null)
                {
                    carrierBpfParam.AfterValueChanged += OnCarrierBpfChanged;
                }                                     
        }

        /// <summary>
        /// Disconnects from the data object properties and events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            
            if (_btsClass != null)
            {
                _btsClass.SelectedBooleanParameter = null;
            }

            IEnumParameter _btsClassParam
              = _dataDictionary.SafeGet("BtsClass") as IEnumParameter;
            if (_btsClassParam != null)
            {
                _btsClassParam.AfterValueChanged -= OnBtsClassChanged;
            }

            if (_mcBtsClass != null)
            {
                _mcBtsClass.SelectedBooleanParameter = null;
            }

            IEnumParameter _mcBtsClassParam
              = _dataDictionary.SafeGet("MCBtsClass") as IEnumParameter;
            if (_mcBtsClassParam != null)
            {
                _mcBtsClassParam.AfterValueChanged -= OnMCBtsClassChanged;
            }
                                     
            IIntParameter entryNumOfCarriersParam
                    = _dataDictionary.SafeGet("NumOfCarriers") as IIntParameter;
            if (entryNumOfCarriersParam != null)
            {
                entryNumOfCarriersParam.AfterValueChanged -= OnNumOfCarriersChanged;
            }

            if (_numOfCarriers != null)
            {
                _numOfCarriers.SelectedDataParameter = null;
            }

            if (_refCarrier != null)
            {
                _refCarrier.SelectedDataParameter = null;
            }                      

            if (_carrFreqAlloc != null)
            {
                _carrFreqAlloc.SelectedEnumParameter = null;
            }            

            if (_carrierBpf != null)
            {
                _carrierBpf.SelectedBooleanParameter = null;
            }

            IEnumParameter carrierBpfParam
                = _dataDictionary.SafeGet("CarrierBandpassFilter") as IEnumParameter;
            if (carrierBpfParam != null)
            {
                carrierBpfParam.AfterValueChanged -= OnCarrierBpfChanged;
            }                                   
        }

        /// <summary>
        /// Sync the panel with the datapool
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            if (_dataDictionary != null)
            {
                IEnumParameter
                    carrierBpfTypeParam =
                        (IEnumParameter)DicUtil.SafeBind(_dataDictionary,
                            "CarrierBandpassFilter", typeof(IEnumParameter));
                if (carrierBpfTypeParam != null)
                {
                    GsmCarrierBandpassFilter filterType =
                        (GsmCarrierBandpassFilter)carrierBpfTypeParam.Value;
                    ChangeCarrierBpf(filterType);
                }

                SetConfigCarriersButtonState();
            }

        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }

        private void OnNumOfCarriersChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                SetConfigCarriersButtonState();
            });
        }

        private void SetConfigCarriersButtonState()
        {
            IIntParameter _nummberOfCarriers = _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers");
            if (_nummberOfCarriers == null) return;

            if (_nummberOfCarriers.Value > 1)
            {
                _configureCarriers.Enabled = true;
            }
            else
            {
                _configureCarriers.Enabled = false;
            }

            IEnumParameter _bsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            IEnumParameter _mcBSClass = _dataDictionary.SafeGet<IEnumParameter>("MCBtsClass");

            if (_bsClass == null || _mcBSClass == null)
                return;

            ChangeBtsClass((GsmBtsClass)_bsClass.Value);
            ChangeMCBtsClass((GsmMultiCarrierBtsClass)_mcBSClass.Value);
        }

        private delegate void carrierBpfDelegate(GsmCarrierBandpassFilter filterType);

        /// <summary>
        /// Event handler for changes in the carrier bandpass filter
        /// </summary>
        private void OnCarrierBpfChanged(object sender, EventArgs e)
        {
            IEnumParameter
                    carrierBpfParam =
                        (IEnumParameter)DicUtil.SafeBind(_dataDictionary,
                            "CarrierBandpassFilter", typeof(IEnumParameter));
            GsmCarrierBandpassFilter filterType =
                        (GsmCarrierBandpassFilter)carrierBpfParam.Value;

            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                ChangeCarrierBpf(filterType);
            });
        }

        /// <summary>
        /// Updates the carrier bandpass filter readback
        /// </summary>
        /// <param name="filterType">The carrier bpf state</param>
        private void ChangeCarrierBpf(GsmCarrierBandpassFilter filterType)
        {
            IEnumParameter _carrierBPFType
              = _dataDictionary.SafeGet<IEnumParameter>("CarrierBandpassFilter");

            // Update the button readback
            _carrierBpf.Readback1 = EnumUtils.GetGuiName((Enum)_carrierBPFType.Value);
        }

        /// <summary>
        /// Handle changes to BTSClass property
        /// </summary>
        /// <param name="sender">Data parameter</param>
        /// <param name="e">Event info</param>
        private void OnBtsClassChanged(object sender, EventArgs e)
        {
            IEnumParameter _bsClass = _dataDictionary.SafeGet<IEnumParameter>("BtsClass");
            GsmBtsClass btsClass = ((GsmBtsClass)_bsClass.Value);

            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                ChangeBtsClass(btsClass);
            });
        }

        /// <summary>
        /// Updates Displayed BTSClass
        /// </summary>
        /// <param name="btsClass">The BTS class</param>
        private void ChangeBtsClass(GsmBtsClass btsClass)
        {
            // Get the guiName with (scpiName)
            string scpiNameString;
            switch (btsClass)
            {
                case GsmBtsClass.Micro:
                    scpiNameString = string.Format(" ({0})", EnumUtils.GetScpiName(GsmBtsClass.Micro));
                    break;
                case GsmBtsClass.Large:
                case GsmBtsClass.Pico:
                    scpiNameString = string.Format(" ({0})", EnumUtils.GetScpiName(GsmBtsClass.Pico));
                    break;
                default:
                    scpiNameString = string.Format(" ({0})", EnumUtils.GetScpiName(GsmBtsClass.Pico));
                    break;
            }

            // Update the button readback
            _btsClass.Readback1 = string.Format("{0}{1}", EnumUtils.GetGuiName(btsClass), scpiNameString);
        }


        /// <summary>
        /// Handle changes to MCBtsClass property
        /// </summary>
        /// <param name="sender">Data parameter</param>
        /// <param name="e">Event info</param>
        private void OnMCBtsClassChanged(object sender, EventArgs e)
        {
            IEnumParameter mcBtsClass = _dataDictionary.SafeGet<IEnumParameter>("MCBtsClass");

            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                ChangeMCBtsClass((GsmMultiCarrierBtsClass)mcBtsClass.Value);
            });
        }

        /// <summary>
        /// Updates MCBtsClass
        /// </summary>
        /// <param name="mcBtsClass">MC BTS Class</param>
        private void ChangeMCBtsClass(GsmMultiCarrierBtsClass mcBtsClass)
        {
            switch (mcBtsClass)
            {
                case GsmMultiCarrierBtsClass.AutoDetect:
                    _mcBtsClass.Readback1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.AutoDetect);
                    break;
                case GsmMultiCarrierBtsClass.Attended:
                    _mcBtsClass.Readback1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.Attended);
                    break;
                case GsmMultiCarrierBtsClass.Unattended:
                    _mcBtsClass.Readback1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.Unattended);
                    break;
                default:
                    _mcBtsClass.Readback1 = EnumUtils.GetGuiName(GsmMultiCarrierBtsClass.AutoDetect);
                    break;
            }

        }
    }
}
#endif //Gsm_Enabled
