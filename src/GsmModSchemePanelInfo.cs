/*
 * Builds a soft panel for choosing GSM modulation schemes, the manual sync method and AQPSK
 * settings, and keeps its keys in step with data-dictionary parameters. The constructor builds and
 * styles five keys in InitializePanel, caches the parameters it reads later, and registers
 * OnActivated as the activation callback. ConnectEvents hooks AfterValueChanged on five of those
 * parameters. Each handler queues one or more Update methods onto ParentControl through
 * ControlsHelper.SafeBeginInvoke, so key changes run on the control's thread. The Edge Evo Enable
 * flag is read on every refresh but not subscribed to, so changes to it show up only on activation
 * or when another watched parameter changes.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.MeasCommon;
using Agilent.SA.MeasPresentationCommon;
using Agilent.SA.Types.DataLogMet;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.Common;
#endregion

namespace Agilent.SA.Measurements {
	/// <summary>
	/// Soft panel whose keys bind to the ModScheme, ModSchemeHsr, auto-detect, manual sync and
	/// AQPSK parameters, with visibility and enabled state derived from the Edge Evo Enable flag.
	/// </summary>
	public class GsmModSchemePanelInfo : SoftPanelInfo {
		//Contants		
		private const double m_PI = 3.141592653589793;
		/// <summary>
		/// Branches to the normal modulation-scheme submenu and toggles between auto-detect and
		/// manual through ModSchemeAuto.
		/// </summary>
		private IAutoOneOfNSoftKeyInfo _modSchemeNormalButton;
		/// <summary>
		/// Same role as the normal button, but for the HSR scheme, bound to ModSchemeHsrAuto.
		/// </summary>
		private IAutoOneOfNSoftKeyInfo _modSchemeHsrButton;
		private IBranchSoftKeyInfo _configManulSyncButton;
        /// <summary>
        /// Include/Exclude choice bound to the AqpskAutoDet parameter.
        /// </summary>
        private IRotarySoftKeyInfo _aqpskAutoDetButton;
        /// <summary>
        /// Numeric key bound to AqpskScpir. It shows the derived alpha angle as data text and the
        /// SCPIR value in dB as supplemental text.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _aqpskSCPIRButton;

		//Parameters
		private IEnumParameter _modScheme;
		private IEnumParameter _modSchemeHsr;
		private IBooleanParameter _modSchemeAuto;
		private IBooleanParameter _modSchemeHsrAuto;
		private IEnumParameter _configManualSync;
		private IBooleanParameter _edgeEvoEnable;
		private IRelativeAmplitudeParameter _paramAqpskAlphaScpir;

		/// <summary>
		/// Call the InitializePanel method to create the softpanel.
		/// </summary>
		public GsmModSchemePanelInfo(IDataDictionary dic) : base(dic) {
			// Keys are built before the parameter fields are filled. InitializePanel looks up its
			// own parameter bindings from the dictionary and does not rely on these fields.
			InitializePanel();
			_modScheme = _dataDictionary.SafeGet<IEnumParameter>("ModScheme");
			_modSchemeHsr = _dataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");
			_modSchemeAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");
			_modSchemeHsrAuto = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
			_configManualSync = _dataDictionary.SafeGet<IEnumParameter>("ManualMethod");
			_edgeEvoEnable = _dataDictionary.SafeGet<IBooleanParameter>("Edge Evo Enable");
            _paramAqpskAlphaScpir = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("AqpskScpir");

            // Every key is refreshed on activation, because the handlers fire only on later value
            // changes.
            ActiveContext = OnActivated;
		}

		void InitializePanel()
		{
			// Labels and other key properties come from this named resource set, looked up by the
			// per-key prefixes below.
			ResourceManager resourceManager = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.GsmModSchemePanelInfo", Assembly.GetExecutingAssembly());
			_modSchemeNormalButton = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(_modSchemeNormalButton);
			_modSchemeHsrButton = SoftKeyInfoFactory.CreateInstance<IAutoOneOfNSoftKeyInfo>(_modSchemeHsrButton);
			_configManulSyncButton = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_configManulSyncButton);
			_aqpskAutoDetButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_aqpskAutoDetButton);
            _aqpskSCPIRButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_aqpskSCPIRButton);
			//Set the Help Context, Port, UserEnablePort, and EnablePort
			((ISoftKeyInfo)_modSchemeNormalButton).SetPropertiesFromResource("GsmModScheme.Normal.", resourceManager);
			((ISoftKeyInfo)_modSchemeHsrButton).SetPropertiesFromResource("GsmModScheme.Hsr.", resourceManager);
			((ISoftKeyInfo)_configManulSyncButton).SetPropertiesFromResource("GsmModScheme.ConfigManualSync.", resourceManager);
			((ISoftKeyInfo)_aqpskAutoDetButton).SetPropertiesFromResource("GsmModScheme.AqpskAutoDet.", resourceManager); ;
            ((ISoftKeyInfo)_aqpskSCPIRButton).SetPropertiesFromResource("GsmModScheme.AqpskSCPIR.", resourceManager); ;

			// These calls run after the resource step, so whatever they set replaces any key
			// state, visibility or help context the resources may have supplied.
			InitializeSofkeyInfo(_modSchemeNormalButton, (int)MeasCommonGsmHelpIds.GsmModScheme);
			InitializeSofkeyInfo(_modSchemeHsrButton, (int)MeasCommonGsmHelpIds.GsmModSchemeHsr);
			InitializeSofkeyInfo(_configManulSyncButton, (int)MeasCommonGsmHelpIds.GsmConfigManualSync);
			InitializeSofkeyInfo(_aqpskAutoDetButton, (int)MeasCommonGsmHelpIds.GsmAqpskAutoDet);
			InitializeSofkeyInfo(_aqpskSCPIRButton, (int)MeasCommonGsmHelpIds.GsmAqpskSCPIR);
            

            
			_modSchemeNormalButton.BranchContext = new SoftPanelActivationInfo(typeof(ModSchemeNormalPanelInfo));

            // Rotary text 0 is auto-detect and text 1 is manual, matching the ModSchemeAuto
            // boolean bound just below.
            _modSchemeNormalButton.RotaryTexts = new List<string>() { SoftpanelResources.AutoDet, SoftpanelResources.Man };

			// Name mirrors LabelText1 as it stands after the resource step.
			_modSchemeNormalButton.Name = _modSchemeNormalButton.LabelText1;
		    _modSchemeNormalButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeAuto");

           
			_modSchemeHsrButton.BranchContext = new SoftPanelActivationInfo(typeof(ModSchemeHsrPanelInfo));
			// Only the HSR button sets a rotary button style explicitly. The normal button keeps
			// whatever style it already has.
			_modSchemeHsrButton.ButtonStyle = ActiveFunctionStyle.Rotary;
		    _modSchemeHsrButton.RotaryTexts =      new List<string>()  {SoftpanelResources.AutoDet, SoftpanelResources.Man};

		    _modSchemeHsrButton.Name = _modSchemeHsrButton.LabelText1;
		    _modSchemeHsrButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ModSchemeHsrAuto");
			  
            _configManulSyncButton.ButtonStyle = BranchStyle.DefaultSoftpanel;
            _configManulSyncButton.KeyState = SoftKeyStates.White;
            _configManulSyncButton.Name = _configManulSyncButton.LabelText1;
			_configManulSyncButton.BranchContext = new SoftPanelActivationInfo(typeof(ManualMethodPanelInfo));
			
            // The two elements map GUI names to GsmIncludeExclude values, and the enum parameter
            // bound below selects between them.
            _aqpskAutoDetButton.AddElement(EnumUtils.GetGuiName(GsmIncludeExclude.Include), GsmIncludeExclude.Include);
            _aqpskAutoDetButton.AddElement(EnumUtils.GetGuiName(GsmIncludeExclude.Exclude), GsmIncludeExclude.Exclude);
			_aqpskAutoDetButton.Name = _aqpskAutoDetButton.LabelText1;
			_aqpskAutoDetButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("AqpskAutoDet");
            
			// SelectedDataParameter takes the base IParameter lookup of AqpskScpir. The SCPIR
			// field uses the relative-amplitude type for the value and change event.
			_aqpskSCPIRButton.ButtonStyle = ActiveFunctionStyle.Numeric;
            _aqpskSCPIRButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("AqpskScpir");
	
			Add(_modSchemeNormalButton);
		    
			Add(_modSchemeHsrButton);
		    Add(_configManulSyncButton);
			Add(_aqpskAutoDetButton);
            Add(_aqpskSCPIRButton);
            Title = SoftpanelResources.EModScheme;
            Name = Title;
			
			// Panel-level help differs from each key's own help id set in InitializeSofkeyInfo.
			HelpContext = (int)MeasCommonGsmHelpIds.GsmModSchemeEdge;


			
		}
		
		/// <summary>
		/// Resets a key to a white, enabled, user-enabled, visible, unselected state and assigns
		/// its help id.
		/// </summary>
		void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
		{
			info.KeyState = SoftKeyStates.White;			
			info.HelpContext = helpContext;
			info.UserEnabled = true;
			info.Enabled = true;
			info.Visible = true;
			info.SelectedKeyState = false;
		}

	    //===========================================================
	    // Event handling
	    //===========================================================
	    #region Event handling

		/// <summary>
		/// Connect to events and notifications
		/// </summary>
		protected override void ConnectEvents() {
			base.ConnectEvents();
			// Each subscription is skipped when the dictionary had no such parameter.
			// DisconnectEvents mirrors the same checks so it never detaches what was never
			// attached.
			if(_modScheme != null) {
				_modScheme.AfterValueChanged += OnModScheme_ValueChanged;
			}
			if(_modSchemeHsr != null) {
				_modSchemeHsr.AfterValueChanged += OnModSchemeHsr_ValueChanged;
			}
			if(_paramAqpskAlphaScpir != null) {
				_paramAqpskAlphaScpir.AfterValueChanged += OnAqpskAlphaScpir_ValueChanged;
			}
			if(_modSchemeAuto != null) {
				_modSchemeAuto.AfterValueChanged += OnModSchemeAuto_ValueChanged;
			}
			if(_modSchemeHsrAuto != null) {
				_modSchemeHsrAuto.AfterValueChanged += OnModSchemeHsrAuto_ValueChanged;
			}
		}
		/// <summary>
		/// Disconnect any connected events 
		/// </summary>
		protected override void DisconnectEvents() {
			base.DisconnectEvents();
			if(_modScheme != null) {
				_modScheme.AfterValueChanged -= OnModScheme_ValueChanged;
			}
			if(_modSchemeHsr != null) {
				_modSchemeHsr.AfterValueChanged -= OnModSchemeHsr_ValueChanged;
			}
			if(_paramAqpskAlphaScpir != null) {
				_paramAqpskAlphaScpir.AfterValueChanged -= OnAqpskAlphaScpir_ValueChanged;
			}
			if(_modSchemeAuto != null) {
				_modSchemeAuto.AfterValueChanged -= OnModSchemeAuto_ValueChanged;
			}
			if(_modSchemeHsrAuto != null) {
				_modSchemeHsrAuto.AfterValueChanged -= OnModSchemeHsrAuto_ValueChanged;
			}


		}
		
		/// <summary>
		/// Refreshes the whole panel. The order does not matter, because each update touches a
		/// different key.
		/// </summary>
		private void OnActivated(object sender, EventArgs ea) {
            UpdateAqpskAlphaScpirSoftkeyStates();
		    UpdateConfigManualSyncButton();
		    UpdateModSchemeKeyStates();
		    UpdateModSchemeHsrKeyStates();
		    UpdateAQPSKAutoDetSoftkeyStates();

		}

		private void OnAqpskAlphaScpir_ValueChanged(object sender, EventArgs e) {
			// The change can arrive off the UI thread, so the refresh is queued to ParentControl
			// instead of run inline.
			MethodInvoker mi = delegate { UpdateAqpskAlphaScpirSoftkeyStates(); };
			ControlsHelper.SafeBeginInvoke(ParentControl, mi);
		}
        
        /// <summary>
        /// Auto/manual affects both the manual sync enable rule and the AQPSK auto-detect rule, so
        /// both are refreshed.
        /// </summary>
        private void OnModSchemeAuto_ValueChanged(object s, EventArgs e) {
            MethodInvoker mi = () => {
                UpdateConfigManualSyncButton();
                UpdateAQPSKAutoDetSoftkeyStates();
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }
       
        private void OnModSchemeHsrAuto_ValueChanged(object s, EventArgs e) {
            MethodInvoker mi = () => {
                UpdateConfigManualSyncButton();
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        /// <summary>
        /// The scheme value drives both the normal button's readback and the QPSK check in the
        /// AQPSK auto-detect rule.
        /// </summary>
        private void OnModScheme_ValueChanged(object sender, EventArgs e) {
            MethodInvoker mi = () => {
                UpdateModSchemeKeyStates();
                UpdateAQPSKAutoDetSoftkeyStates();
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

        private void OnModSchemeHsr_ValueChanged(object sender, EventArgs e) {
            MethodInvoker mi = () => {
                UpdateModSchemeHsrKeyStates();
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }

		#endregion

        //===========================================================
        // Update softpanel functions
        //===========================================================
        #region Update softpanel functions
        private void UpdateAqpskAlphaScpirSoftkeyStates() {

			// When Edge Evo is off, the text is left untouched and the key is only hidden and
			// disabled.
			var isEdgeEvoEnabled = _edgeEvoEnable.Value;

			if(isEdgeEvoEnabled) {
				// The value in dB is read fresh from the dictionary, formatted to four decimals,
				// and converted by GsmCommonUtilities into an alpha angle in degrees. For example,
				// 0 dB gives the supplemental text "0.0000 dB", while the data text shows the
				// converted angle in brackets.
				var paramAqpskAlphaScpir = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("AqpskScpir");
				var dbScpir = paramAqpskAlphaScpir.Value;
				var scpirText = String.Format("{0:0.0000}", dbScpir) + " dB";
				var alphaText = "[" + String.Format("{0:0.0000}", GsmCommonUtilities.ConvertScpirInDbToAlphaInDegree(dbScpir)) + " " + SoftpanelResources.deg + "]";

				// The key state is saved because setting DataText changes it. It is written back
				// once both texts are set.
				var ks = _aqpskSCPIRButton.KeyState;
				_aqpskSCPIRButton.DataText = alphaText;
				_aqpskSCPIRButton.SupplementalText = scpirText;
				
				// DataText will set the new keystate, need to restore it here
				_aqpskSCPIRButton.KeyState = ks;
			}

			_aqpskSCPIRButton.Visible = isEdgeEvoEnabled;
			_aqpskSCPIRButton.Enabled = isEdgeEvoEnabled; 
			
		}

        /// <summary>
        /// Visible follows Edge Evo. Enabled is false in two cases: when Edge Evo is off, or when
        /// it is on while the scheme is manual and set to QPSK. For example, Edge Evo on,
        /// ModSchemeAuto false and ModScheme Qpsk leave the key visible but disabled.
        /// </summary>
        private void UpdateAQPSKAutoDetSoftkeyStates() {
            var isEdgeEvoEnabled = _edgeEvoEnable.Value;

		    var visible = isEdgeEvoEnabled;
            var enabled = isEdgeEvoEnabled;
            if (isEdgeEvoEnabled) {
                if
                ((!_modSchemeAuto.Value) && ((GsmModSchemeType) _modScheme.Value == GsmModSchemeType.Qpsk)) {
                     enabled = false;
                } else {
                    enabled = true;
                }
            }
		    _aqpskAutoDetButton.Visible = visible;
		    _aqpskAutoDetButton.Enabled = enabled;
		}



        private void UpdateConfigManualSyncButton() {
            // The enable rule runs only when both auto parameters exist. Otherwise the button
            // keeps its previous enabled state.
            if((_modSchemeAuto!= null) && (_modSchemeHsrAuto!=null))
            {
                var edgeEvoDisabled = !_edgeEvoEnable.Value;
                // In manual mode the button is always enabled. In auto mode it is enabled only
                // when Edge Evo is on and HSR auto is off. For example, auto true, Edge Evo true
                // and HSR auto false give enabled, while auto true and Edge Evo false give
                // disabled.
                if (_modSchemeAuto.Value) {
                    if(edgeEvoDisabled || _modSchemeHsrAuto.Value)
                    {
                        _configManulSyncButton.Enabled = false;
                    }
                    else
                    {
                        _configManulSyncButton.Enabled = true;  
                    }                    
                }
                else
                {
                    _configManulSyncButton.Enabled= true;
                }
               
            }
            if(_configManualSync != null) {
                // The supplemental text shows the GUI name of the current ManualMethod value and
                // is updated whatever the enable outcome.
                string configManualSyncName = EnumUtils.GetGuiName(_configManualSync.Value);
                 _configManulSyncButton.SupplementalText = configManualSyncName;
            }
        }
        

        private void UpdateModSchemeKeyStates() {
            // Looks ModScheme up again rather than using the cached field. The readback shows the
            // GUI name of the value cast to GsmModSchemeType.
            var modScheme = _dataDictionary.SafeGet<IEnumParameter>("ModScheme");
            if (modScheme != null) {
                GsmModSchemeType modSchemeType = (GsmModSchemeType) modScheme.Value;
                _modSchemeNormalButton.Readback1 = EnumUtils.GetGuiName(modSchemeType);

            }
        }

        private void UpdateModSchemeHsrKeyStates() {
            var modSchemeHsr = _dataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");
            if (modSchemeHsr != null) {
                // The raw HSR value is cast to GsmHsrModSchemeType so the readback uses that
                // enum's GUI name.
                GsmHsrModSchemeType modSchemeHsrType = (GsmHsrModSchemeType) modSchemeHsr.Value;
                _modSchemeHsrButton.Readback1 = EnumUtils.GetGuiName(modSchemeHsrType);
            }


            // The HSR key is shown and enabled only while Edge Evo is enabled, even when no HSR
            // parameter was found.
            var isEdgeEvoEnabled = _edgeEvoEnable.Value;
            _modSchemeHsrButton.Visible = isEdgeEvoEnabled;
		    _modSchemeHsrButton.Enabled = isEdgeEvoEnabled;
        }

        #endregion

    }
}
