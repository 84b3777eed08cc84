/*
 * Builds the span soft-key panel: span, zoom/zone span, full span, an optional zero-span key, last
 * span, span zoom and an optional signal-track on/off key. Positional constructor arguments can
 * supply a SpanGroup and two flags. The flags decide whether the zero-span and signal-track keys
 * are created, bound, added and wired, so every later use checks the same flag. BindParamData
 * looks up the parameters the keys use, view-type changes relabel and rebind the zoom/zone key,
 * and enabled-state changes on bound parameters are copied onto the keys and their live controls.
 * The full, last and zero span clicks act through the SpanGroup and do nothing when it is absent.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa;
using System.Windows.Forms;
using Agilent.SA.Physics;
using Keysight.SA.Data;
using Agilent.SA.Utils;

using Keysight.Ccl.Api;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	public class SaSpanPanelInfo : SpanPanelInfo
	{
		#region Member Variables
		
		/// <summary>
		/// One key serves two views: in IF view it shows Zoom Span bound to "TraceZoomSpan", in
		/// Zone view it shows Zone Span bound to "ZoneSpan", and in other views it is hidden.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _zoomZoneSpan;
        private IActiveFunctionSoftKeyInfo _spanZoom;
        private IImmediateActionSoftKeyInfo _zeroSpan;
        private IRotarySoftKeyInfo _sigTrack;
		private SpanGroup _spanGroup;
		private IBooleanParameter _sigTrackState;
		private IEnumParameter _viewType;
        private IFrequencyParameter _lastSpan;
        private IBooleanParameter _spectrogramOn;
        private IBooleanParameter _zeroSpanBool;

		/// <summary>
		/// Both flags default to true, so a missing constructor argument keeps the matching key.
		/// </summary>
		private bool _zeroSpanSupported = true;
		private bool m_sigTrack = true;

	#endregion // Member Variables

		#region Constructor


		/// <summary>
		/// BindParamData dereferences _sigTrack when signal tracking is on, so the soft keys must
		/// already exist when it runs. The view handler is then called once so the zoom/zone key
		/// matches the current view before any change event arrives.
		/// </summary>
		public SaSpanPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			BindParamData();
			OnViewType_AfterValueChanged(this, EventArgs.Empty);
		}

		//extract the SpanGroup from the arguments
        protected override void ExtractArgs()
        {
            // Positions: [0] is the SpanGroup (null if it is another type, because of "as"), [1]
            // is the zero-span flag and [2] is the signal-track flag. The bool casts throw if
            // those positions hold something else, and shorter arrays keep the defaults.
            if (ConstructorArgs != null && ConstructorArgs.Length > 0)
                _spanGroup = ConstructorArgs[0] as SpanGroup;
            if (ConstructorArgs != null && ConstructorArgs.Length > 1)
                _zeroSpanSupported = (bool)ConstructorArgs[1];

            if (ConstructorArgs != null && ConstructorArgs.Length > 2)
                m_sigTrack = (bool)ConstructorArgs[2];
        }

		protected override void CreateSoftKeys()
		{
			base.CreateSoftKeys();

            // Created hidden; OnViewType_AfterValueChanged decides its label, binding and
            // visibility.
            _zoomZoneSpan = SoftKeyInfoFactory.CreateInstance(_zoomZoneSpan);
           
            _zoomZoneSpan.ButtonStyle = ActiveFunctionStyle.NormalWithARC;
			_zoomZoneSpan.Enabled = true;
			_zoomZoneSpan.KeyState = SoftKeyStates.Normal;
			_zoomZoneSpan.Position = 1;
			_zoomZoneSpan.Name = "_zoomZoneSpan";
			_zoomZoneSpan.HelpContext = 3878;
			_zoomZoneSpan.Visible = false;
            _spanZoom = SoftKeyInfoFactory.CreateInstance(_spanZoom);
			_spanZoom.ButtonStyle = ActiveFunctionStyle.NormalWithARC;
			_spanZoom.Name = "spanzoomkey";
			_spanZoom.SetMultilineLabels(SoftpanelResources.SpanZoom);
			_spanZoom.HelpContext = -1;
			_spanZoom.Visible = false;
            // When zero span is unsupported, _zeroSpan stays null, and InitializePanel,
            // ConnectEvents and the handlers all skip it under the same flag.
            if (_zeroSpanSupported)
            {
                _zeroSpan = SoftKeyInfoFactory.CreateInstance(_zeroSpan);
                _zeroSpan.Name = "zerospankey";
                _zeroSpan.ButtonStyle = ImmediateActionStyle.NormalWithARC;
                _zeroSpan.SetMultilineLabels(SoftpanelResources.ZeroSpan);
                _zeroSpan.HelpContext = 3264;
                _zeroSpan.Click += OnZeroSpanClick;
            }

            if (m_sigTrack)
            {
                _sigTrack = SoftKeyInfoFactory.CreateInstance(_sigTrack);
                _sigTrack.Name = "sigtrackkey";
				_sigTrack.ButtonStyle = RotaryStyle.OnOffIconWithArc;
                _sigTrack.SetMultilineLabels(SoftpanelResources.SignalTrack);
                _sigTrack.SetMultilineSupplemental(SoftpanelResources.SpanZoomBraced);

                _sigTrack.HelpContext = 3063;

                // Pressing the key while it is disabled posts a message explaining why, in
                // OnSigTrackDisabledClick.
                _sigTrack.DisabledClick += OnSigTrackDisabledClick;
            }

			base.ActiveFunction = Span;
		}

        //Provide a way for external classes to rebind this panel to its parameter data
        public void BindParamData()
        {
            // The "as" casts yield null if a dictionary entry has a different type, so the key is
            // left unbound rather than throwing here.
            Span.SelectedDataParameter = _dataDictionary.SafeGet("Span") as IFrequencyParameter;

            if (m_sigTrack)
            {
                _sigTrackState = _dataDictionary.SafeGet("SignalTrackState") as IBooleanParameter;
                _sigTrack.SelectedBooleanParameter = _sigTrackState;
                // Supplies the On and Off labels the rotary key shows for the bound boolean's two
                // states.
                _sigTrack.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            }

            if (_zeroSpanSupported)
            {
                _zeroSpanBool = _dataDictionary.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            }

            _viewType  = _dataDictionary.SafeGet<IEnumParameter>("ViewType");
            _lastSpan = _dataDictionary.SafeGet<IFrequencyParameter>("LastSpan");

            _spectrogramOn = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
        }

		protected override void AssignHelpID()
		{
			base.AssignHelpID();
			// The panel's own help ID is set first, then each inherited key gets its own.
			HelpContext = 3260;	

			((ISoftKeyInfo)Span).HelpContext = 3261;
			((ISoftKeyInfo)FullSpan).HelpContext = 3263;
			((ISoftKeyInfo)LastSpan).HelpContext = 3265;
 
	    }

		protected override void InitializePanel()
		{
			Name = "SpanPanel";
			Title = SoftpanelResources.SpanTitle;

			Add(Span);
			// Added even while hidden, so the key can appear in place when the view switches to IF
			// or Zone.
			Add(_zoomZoneSpan);
            Add(FullSpan);

            if (_zeroSpanSupported)
            {
                Add(_zeroSpan);
            }

            Add(LastSpan);
            Add(_spanZoom);

            if (m_sigTrack)
            {
                Add(_sigTrack);
            }
           

			ActiveFunction = Span;
		}

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Null when signal tracking is off or the parameter is missing. The handler is run
            // right away so the key starts with the parameter's current enabled state.
            if (_sigTrackState != null)
            {
                _sigTrackState.EnabledChanged += OnSigTrackStateEnabledChanged;
                OnSigTrackStateEnabledChanged(this, EventArgs.Empty);
            }

            // Not null-checked, so "ViewType" must resolve to an enum parameter before events are
            // connected.
            _viewType.AfterValueChanged += OnViewType_AfterValueChanged;
            
            if (_zeroSpanSupported)
            {
                _zeroSpanBool.EnabledChanged += OnZeroSpanEnabledChanged;
                OnZeroSpanEnabledChanged(this, EventArgs.Empty);
            }
        }
        
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_sigTrackState != null)
            {
                _sigTrackState.EnabledChanged -= OnSigTrackStateEnabledChanged;
            }

            _viewType.AfterValueChanged -= OnViewType_AfterValueChanged;
            if (_zeroSpanSupported)
            {
                _zeroSpanBool.EnabledChanged -= OnZeroSpanEnabledChanged;
            }
        }

        private void OnZeroSpanEnabledChanged(object sender, EventArgs e)
        {
            if (!_zeroSpanSupported)
                return;

            // The value is captured in a local, so the delegate queued to the control's thread
            // applies the state seen at event time.
            bool enabled = _zeroSpanBool.Enabled;
            _zeroSpan.Enabled = enabled;

            // The soft key control may not exist yet; the info object's Enabled flag is still
            // updated so a later control can pick it up.
            if (_zeroSpan.SoftKey == null)
                return;

            ControlsHelper.SafeBeginInvoke(_zeroSpan.SoftKey,
                      delegate
                      {
                          _zeroSpan.SoftKey.Enabled = enabled;
                      });
        }


		/// <summary>
		/// IF view shows the key as Zoom Span, bound to the trace zoom span, and Zone view shows it
		/// as Zone Span. Any other view hides and disables it. The IF and Zone branches both
		/// enable it.
		/// </summary>
		private void OnViewType_AfterValueChanged(object sender, EventArgs e)
		{
			GpsaViewType view = (GpsaViewType) _viewType.Value;

			if (view == GpsaViewType.IF)
			{
                _zoomZoneSpan.SetMultilineLabels(SoftpanelResources.ZoomSpan);

				// Rebinding on each switch makes the key edit the parameter that belongs to the
				// current view.
				_zoomZoneSpan.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("TraceZoomSpan");
				_zoomZoneSpan.HelpContext = 3878;
				_zoomZoneSpan.Enabled = true;
				_zoomZoneSpan.Visible = true;
           
			}
			else if (view == GpsaViewType.Zone)
            {
                _zoomZoneSpan.SetMultilineLabels(SoftpanelResources.ZoneSpan);

                _zoomZoneSpan.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("ZoneSpan");
                _zoomZoneSpan.HelpContext = 3269;
                _zoomZoneSpan.Enabled = true;
                _zoomZoneSpan.Visible = true;
            }
            else
            {
                _zoomZoneSpan.Visible = false;
                _zoomZoneSpan.Enabled = false;
            }
        }

        private void OnSigTrackStateEnabledChanged(object sender, EventArgs e)
        {
            // Unlike the zero-span handler, the queued delegate reads _sigTrack.Enabled when it
            // runs rather than a captured value.
            _sigTrack.Enabled = _sigTrackState.Enabled;

            if (_sigTrack.SoftKey != null)
            {
                MethodInvoker d = delegate
                {
                    _sigTrack.SoftKey.Enabled = _sigTrack.Enabled;
                };

                _sigTrack.SoftKey.SafeBeginInvoke(d);
            }
        }

        private void OnSigTrackDisabledClick(object sender, EventArgs e)
        {
            // An active spectrogram takes precedence and posts a settings-conflict error.
            // Otherwise the parameter's disabled message is posted as an advisory, and nothing is
            // posted if that message is null.
            String msg = _sigTrack.SelectedBooleanParameter.DisabledErrorMessage;
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

            if (_spectrogramOn != null  && _spectrogramOn.Value)
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.CanNotUseSignalTrackInManualMode);
            else if (msg != null)
                msgService.PostAdvisoryMsg(msg);
        }

		protected override void OnLastSpanClick(object sender, EventArgs e)
		{
            GpsaViewType view = (GpsaViewType)_viewType.Value;

            // In certain view types, if the last span is 0, the result is NaN, so just return
            if ((view == GpsaViewType.IF || view == GpsaViewType.Zone) && _lastSpan.Value == 0.0)
                return;

            if (_spanGroup != null)
			    _spanGroup.DoLastSpan();
		}

		protected override void OnFullSpanClick(object sender, EventArgs e)
		{
			if (_spanGroup != null)
				_spanGroup.DoFullSpan();
		}

		private void OnZeroSpanClick(object sender, EventArgs e)
		{
			// Zero span is reached by writing 0 straight into the group's span parameter.
			if (_spanGroup != null)
				_spanGroup.Span.Value = 0;
		}

		#endregion // Operations
	}
}
