/*
 * Builds a bandwidth softkey menu and its RBW control submenu, binding each key to parameters from
 * the band and span groups passed in by the caller. BWPanelInfo's constructor reads those groups
 * and two platform flags, creates the keys, and installs an ActiveContext handler that refreshes
 * key states whenever the panel is shown. ConnectEvents and DisconnectEvents attach and detach
 * matching handlers for parameter changes and for clicks on disabled keys. Handlers that touch
 * BWPanelInfo's keys queue their work on the parent control's thread through SafeBeginInvoke.
 * RbwControlPanelInfo opens from the RBW control branch key and sets its two filter keys from the
 * band group's shape and filter-bandwidth values.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.GPSA
{

	/// <summary>
	/// Top-level bandwidth panel: RBW, VBW, VBW/RBW ratio, Span/RBW ratio, RBW control branch, and
	/// an optional wide-bandwidth key that exists only when the platform reports it.
	/// </summary>
	public class BWPanelInfo : SoftPanelInfo
	{
		//--------------------------------------------------------------------------------
		//Instance Control Variables
		//--------------------------------------------------------------------------------
		protected IActiveFunctionSoftKeyInfo _resbwBtn;
		/// <summary>
		/// Keys held as fields so the event handlers can later change their style, enabled state,
		/// visibility or text.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _vbwBtn;
		protected IActiveFunctionSoftKeyInfo _vbwRbwRatioBtn;
		protected IActiveFunctionSoftKeyInfo _spanRbwRatioBtn;
		protected IBranchSoftKeyInfo m_rbwControlBtn;
        protected IRotarySoftKeyInfo _wideBandwidth;
		/// <summary>
		/// Taken from the "BandGroup" entry of the constructor's hashtable; the 'as' cast leaves it
		/// null if the entry is missing or of another type.
		/// </summary>
		private BandGroup _bandParam;
		private SpanGroup _spanParam;
		/// <summary>
		/// Read in several handlers and dereferenced in ConnectEvents without a null check, so the
		/// data dictionary must supply it.
		/// </summary>
		private Keysight.SA.Data.IEnumParameter _emcStandard;
		private IDataDictionary _data;

		//ControlVisibilities
		private bool _wideEnabled;
		/// <summary>
		/// Platform flag; when false, UpdateVbw leaves VBW key visibility untouched.
		/// </summary>
		private bool _steppedBucketAvail;

		//------------------------------------------------------------------------------
		//CONSTRUCTOR(S)
		//------------------------------------------------------------------------------
		//This is the public constructor. The parameter groups will come in via the 
		//hashtable. 
		public BWPanelInfo(IDataDictionary data, Hashtable theParamGroup) 
			: base(data, data, theParamGroup)
		{
			// Every field that AddKeys reads must be set before AddKeys runs, so these assignments
			// come first.
			_data = data;
			_bandParam = theParamGroup["BandGroup"] as BandGroup;
			_spanParam = theParamGroup["SpanGroup"] as SpanGroup;
			_emcStandard = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(Names.EmcStandard);

			// The (bool) casts below unbox the hashtable entries; a missing key yields null and
			// the unbox throws, so both entries must be present.
			Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");

			//Get platform constants for avail/cap of optional hardware
			_wideEnabled = (bool)platformDB["WideZerospanAvailable"];

            _steppedBucketAvail =  (bool)platformDB["SteppedBucketsAvailable"];
			// Runs after _wideEnabled is set because AddKeys creates the wide-bandwidth key only
			// when that flag is true.
			AddKeys();

			//Register an event handler for performing actions if the panel is brought up.
			ActiveContext = delegate(object sender, EventArgs e)
			{
				// The RBW key becomes the active function only when the args are
				// ActiveContextEventArgs and IsPrevious is false; otherwise the active function
				// stays as it was.
				ActiveContextEventArgs args = e as ActiveContextEventArgs;
				if( args != null && !args.IsPrevious )
					ActiveFunction = _resbwBtn;

				// These refreshes run on every activation, whatever IsPrevious holds, so key state
				// matches current parameter values each time the panel is shown.
				OnEmiStandardChanged(sender, e);
				OnZeroSpan(sender, e);
			};
		}

		/// <summary>
		/// Connect Events that the Panel will listen for
		/// </summary>
		protected override void ConnectEvents()
		{
			//Subscribe to the parameter that will trigger the change in visibility of the SoftKey
			if (_bandParam != null)
			{
                // Shape and filter bandwidth share one handler because the RBW control key's
                // indirect text combines both values.
                _bandParam.RbwShape.AfterValueChanged += this.RbwShapeType_ValueChanged;
				_bandParam.RbwFilterBw.AfterValueChanged +=RbwShapeType_ValueChanged;
                // Tracks the ratio parameter's enabled state rather than its value, mirroring it
                // onto the ratio key.
                _bandParam.VbwRbwRatio.EnabledChanged += OnVbwRbwRatioParameterDisabled;
			}
			if(_spanParam != null)
			{	
				_spanParam.ZeroSpan.AfterValueChanged += OnZeroSpan;
			}

			_emcStandard.AfterValueChanged += OnEmiStandardChanged;

			_spanRbwRatioBtn.DisabledClick += OnSpanRbwRatioBtnDisabledClick;
			_vbwBtn.DisabledClick += OnVbwBtnDisabledClick;
			m_rbwControlBtn.DisabledClick += OnRbwControlBtn_DisabledClick;
            // The wide-bandwidth key exists only when the platform flag was true, so it is null
            // otherwise.
            if(_wideBandwidth != null)
            {
                _wideBandwidth.DisabledClick += OnWideBandwithControlBtn_DisabledClick;
            }
			//Call the Base Class Events
			base.ConnectEvents();
		}

		/// <summary>
		/// Disconnect from the events that were subscribed to
		/// </summary>
		protected override void DisconnectEvents()
		{
			//Unsubscribe from the parameters that trigger the change in visibility of the SoftKey
			if (_bandParam != null)
			{
				// Each removal mirrors an addition in ConnectEvents; an unmatched pair would leave
				// a handler attached after disconnect or skip one after reconnect.
				_bandParam.RbwShape.AfterValueChanged -= RbwShapeType_ValueChanged;
				_bandParam.RbwFilterBw.AfterValueChanged -= RbwShapeType_ValueChanged;
                _bandParam.VbwRbwRatio.EnabledChanged -= OnVbwRbwRatioParameterDisabled;
			}
			if (_spanParam != null)
			{
				_spanParam.ZeroSpan.AfterValueChanged -= OnZeroSpan;
			}

			_emcStandard.AfterValueChanged -= OnEmiStandardChanged;

			_spanRbwRatioBtn.DisabledClick -= OnSpanRbwRatioBtnDisabledClick;
			_vbwBtn.DisabledClick -= OnVbwBtnDisabledClick;
            m_rbwControlBtn.DisabledClick -= OnRbwControlBtn_DisabledClick;
            if(_wideBandwidth != null)
            { 
                _wideBandwidth.DisabledClick -= OnWideBandwithControlBtn_DisabledClick;
            }
			//Call the Base Class Events
			base.DisconnectEvents();
		}

		//------------------------------------------------------------------------------
		//Private member functions
		//------------------------------------------------------------------------------

		private void AddKeys()
		{
			Title = SoftpanelResources.BWTitle;
			Name = "bw";
			HelpContext = 3042;

			// The key is created here; all of its settings and the parameter bindings that follow
			// apply to that new instance.
			_resbwBtn = SoftKeyInfoFactory.CreateInstance(_resbwBtn);
			_resbwBtn.Name = "m_resbwBtn";
			_resbwBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
			_resbwBtn.SetMultilineLabels(SoftpanelResources.ResBw);
			// The boolean parameter drives the Auto/Man toggle, labelled by BinaryLeftText and
			// BinaryRightText; the data parameter holds the value the key edits.
			_resbwBtn.SelectedBooleanParameter = _bandParam.RbwMode;
			_resbwBtn.BinaryLeftText = SoftpanelResources.Auto;
			_resbwBtn.BinaryRightText = SoftpanelResources.Man;
			_resbwBtn.SelectedDataParameter = _bandParam.Rbw;
			_resbwBtn.HelpContext = 3043;
			Add(_resbwBtn);

			_vbwBtn = SoftKeyInfoFactory.CreateInstance(_vbwBtn);
			_vbwBtn.Name = "m_vbwBtn";
			_vbwBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
			_vbwBtn.SetMultilineLabels(SoftpanelResources.VideoBw);
			_vbwBtn.BinaryLeftText = SoftpanelResources.Auto;
			_vbwBtn.BinaryRightText = SoftpanelResources.Man;
			_vbwBtn.SelectedBooleanParameter = _bandParam.VbwMode;
			_vbwBtn.SelectedDataParameter = _bandParam.Vbw;
			_vbwBtn.HelpContext = 3044;
			Add(_vbwBtn);

			_vbwRbwRatioBtn = SoftKeyInfoFactory.CreateInstance(_vbwRbwRatioBtn);
			_vbwRbwRatioBtn.Name = "m_vbwRbwRatioBtn";
			_vbwRbwRatioBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
			_vbwRbwRatioBtn.SetMultilineLabels(SoftpanelResources.VbwRbwRatio1);
			_vbwRbwRatioBtn.BinaryLeftText = SoftpanelResources.Auto;
			_vbwRbwRatioBtn.BinaryRightText = SoftpanelResources.Man;
			_vbwRbwRatioBtn.SelectedBooleanParameter = _bandParam.VbwRbwMode;
			_vbwRbwRatioBtn.SelectedDataParameter = _bandParam.VbwRbwRatio;
			_vbwRbwRatioBtn.HelpContext = 3045;
			Add(_vbwRbwRatioBtn);

			_spanRbwRatioBtn = SoftKeyInfoFactory.CreateInstance(_spanRbwRatioBtn);
			_spanRbwRatioBtn.Name = "m_spanRbwRatioBtn";
			_spanRbwRatioBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
			_spanRbwRatioBtn.SetMultilineLabels(SoftpanelResources.SpanRbwRatio);
			_spanRbwRatioBtn.BinaryLeftText = SoftpanelResources.Auto;
			_spanRbwRatioBtn.BinaryRightText = SoftpanelResources.Man;
			_spanRbwRatioBtn.SelectedBooleanParameter = _spanParam.SpanRbwRatioMode;
			_spanRbwRatioBtn.SelectedDataParameter = _spanParam.SpanRbwRatio;
			_spanRbwRatioBtn.UserEnabled = true;
			_spanRbwRatioBtn.HelpContext = 3046;
			Add(_spanRbwRatioBtn);

			m_rbwControlBtn = SoftKeyInfoFactory.CreateInstance(m_rbwControlBtn);
			m_rbwControlBtn.Name = "m_rbwControlBtn";
			m_rbwControlBtn.ButtonStyle = BranchStyle.RBWControl;
			m_rbwControlBtn.SetMultilineLabels(SoftpanelResources.RbwControl);
			m_rbwControlBtn.UserEnabled = true;
			// Pressing this key opens an RbwControlPanelInfo built from the base class's data
			// dictionary and this panel's band group.
			m_rbwControlBtn.BranchContext = new SoftPanelActivationInfo(typeof(RbwControlPanelInfo), _dataDictionary, _bandParam);
			m_rbwControlBtn.HelpContext = 3047;
			Add(m_rbwControlBtn);

			// When the platform flag is false, _wideBandwidth stays null; ConnectEvents and
			// DisconnectEvents check for that.
			if (_wideEnabled)
			{
                _wideBandwidth = SoftKeyInfoFactory.CreateInstance(_wideBandwidth);
                _wideBandwidth.Name = "_wideBandwidth";
                _wideBandwidth.ButtonStyle = RotaryStyle.Default;
                _wideBandwidth.SetMultilineLabels(SoftpanelResources.WideBandwidth);
                _wideBandwidth.SelectedBooleanParameter = _bandParam.WideBandwidth;
                // Supplies the On and Off labels for the key, which is bound to the band group's
                // WideBandwidth boolean.
                _wideBandwidth.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                Add(_wideBandwidth);
			}
		}

		//------------------------------------------------------------------------------
		//Events
		//------------------------------------------------------------------------------
		private void OnZeroSpan(object sender, EventArgs e)
		{
			// Zero span affects both the RBW key style and, on platforms with stepped buckets, VBW
			// key visibility.
			UpdateRbwAutoLine();
			UpdateVbw();
		}

		/// <summary>
		/// The EMC standard affects both the RBW control key text and enablement and the RBW key
		/// style.
		/// </summary>
		private void OnEmiStandardChanged(object sender, EventArgs e)
		{
			this.UpdateBwPanel_FilterShapeType();
			UpdateRbwAutoLine();
		}

		private void RbwShapeType_ValueChanged( object sender, EventArgs e )
		{
			this.UpdateBwPanel_FilterShapeType();
		}
        
		// Behavior methods. 

		private void UpdateBwPanel_FilterShapeType()
		{
			// The delegate runs later on ParentControl's thread, so it reads parameter values as
			// they are then, not as they were when the event fired.
			ControlsHelper.SafeBeginInvoke(ParentControl, delegate
			{
                var emcStandard = (EmcStandard)_emcStandard.Value;
                string filterBWString;
                // The 3 dB filter bandwidth shows a resource string; any other filter bandwidth
                // shows the parameter's own formatted text.
                if ((RbwFilterBw)_bandParam.RbwFilterBw.Value == RbwFilterBw.ThreeDB)
                {
                    filterBWString = SoftpanelResources.ThreeDB;
                }
                else
                {
                    filterBWString = _bandParam.RbwFilterBw.FormattedValue;
                }

                // Any EMC standard other than EmiOff clears the RBW control text and disables both
                // the RBW control key and the Span/RBW ratio key.
                if (emcStandard != EmcStandard.EmiOff)
                {
                    m_rbwControlBtn.IndirectText = null;
                    m_rbwControlBtn.Enabled = false;
                    _spanRbwRatioBtn.Enabled = false;
                }
                else
                {
                    m_rbwControlBtn.Enabled = true;
                    _spanRbwRatioBtn.Enabled = true;
                    //Display the Current Shape and 3dB/manual. This is easy.
                    if ((RbwShape)_bandParam.RbwShape.Value == RbwShape.FlatTop)
                    {
                        m_rbwControlBtn.IndirectText = "[" + "Flattop" + "]";
                    }
                    else if ((RbwShape)_bandParam.RbwShape.Value == RbwShape.Channel)
                    {
                        m_rbwControlBtn.IndirectText = "[" + SoftpanelResources.Channel + "]";
                    }
                    else
                    {
                        // Every shape other than FlatTop and Channel is labelled Gaussian with the
                        // filter bandwidth, e.g. "[Gaussian," followed by the 3 dB resource text
                        // and "]".
                        m_rbwControlBtn.IndirectText = "[" + "Gaussian" + "," + filterBWString + "]";
                    }
                }
            });
		}

		private void UpdateRbwAutoLine()
		{
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                var emcStandard = (EmcStandard)_emcStandard.Value;
                // Normal style is used only when zero span is on and the EMC standard is EmiOff;
                // every other combination keeps LedAuto.
                if (_spanParam.ZeroSpan.Value)
                {
                    if (emcStandard != EmcStandard.EmiOff)
                        _resbwBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
                    else
                        _resbwBtn.ButtonStyle = ActiveFunctionStyle.Normal;
                }
                else
                {
                    _resbwBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
                }
            });
        }

		private void OnVbwRbwRatioParameterDisabled(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(ParentControl, delegate
			{
                // Copies the parameter's Enabled flag directly onto the key.
                if (_bandParam.VbwRbwRatio.Enabled)
                {
                    _vbwRbwRatioBtn.Enabled = true;
                }
                else
                {
                    _vbwRbwRatioBtn.Enabled = false;
                }
            });
		}

		private void UpdateVbw()
		{
			ControlsHelper.SafeBeginInvoke(ParentControl, delegate
			{
                // With stepped buckets, zero span hides both VBW keys and non-zero span shows them
                // again; without stepped buckets visibility is never changed here.
                if (_steppedBucketAvail == true)
                {
                    //if zero span is on, turn off the VBW Btns.
                    if (_spanParam.ZeroSpan.Value)
                    {
                        _vbwBtn.Visible = false;
                        _vbwRbwRatioBtn.Visible = false;
                    }
                    else
                    {
                        _vbwBtn.Visible = true;
                        _vbwRbwRatioBtn.Visible = true;
                    }
                }
            });
		}


		/// <summary>
		/// Posted when a disabled VBW key is pressed; static because it uses only the service
		/// provider.
		/// </summary>
		private static void OnVbwBtnDisabledClick(object sender, EventArgs e)
		{
			var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
			messageSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.NotApplicableInFftAnalysisMode));
		}

		/// <summary>
		/// The Span/RBW ratio key and the RBW control key show the same advisory when pressed while
		/// disabled.
		/// </summary>
		private static void OnSpanRbwRatioBtnDisabledClick(object sender, EventArgs e)
		{
			var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
			messageSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.IndirectlySetInBitmapView));
		}

		private static void OnRbwControlBtn_DisabledClick(object sender, EventArgs e)
		{
			var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
			messageSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.IndirectlySetInBitmapView));
		}

        /// <summary>
        /// Posted when the disabled wide-bandwidth key is pressed.
        /// </summary>
        private static void OnWideBandwithControlBtn_DisabledClick(object sender, EventArgs e)
        {
            var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
            messageSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.RequiresHardwareOption));
        }

	}//End Class BWPanelInfo

    /// <summary>
    /// Submenu reached from the RBW control branch; it shows the current filter shape and filter
    /// bandwidth and gates which of its keys can be used.
    /// </summary>
    internal class RbwControlPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo _rbwFilterTypeBtn;
        private IBranchSoftKeyInfo _rbwFilterBwBtn;
        /// <summary>
        /// The same BandGroup instance as the parent panel's, so changes made here trigger the
        /// parent's handlers as well.
        /// </summary>
        private BandGroup _bandParam;
        //------------------------------------------------------------------------------
        //Construction Methods(s)
        //------------------------------------------------------------------------------
        // The sub-panel gets BandGroup parameters via its constructor
        public RbwControlPanelInfo(IDataDictionary data, BandGroup bandParam)
            : base(data, data, bandParam)
        {
            _bandParam = bandParam;
            AddKeys();

            //Register an event handler for performing actions if the panel is brought up.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                // Refreshes both keys whenever the panel is shown, without waiting for a parameter
                // change.
                RbwShape_ValueChanged(sender, e);
                RbwFilterBw_ValueChanged(sender, e);
            };
        }

        protected override void ConnectEvents()
        {
            _bandParam.RbwShape.AfterValueChanged += RbwShape_ValueChanged;
            _bandParam.RbwFilterBw.AfterValueChanged += RbwFilterBw_ValueChanged;
            _rbwFilterBwBtn.DisabledClick += OnRbwFilterBwDisabledClick;
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            _bandParam.RbwShape.AfterValueChanged -= RbwShape_ValueChanged;
            _bandParam.RbwFilterBw.AfterValueChanged -= RbwFilterBw_ValueChanged;
            _rbwFilterBwBtn.DisabledClick -= OnRbwFilterBwDisabledClick;
            base.DisconnectEvents();
        }
        //------------------------------------------------------------------------------
        //Private Methods
        //------------------------------------------------------------------------------
        private void AddKeys()
        {
            Title = SoftpanelResources.RbwControlTitle;
            Name = "m_rbwControl";
            HelpContext = 3047;

            _rbwFilterTypeBtn = SoftKeyInfoFactory.CreateInstance(_rbwFilterTypeBtn);
            _rbwFilterTypeBtn.Name = "m_rbwFilterTypeBtn";
            _rbwFilterTypeBtn.ButtonStyle = BranchStyle.FilterType;
            _rbwFilterTypeBtn.SetMultilineLabels(SoftpanelResources.FilterType);
            // Opens FilterTypePanelInfo, sharing this panel's band group.
            _rbwFilterTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo), _dataDictionary, _bandParam);
            Add(_rbwFilterTypeBtn);

            _rbwFilterBwBtn = SoftKeyInfoFactory.CreateInstance(_rbwFilterBwBtn);
            _rbwFilterBwBtn.Name = "m_rbwFilterBwBtn";
            _rbwFilterBwBtn.ButtonStyle = BranchStyle.FilterType;
            _rbwFilterBwBtn.SetMultilineLabels(SoftpanelResources.FilterBandwidth);
            _rbwFilterBwBtn.UserEnabled = true;
            // Opens FilterBwPanelInfo, sharing this panel's band group.
            _rbwFilterBwBtn.BranchContext = new SoftPanelActivationInfo(typeof(FilterBwPanelInfo), _dataDictionary, _bandParam);
            Add(_rbwFilterBwBtn);
        }

        /// <summary>
        /// Channel disables both keys, Gaussian enables both, and any other shape (such as FlatTop)
        /// keeps the filter-type key enabled but disables the filter-bandwidth key.
        /// </summary>
        private void RbwShape_ValueChanged(object sender, EventArgs e)
        {
            _rbwFilterTypeBtn.SupplementalText = _bandParam.RbwShape.FormattedValue;
            if(_bandParam.RbwShape.Value == RbwShape.Channel)
            {
                _rbwFilterBwBtn.Enabled = false;
                _rbwFilterTypeBtn.Enabled = false;
            }
            else if(_bandParam.RbwShape.Value == RbwShape.Gaussian)
            {
                _rbwFilterBwBtn.Enabled = true;
                _rbwFilterTypeBtn.Enabled = true;
            }
            else
            {
                _rbwFilterBwBtn.Enabled = false;
                _rbwFilterTypeBtn.Enabled = true;
            }
        }

        private void RbwFilterBw_ValueChanged(object sender, EventArgs e)
        {
            // The Impulse filter bandwidth gets an "e" appended to its formatted text; every other
            // value shows the formatted text unchanged.
            if (_bandParam.RbwFilterBw.Value == RbwFilterBw.Impulse)
            {
                _rbwFilterBwBtn.SupplementalText = _bandParam.RbwFilterBw.FormattedValue + "e";
            }
            else
            {
                _rbwFilterBwBtn.SupplementalText = _bandParam.RbwFilterBw.FormattedValue;
            }
        }
        //Events
        private void OnRbwFilterBwDisabledClick(object sender, EventArgs e)
        {
            var messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
            messageSvc.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.NotAvailableForConfigRbw));
        }
    }//End Class RBWControlPanelInfo
}
