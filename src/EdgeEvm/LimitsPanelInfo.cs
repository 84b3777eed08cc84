/*
 * Builds a limits softkey panel that has two rotary keys (limit test On/Off and test condition
 * Normal/Extreme), a branch key that opens RmsEvmLimitsPanelInfo, and six active-function keys,
 * each tied to a limit parameter in the data dictionary. The constructor creates and configures
 * every key first, so the keys exist before events are connected or the panel is activated. While
 * connected, the panel watches the TestCondition, BTSType and Radio Device parameters. A change to
 * any of them, or the panel becoming active, runs SyncPanelToDataObjects. That method re-points
 * each active-function key to the dictionary parameter for the current device, condition and, for
 * frequency error, BTS type.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.EdgeEvm;

namespace Agilent.SA.Measurements.EdgeEvm
{
	/// <summary>
	/// EVM limits panel definition
	/// </summary>
	public class LimitsPanelInfo : SoftPanelInfo
	{
		#region Private variables
		/// <summary>
		/// The rotary keys are tied to single boolean or enum parameters that never change. The
		/// active-function keys below are re-bound at run time by SyncPanelToDataObjects.
		/// </summary>
		private IRotarySoftKeyInfo			_limitTest;				
		private IRotarySoftKeyInfo			_testCondition;		
		
		/// <summary>
		/// Has no data parameter of its own; it only opens another panel.
		/// </summary>
		private IBranchSoftKeyInfo			_rmsEvmLimits;		
		/// <summary>
		/// Each of these six keys edits whichever limit parameter SyncPanelToDataObjects last chose
		/// for it.
		/// </summary>
		private IActiveFunctionSoftKeyInfo	_peakEvm;				
		private IActiveFunctionSoftKeyInfo	_95pctTileEvm;		
		private IActiveFunctionSoftKeyInfo	_iqOriginOffset;				
		private IActiveFunctionSoftKeyInfo	_freqError;
        private IActiveFunctionSoftKeyInfo _rmsPhaseErrGmsk;
        private IActiveFunctionSoftKeyInfo _peakPhaseErrGmsk;
		#endregion

		#region Constructors
        /// <summary>
        /// InitializePanel runs inside the constructor, so every softkey field is set before
        /// ConnectEvents, the change handlers or OnActiveContext can use it.
        /// </summary>
        public LimitsPanelInfo(IDataDictionary dic)
            : base(dic)
		{		
			InitializePanel();
		}
		#endregion
		
		#region Private methods
		
		/// <summary>
		/// Create, configure and add the softkeys of the panel
		/// </summary>
		private void InitializePanel()
		{
			// One resource set, looked up by manifest name in the executing assembly, supplies the
			// properties of every key and the panel title.
			ResourceManager rm = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.LimitsPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());		
				
			// The fields are still null when they are passed here. The argument gives the call
			// only its declared interface type, and the result is cast back to that same
			// interface.
			_limitTest = (IRotarySoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_limitTest);
			_testCondition = (IRotarySoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_testCondition);

			_rmsEvmLimits = (IBranchSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_rmsEvmLimits);
			_peakEvm = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_peakEvm);
			_95pctTileEvm = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_95pctTileEvm);
			_iqOriginOffset = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_iqOriginOffset);
			_freqError = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_freqError);
            _rmsPhaseErrGmsk = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_rmsPhaseErrGmsk);
            _peakPhaseErrGmsk = (IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_peakPhaseErrGmsk);
			
			// Each prefix ends with a dot and selects that key's group of entries in the shared
			// resource set.
			_limitTest.SetPropertiesFromResource("Limits.LimitTest.", rm);				
			_testCondition.SetPropertiesFromResource("Limits.TestCondition.", rm);
			
			_rmsEvmLimits.SetPropertiesFromResource("Limits.RmsEvmLimits.", rm);
			_peakEvm.SetPropertiesFromResource("Limits.PeakEvm.", rm);
			_95pctTileEvm.SetPropertiesFromResource("Limits.95PctTileEvm.", rm);			
			_iqOriginOffset.SetPropertiesFromResource("Limits.IqOriginOffset.", rm);
			_freqError.SetPropertiesFromResource("Limits.FreqError.", rm);
            _rmsPhaseErrGmsk.SetPropertiesFromResource("Limits.RmsPhaseErrGmskLimits.", rm);
            _peakPhaseErrGmsk.SetPropertiesFromResource("Limits.PeakPhaseErrGmskLimits.", rm);

			// The On and Off elements map to true and false. The 'as' cast gives null if the
			// dictionary entry is missing or is not a boolean parameter, and that null is what the
			// key receives.
			_limitTest.ButtonStyle = RotaryStyle.OnOff;			
			_limitTest.Enabled = true;
			_limitTest.HelpContext = 10523;			
			_limitTest.KeyState = SoftKeyStates.Normal;
			_limitTest.Name = "_limitTest";				
			_limitTest.UserEnabled = false;
			_limitTest.Visible = true;
			_limitTest.AddElement("On", true);
			_limitTest.AddElement("Off", false);		
			_limitTest.SelectedBooleanParameter = _dataDictionary["LimistTest"] as IBooleanParameter;

			// This key writes the same TestCondition parameter that ConnectEvents watches, so
			// choosing Extreme here leads to all six active-function keys being re-bound.
			_testCondition.ButtonStyle = RotaryStyle.OnOff;
			_testCondition.Enabled = true;
			_testCondition.HelpContext = 10524;	
			_testCondition.KeyState = SoftKeyStates.Normal;
			_testCondition.Name = "_testCondition";
			_testCondition.UserEnabled = false;
			_testCondition.Visible = true;
			_testCondition.AddElement("Normal", TestConditionType.Normal);
			_testCondition.AddElement("Extreme", TestConditionType.Extreme);
			_testCondition.SelectedEnumParameter = _dataDictionary["TestCondition"] as IEnumParameter; 
			
			_rmsEvmLimits.ButtonStyle = BranchStyle.Normal;
			_rmsEvmLimits.Enabled = true;
			_rmsEvmLimits.KeyState = SoftKeyStates.Normal;
			_rmsEvmLimits.Name = "_rmsEvmLimits"; 
			_rmsEvmLimits.UserEnabled = false;
			_rmsEvmLimits.Visible = true;
			// Pressing this key activates a new RmsEvmLimitsPanelInfo, found by its type.
			_rmsEvmLimits.BranchContext = new SoftPanelActivationInfo(typeof(RmsEvmLimitsPanelInfo));
			
			_peakEvm.ButtonStyle = ActiveFunctionStyle.Normal; 
			_peakEvm.Enabled = true;
			_peakEvm.HelpContext = 10529;
			_peakEvm.KeyState = SoftKeyStates.Normal;
			_peakEvm.Name = "_peakEvm";
			_peakEvm.UserEnabled = false;
			_peakEvm.Visible = true;
			// Starts on the BTS Normal variant. SyncPanelToDataObjects replaces it once the panel
			// becomes active or a watched parameter changes.
			_peakEvm.SelectedDataParameter = _dataDictionary["LimitEvmPeakBtsNormal"] as IParameter;
			
			_95pctTileEvm.ButtonStyle = ActiveFunctionStyle.Normal;
			_95pctTileEvm.Enabled = true;
			_95pctTileEvm.HelpContext = 10533;
			_95pctTileEvm.KeyState = SoftKeyStates.Normal;
			_95pctTileEvm.Name = "_95pctTileEvm";
			_95pctTileEvm.UserEnabled = false;
			_95pctTileEvm.Visible = true;
			// Same starting rule as the peak EVM key: BTS Normal until the first sync.
			_95pctTileEvm.SelectedDataParameter = _dataDictionary["LimitEvm95percentBtsNormal"] as IParameter;
			
			_iqOriginOffset.ButtonStyle = ActiveFunctionStyle.Normal;
			_iqOriginOffset.Enabled = true;
			_iqOriginOffset.HelpContext = 10537;
			_iqOriginOffset.KeyState = SoftKeyStates.Normal;
			_iqOriginOffset.Name = "_iqOriginOffset";
			_iqOriginOffset.UserEnabled = false;
			_iqOriginOffset.Visible = true;
			// BTS Normal to start; after a sync it follows the device and the condition.
			_iqOriginOffset.SelectedDataParameter = _dataDictionary["LimitIqOffsetBtsNormal"] as IParameter;
			
			_freqError.ButtonStyle = ActiveFunctionStyle.Normal;
			_freqError.Enabled = true;
			_freqError.HelpContext = 10541;
			_freqError.KeyState = SoftKeyStates.Normal;
			_freqError.Name = "_freqError";
			_freqError.UserEnabled = false;
			_freqError.Visible = true;
			// Starts on the non-Pico BTS Normal variant. After a sync it can also switch to a Pico
			// variant.
			_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrBtsNormal"] as IParameter;
			
			// The two phase-error keys use the indented style; the other four active-function keys
			// use Normal.
			_rmsPhaseErrGmsk.ButtonStyle = ActiveFunctionStyle.IndentedKey;
			_rmsPhaseErrGmsk.Enabled = true;
			_rmsPhaseErrGmsk.HelpContext = 10584;
			_rmsPhaseErrGmsk.KeyState = SoftKeyStates.Normal;
			_rmsPhaseErrGmsk.Name = "_rmsPhaseErr";
			_rmsPhaseErrGmsk.UserEnabled = false;
			_rmsPhaseErrGmsk.Visible = true;
            _rmsPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrRmsBtsNormalGmsk"] as IParameter;

            _peakPhaseErrGmsk.ButtonStyle = ActiveFunctionStyle.IndentedKey;
			_peakPhaseErrGmsk.Enabled = true;
			_peakPhaseErrGmsk.HelpContext = 10585;
			_peakPhaseErrGmsk.KeyState = SoftKeyStates.Normal;
			_peakPhaseErrGmsk.Name = "_peakPhaseErr";
			_peakPhaseErrGmsk.UserEnabled = false;
			_peakPhaseErrGmsk.Visible = true;
            _peakPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrPeakBtsNormalGmsk"] as IParameter;

			
			// Add buttons to panel
			this.Add(_limitTest);
			// Keys are added in the order they are listed here.
			this.Add(_testCondition);
		
            this.Add(_rmsEvmLimits);
            this.Add(_peakEvm);
            this.Add(_95pctTileEvm);
            this.Add(_iqOriginOffset);
            this.Add(_freqError);
            this.Add(_rmsPhaseErrGmsk);
            this.Add(_peakPhaseErrGmsk);
			
			// The title comes from the same resource set as the key properties. OnActiveContext
			// re-syncs the key bindings whenever the panel becomes the active context.
			this.Title = rm.GetString("Limits.Title");
			this.Name = "LimitsPanel";
			this.ActiveContext = new EventHandler(OnActiveContext);
			this.HelpContext = 10569;
			
		}
		
		/// <summary>
		///  Subscribe to changes of the parameters that select the limits
		/// </summary>
		protected override void ConnectEvents()
		{
			// The base class's own event wiring runs first. Then each of the three parameters is
			// bound by name. If a lookup returns null, that subscription is skipped and the others
			// still go ahead.
			base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter testCondition = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "TestCondition", typeof(IEnumParameter));
                if (testCondition != null)
                {
                    testCondition.AfterValueChanged += OnTestConditionChanged;
                }

                IEnumParameter btsType = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "BTSType", typeof(IEnumParameter));
                if (btsType != null)
                {
                    btsType.AfterValueChanged += OnBtsTypeChanged;
                }

                // This parameter is typed by RadioDevice, so it is bound as
                // IEnumParameter<RadioDevice> and not as the plain IEnumParameter used for the
                // other two.
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>));
                if (radioDevice != null)
                {
                    radioDevice.AfterValueChanged += OnRadioDeviceChanged;
                }
            }
		}

		/// <summary>
		/// Mirrors ConnectEvents: each parameter is looked up again under the same name, and the
		/// same handler is removed from it. Keep the names and handlers the same in both methods so
		/// that every subscription has a matching removal.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IEnumParameter testCondition = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "TestCondition", typeof(IEnumParameter));
                if (testCondition != null)
                {
                    testCondition.AfterValueChanged -= OnTestConditionChanged;
                }

                IEnumParameter btsType = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "BTSType", typeof(IEnumParameter));
                if (btsType != null)
                {
                    btsType.AfterValueChanged -= OnBtsTypeChanged;
                }

                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>));
                if (radioDevice != null)
                {
                    radioDevice.AfterValueChanged -= OnRadioDeviceChanged;
                }
            }
		}
		
		/// <summary>
		/// The three change handlers are identical and ignore sender and e. Each one passes the
		/// re-sync to SafeBeginInvoke on the parent control, so it runs through the control's
		/// invoke queue and not inside the change notification itself.
		/// </summary>
		private void OnTestConditionChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() {SyncPanelToDataObjects();}));
		}

		private void OnBtsTypeChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() {SyncPanelToDataObjects();}));
		}

		private void OnRadioDeviceChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(delegate() {SyncPanelToDataObjects();}));
		}

        delegate void syncPanelToDataObjectDelegate();
        /// <summary>
        /// Needs all three parameters. If any lookup returns null, nothing is re-bound and every
        /// key keeps its earlier parameter. Any device other than BTS takes the Ms names, and any
        /// condition other than Normal takes the Extreme names. For example, Radio Device MS with
        /// condition Extreme binds the peak EVM key to LimitEvmPeakMsExtreme.
        /// </summary>
        private void SyncPanelToDataObjects()
		{
            if (_dataDictionary != null)
			{
                IEnumParameter testCondition = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "TestCondition", typeof(IEnumParameter));
                IEnumParameter btsType = (IEnumParameter)DicUtil.SafeBind(_dataDictionary, "BTSType", typeof(IEnumParameter));
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>));

				if (testCondition != null && btsType!= null && radioDevice != null)
				{
					// Every key follows the same pattern: first the device selects Bts or Ms, then
					// the condition selects Normal or Extreme, and the result is a dictionary
					// name.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
                            _peakEvm.SelectedDataParameter = _dataDictionary["LimitEvmPeakBtsNormal"] as IParameter;
						}
						else
						{
                            _peakEvm.SelectedDataParameter = _dataDictionary["LimitEvmPeakBtsExtreme"] as IParameter;
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
                            _peakEvm.SelectedDataParameter = _dataDictionary["LimitEvmPeakMsNormal"] as IParameter;
						}
						else
						{
                            _peakEvm.SelectedDataParameter = _dataDictionary["LimitEvmPeakMsExtreme"] as IParameter;
						}
					}
					
					
					// Same two-level choice for the 95th percentile EVM key. For example, BTS with
					// Normal gives LimitEvm95percentBtsNormal.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_95pctTileEvm.SelectedDataParameter = _dataDictionary["LimitEvm95percentBtsNormal"] as IParameter;
						}
						else
						{
							_95pctTileEvm.SelectedDataParameter = _dataDictionary["LimitEvm95percentBtsExtreme"] as IParameter;
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_95pctTileEvm.SelectedDataParameter = _dataDictionary["LimitEvm95percentMsNormal"] as IParameter;
						}
						else
						{
							_95pctTileEvm.SelectedDataParameter = _dataDictionary["LimitEvm95percentMsExtreme"] as IParameter;
						}
					}
		
					
					// Same two-level choice for the IQ origin offset key.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_iqOriginOffset.SelectedDataParameter = _dataDictionary["LimitIqOffsetBtsNormal"] as IParameter;
						}
						else
						{
							_iqOriginOffset.SelectedDataParameter = _dataDictionary["LimitIqOffsetBtsExtreme"] as IParameter;
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_iqOriginOffset.SelectedDataParameter = _dataDictionary["LimitIqOffsetMsNormal"] as IParameter;
						}
						else
						{
							_iqOriginOffset.SelectedDataParameter = _dataDictionary["LimitIqOffsetMsExtreme"] as IParameter;
						}
					}				
					
					
					// Frequency error is the only key that also reads btsType, and only on the BTS
					// branch. For example, BTS, Pico and Normal give LimitFreqErrBtsPicoNormal,
					// while any other BTS type with Normal gives LimitFreqErrBtsNormal. For a
					// non-BTS device the BTS type is ignored. Even so, the whole method still
					// requires btsType to be non-null.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((GsmBtsType)btsType.Value != GsmBtsType.Pico)
						{
							if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
							{
								_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrBtsNormal"] as IParameter;
							}
							else
							{
								_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrBtsExtreme"] as IParameter;
							}
						}
						else
						{
							if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
							{
								_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrBtsPicoNormal"] as IParameter;
							}
							else
							{
								_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrBtsPicoExtreme"] as IParameter;
							}
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrMsNormal"] as IParameter;
						}
						else
						{
							_freqError.SelectedDataParameter = _dataDictionary["LimitFreqErrMsExtreme"] as IParameter;
						}
					}
					
					
					// The phase-error names carry a Gmsk suffix but otherwise follow the same
					// device and condition pattern. For example, MS with Extreme gives
					// LimitPhaseErrRmsMsExtremeGmsk.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_rmsPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrRmsBtsNormalGmsk"] as IParameter;
						}
						else
						{
							_rmsPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrRmsBtsExtremeGmsk"] as IParameter;
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_rmsPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrRmsMsNormalGmsk"] as IParameter;
						}
						else
						{
							_rmsPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrRmsMsExtremeGmsk"] as IParameter;
						}
					}
					
					
					// Last of the six re-bindings. There is no BTS-type split here, unlike
					// frequency error.
					if (radioDevice.Value == RadioDevice.BTS)
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_peakPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrPeakBtsNormalGmsk"] as IParameter;
						}
						else
						{
							_peakPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrPeakBtsExtremeGmsk"] as IParameter;
						}
					}
					else
					{
						if ((TestConditionType)testCondition.Value == TestConditionType.Normal)
						{
							_peakPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrPeakMsNormalGmsk"] as IParameter;
						}
						else
						{
							_peakPhaseErrGmsk.SelectedDataParameter = _dataDictionary["LimitPhaseErrPeakMsExtremeGmsk"] as IParameter;
						}
					}
				}
			}				
		}

		/// <summary>
		/// Runs the re-sync directly, not through SafeBeginInvoke as the parameter-change handlers
		/// do.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
			SyncPanelToDataObjects();
		}

		#endregion

		#region Public properties
		/// <summary>
		/// Rotary softkey to turn the limit test on or off
		/// </summary>
		public Agilent.SA.Application.IRotarySoftKeyInfo LimitTest
		{
			get 
			{
				// Returns the key created in InitializePanel; it is never reassigned afterwards.
				return _limitTest;
			}
		}
		
		/// <summary>
		/// Rotary softkey to select the test condition
		/// </summary>
		public Agilent.SA.Application.IRotarySoftKeyInfo TestCondition
		{
			get
			{
				// Its elements map to TestConditionType.Normal and TestConditionType.Extreme.
				return _testCondition;
			}
		}
		
		/// <summary>
		/// Branch softkey to lead to the RMS EVM limits panel
		/// </summary>
		public Agilent.SA.Application.IBranchSoftKeyInfo RmsEvmLimits
		{
			get
			{
				// Its branch context opens the RMS EVM limits panel; it edits no parameter itself.
				return _rmsEvmLimits;
			}
		}

		/// <summary>
		/// Active function softkey for the peak EVM limit
		/// </summary>
		public Agilent.SA.Application.IActiveFunctionSoftKeyInfo PeakEvm
		{
			get
			{
				// The key itself stays the same, but its SelectedDataParameter changes with each
				// sync. Callers therefore see whichever of the four peak EVM variants was chosen
				// last.
				return _peakEvm;
			}
		}
		
		/// <summary>
		/// Active function softkey for the 95th percentile EVM limit
		/// </summary>
		public Agilent.SA.Application.IActiveFunctionSoftKeyInfo NinetyFivePctTileEvm
		{
			get
			{
				// Its bound parameter is one of four variants, chosen by device and condition.
				return _95pctTileEvm;
			}
		}
		
		/// <summary>
		/// Active function softkey for the IQ origin offset limit
		/// </summary>
		public Agilent.SA.Application.IActiveFunctionSoftKeyInfo IqOriginOffset
		{
			get
			{
				// Its bound parameter is one of four variants, chosen by device and condition.
				return _iqOriginOffset;
			}
		}
		
		/// <summary>
		/// Active function softkey for the frequency error limit
		/// </summary>
		public Agilent.SA.Application.IActiveFunctionSoftKeyInfo FreqError
		{
			get
			{
				// Its bound parameter is one of six variants: four for BTS (Pico or not, times
				// condition) and two for the other devices. The two phase-error keys have no
				// accessor in this class.
				return _freqError;
			}
		}
		#endregion

	}
}
