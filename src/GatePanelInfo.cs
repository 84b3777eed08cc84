/*
 * Builds the two-page soft-key panel for the gate settings and binds each key to a named parameter
 * in the data dictionary. Every convenience constructor fills in defaults and forwards to the
 * args-array constructor. That constructor stores the flags and then runs Construct, which creates
 * the keys, binds them and hooks change handlers. The handlers refresh the labels on the method,
 * source and delay-compensation keys whenever those parameters change. Platform capability
 * (LOCanSweep) and zero-span availability decide which keys are shown.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Shared.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.FrameworkPresentation;
namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Summary description for GatePanelInfo.
	/// </summary>
	public  class GatePanelInfo : SoftPanelInfo
	{
	    /// <summary>
	    /// Gate keys built in AddPage1 and AddPage2; each stays null until Construct runs.
	    /// </summary>
	    protected IRotarySoftKeyInfo m_gateState;
		protected IRotarySoftKeyInfo m_gateView;

		protected IBranchSoftKeyInfo m_gateViewSetup;
		protected IActiveFunctionSoftKeyInfo m_gateViewSweepTime;
		/// <summary>
		/// When false, the gate view sweep time key replaces the gate view setup branch key in the
		/// same slot.
		/// </summary>
		protected bool m_gateViewSetupEnabled;

	    protected IActiveFunctionSoftKeyInfo m_gateDelay;
		protected IActiveFunctionSoftKeyInfo m_gateLength;
		protected IBranchSoftKeyInfo m_method;
		private IBranchSoftKeyInfo m_gateSource;
		protected IRotarySoftKeyInfo m_gateControl;
		protected IActiveFunctionSoftKeyInfo m_gateHoldoff;
		protected IOneOfNBranchSoftKeyInfo m_gateDelayCompensation;

		/// <summary>
		/// True only when the caller requested it and, if a platform database exists, the LO can
		/// sweep; it decides whether the delay-compensation key and its handler are used.
		/// </summary>
		private bool m_gateDelayCompensationSupport = false;
		private bool m_gvStartSupport;

		/// <summary>
		/// Read at click time by the DisabledClick handlers of the state and length keys, so the
		/// advisory shows the current reason text.
		/// </summary>
		private IStringParameter m_stateDisableReason;
		private IStringParameter m_lengthDisableReason;
		private IEnumParameter m_gateSourceEnum;
		/// <summary>
		/// When set, pressing the gate source key switches the container to this panel instead of
		/// branching to a new GateSourcePanelInfo.
		/// </summary>
		private SoftPanel _gateSourcePanel;

		public GatePanelInfo(IDataDictionary data, 
			bool gateDelayCompSupport)	
			: this (data, gateDelayCompSupport, null)
		{
		}
		/// <summary>
		/// Uses no custom source panel, so the gate source key branches to a new
		/// GateSourcePanelInfo.
		/// </summary>
		public GatePanelInfo(IDataDictionary data, 
			bool gateDelayCompSupport, 
			SoftPanel sourcePanel)
			: this (data, gateDelayCompSupport, false, false, sourcePanel)
		{
		}

		/// <summary>
		/// Defaults the method key to hidden and disabled.
		/// </summary>
		public GatePanelInfo(IDataDictionary data, 
			bool gateDelayCompSupport, 
			bool methodVisible, 
			bool methodEnabled,
			SoftPanel sourcePanel)
			: this (data, gateDelayCompSupport, methodVisible, methodEnabled, sourcePanel, false)
		{}

		/// <summary>
		/// Defaults the gate view setup menu to enabled.
		/// </summary>
		public GatePanelInfo(IDataDictionary data, 
			bool gateDelayCompSupport, 
			bool methodVisible,
			bool methodEnabled,
			SoftPanel sourcePanel,
			bool gvStartEnabled)
			: this(data, gateDelayCompSupport, methodVisible, methodEnabled, sourcePanel, gvStartEnabled, true)
		{
		}

		/// <summary>
		/// Packs the settings into the array layout read by the args constructor: [0] data, [1]
		/// delay compensation support, [2] method visible, [3] method enabled, [4] source panel,
		/// [5] gate view start support, [6] setup menu enabled.
		/// </summary>
		public GatePanelInfo(IDataDictionary data, 
			bool gateDelayCompSupport, 
			bool methodVisible,
			bool methodEnabled,
			SoftPanel sourcePanel,
			bool gvStartEnabled,
			bool gateViewSetupMenuEnabled)
			: this(data, new object[] {data, gateDelayCompSupport, methodVisible, methodEnabled, sourcePanel, gvStartEnabled, gateViewSetupMenuEnabled})
		{
	    }

		public GatePanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			// With null args or fewer than six entries, Construct is not called, so no keys are
			// created or added.
			if ((args != null) && (args.Length > 5))
			{
				System.Collections.Hashtable platformDB = _dataDictionary.SafeGet("PlatformDatabase") as System.Collections.Hashtable;
				if (platformDB != null)
				{
					// Example: a caller passes true on a platform where LOCanSweep returns false,
					// so support is false and the compensation key stays hidden.
					m_gateDelayCompensationSupport = (Boolean)args[1] && PlatformUtils.LOCanSweep(platformDB);					
				}
				else
				{
					m_gateDelayCompensationSupport = (Boolean)args[1];
				}

				// Index 6 is optional; a six-element array leaves the setup menu enabled.
				if (args.Length > 6)
				{
					m_gateViewSetupEnabled = (bool)args[6];
				}
				else
				{
					m_gateViewSetupEnabled = true;
				}

				// These fields must be set before Construct, because AddPage1 reads the start
				// support and setup flags and AddPage2 reads the source panel and compensation
				// support.
				m_gvStartSupport = (bool) args[5];
				_gateSourcePanel = (SoftPanel) args[4];
				Construct();
				// These lines run after Construct, so they override any visibility set while
				// binding, such as the hidden method key when GateMethod is missing.
				m_method.Visible = (Boolean) args[2];
				m_method.Enabled = (Boolean) args[3];
				this.m_gateView.Visible = IoUtils.ZeroSpanAvailable();
				this.m_gateViewSetup.Visible = IoUtils.ZeroSpanAvailable();
			}
		}

		/// <summary>
		/// Keys are created in AddKeys before BindParameters, because binding assigns parameters to
		/// those key objects.
		/// </summary>
		private void Construct()
		{
		  	// Read first because AddPage2 passes this enum to GateSourcePanelInfo.
		  	m_gateSourceEnum = _dataDictionary.SafeGet<IEnumParameter>("GateSource");

			AddKeys();

			BindParameters();

			// The gate delay key is the panel's initial active function.
			ActiveFunction = m_gateDelay;

			// add event info to update soft key graphics
			IEnumParameter p;
			if (null != (p = _dataDictionary["GateMethod"] as IEnumParameter))
			{
				AddEventInfo(p, GateMethodChanged, "AfterValueChanged", true);
			}

			if (null != (p = _dataDictionary.SafeGet<IEnumParameter>("GateSource")))
			{
				AddEventInfo(p, OnGateSourceValueChanged,"AfterValueChanged", true);
			}

			// The compensation readback handler is hooked only when the key is supported, matching
			// its visibility set in AddPage2.
			if (m_gateDelayCompensationSupport)
			{
				if (null != (p = _dataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter))
				{
					AddEventInfo(p, OnGateDelayCompensationChanged,"AfterValueChanged" ,true);
				}
			}
		}

		private void AddKeys()
		{
			Title = ResourceCatalog.SoftpanelResources.GateTitle;

			AddPage1();
			// Page 1 holds state, view, view setup or sweep time, delay, length and method; page 2
			// holds source, control, holdoff and delay compensation.
			AddPageBreak();
			AddPage2();		
		}

		private void AddPage1()
		{
			m_gateState = SoftKeyInfoFactory.CreateInstance(m_gateState);
			m_gateView = SoftKeyInfoFactory.CreateInstance(m_gateView);

			m_gateDelay = SoftKeyInfoFactory.CreateInstance(m_gateDelay);
			m_gateLength = SoftKeyInfoFactory.CreateInstance(m_gateLength);
			m_method = SoftKeyInfoFactory.CreateInstance(m_method);
			m_gateViewSetup = SoftKeyInfoFactory.CreateInstance(m_gateViewSetup);

			m_gateState.Name = "m_gateState";
			m_gateView.Name = "m_gateView";
			m_gateDelay.Name = "m_gateDelay";
			m_gateLength.Name = "m_gateLength";
			m_method.Name = "m_method";
			m_gateViewSetup.Name = "m_gateViewSetup";

			HelpContext = 3292;
			m_gateState.HelpContext = 3293;
			m_gateView.HelpContext = 3810;
			m_gateViewSetup.HelpContext = 4038;
			m_gateDelay.HelpContext = 3298;
			m_gateLength.HelpContext = 3299;
			m_method.HelpContext = 3300;

			m_gateState.ButtonStyle = RotaryStyle.Standard;
			m_gateState.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Gate);
			m_gateState.AddElement
				(ResourceCatalog.SoftpanelResources.On,
				ResourceCatalog.SoftpanelResources.Off);

			// The lambda reads the field when clicked, so it sees the reason parameter that
			// BindParameters assigns after this point.
			m_gateState.DisabledClick = (s, e) => { 
				var msgService = InstrumentServiceProvider.GetService<IMessageService>();
				msgService.PostAdvisoryMsg(m_stateDisableReason.Value); 
			};
			Add(m_gateState);

			m_gateView.ButtonStyle = RotaryStyle.Standard;
			m_gateView.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateView);
			m_gateView.AddElement
				(ResourceCatalog.SoftpanelResources.On,
				ResourceCatalog.SoftpanelResources.Off);
			Add(m_gateView);

			m_gateViewSetup.ButtonStyle = BranchStyle.SetupMenu;
			m_gateViewSetup.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateViewSetup);
			// The gate view setup panel receives the gate view start support flag as its only
			// constructor argument.
			m_gateViewSetup.BranchContext = new SoftPanelActivationInfo(typeof(GateViewSetupPanelInfo), new object[] { m_gvStartSupport });
			if (m_gateViewSetupEnabled)
			{
				Add(m_gateViewSetup);
			}
			else
			{
				// If the Setup Menu isn't supported, we need to replace it with the sweep time ActiveFunctionSoftkey
				m_gateViewSweepTime = SoftKeyInfoFactory.CreateInstance(m_gateViewSweepTime);
				m_gateViewSweepTime.Name = "m_gateViewSweepTime";
				m_gateViewSweepTime.HelpContext = 3305;
				m_gateViewSweepTime.ButtonStyle = ActiveFunctionStyle.ExtraTall;
				m_gateViewSweepTime.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateViewSweepTime);
				Add(m_gateViewSweepTime);

				IBooleanParameter param;
				// The GateView boolean is used only as an existence check; without it the sweep
				// time key is hidden and left unbound.
				if (null != (param = _dataDictionary.SafeGet<IBooleanParameter>("GateView")))
				{
					m_gateViewSweepTime.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("GateViewSweepTime");
				}
				else
					m_gateViewSweepTime.Visible = false;
			}

			m_gateDelay.ButtonStyle = ActiveFunctionStyle.Standard;
			m_gateDelay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateDelay);
			Add(m_gateDelay);

			m_gateLength.ButtonStyle = ActiveFunctionStyle.Standard;
			m_gateLength.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateLength);
			m_gateLength.SetMultilineSupplemental("(=1.83/RBW)");
			m_gateLength.DisabledClick = (s, e) => 
			{ 
				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				messageService.PostAdvisoryMsg(m_lengthDisableReason.Value); 
			};

			Add(m_gateLength);

			m_method.ButtonStyle = BranchStyle.SubBranch;
			m_method.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateMethod);
			// The method branch opens GateMethodPanelInfo with no constructor arguments.
			m_method.BranchContext = new SoftPanelActivationInfo(typeof(GateMethodPanelInfo));
			Add(m_method);
		}

		private void AddPage2()
		{
			m_gateSource = SoftKeyInfoFactory.CreateInstance(m_gateSource);
			m_gateControl = SoftKeyInfoFactory.CreateInstance(m_gateControl);
			m_gateHoldoff = SoftKeyInfoFactory.CreateInstance(m_gateHoldoff);
		
			m_gateDelayCompensation = SoftKeyInfoFactory.CreateInstance(m_gateDelayCompensation);

			m_gateSource.Name = "m_source";
			m_gateControl.Name = "m_gateControl";
			m_gateHoldoff.Name = "m_gateHoldoff";
			m_gateDelayCompensation.Name = "m_gateDelayCompensation";
			HelpContext = 3292;
			m_gateSource.HelpContext = 3304;
			m_gateHoldoff.HelpContext = 3567;
			m_gateControl.HelpContext = 3295;
			m_gateDelayCompensation.HelpContext = 29882;

			m_gateSource.ButtonStyle = BranchStyle.SubBranch;
			m_gateSource.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateSource);
			if (_gateSourcePanel == null)
			{
				m_gateSource.BranchContext = new SoftPanelActivationInfo(typeof(GateSourcePanelInfo), new object[] { _dataDictionary, m_gateSourceEnum });
			}
			else
			{
				// If the parent control is not a SoftPanelContainer, the click does nothing.
				m_gateSource.Click = (sender, e) =>
				{
					SoftPanelContainer cont = ParentControl as SoftPanelContainer;
					if (cont != null)
					{
						cont.SetContext(_gateSourcePanel);
					}
				};
			}

			Add(m_gateSource);

			m_gateControl.ButtonStyle = RotaryStyle.Standard;
			m_gateControl.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Control);
			// A disabled gate control posts a generic "related context not available" advisory
			// instead of a specific reason.
			m_gateControl.DisabledClick = (s, e) =>
			{
				var msgService = InstrumentServiceProvider.GetService<IMessageService>();
				string message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.RelatedContextNotAvailable);
				msgService.PostAdvisoryMsg(message);
			};

			m_gateControl.SelectedEnumParameter = _dataDictionary.SafeGet("GateControl") as IEnumParameter;

			// Control and holdoff are shown only where the LO can sweep; with no platform database
			// their visibility is left unchanged.
			System.Collections.Hashtable platformDB = _dataDictionary.SafeGet("PlatformDatabase") as System.Collections.Hashtable;
			if (platformDB != null)
			{
				m_gateControl.Visible = PlatformUtils.LOCanSweep(platformDB);
			}
			Add(m_gateControl);

			m_gateHoldoff.ButtonStyle = ActiveFunctionStyle.Binary;
			m_gateHoldoff.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateHoldoff);
			m_gateHoldoff.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
			m_gateHoldoff.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;

			IBooleanParameter param = _dataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
			// The Auto/Man toggle starts from the current GateHoldoffAuto value before the
			// parameter is bound.
			m_gateHoldoff.BinaryToggle = param.Value;
			
			m_gateHoldoff.SelectedBooleanParameter = param;

			if (platformDB != null)
			{
				m_gateHoldoff.Visible = PlatformUtils.LOCanSweep(platformDB);
			}
			Add(m_gateHoldoff);

			m_gateDelayCompensation.ButtonStyle = OneOfNBranchStyle.SubBranch;
			m_gateDelayCompensation.SetMultilineLabels(ResourceCatalog.SoftpanelResources.GateDelayCompensation);

			m_gateDelayCompensation.Enabled  = m_gateDelayCompensationSupport;
			m_gateDelayCompensation.Visible = m_gateDelayCompensationSupport;
			m_gateDelayCompensation.BranchContext = new SoftPanelActivationInfo(typeof(GateDelayCompensationPanelInfo));
			Add(m_gateDelayCompensation);
		}

		/// <summary>
		/// Runs inside the constructor, so an override in a derived class runs before that class's
		/// own constructor body.
		/// </summary>
		protected virtual void BindParameters()
		{
			m_gateState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("GateState");

			IBooleanParameter param = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
			// Without a GateView parameter, both the view key and the setup key are hidden,
			// although the constructor later resets their visibility from ZeroSpanAvailable.
			if (null != param)
			{
				m_gateView.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
			}
			else
			{
				m_gateView.Visible = false;
				m_gateViewSetup.Visible = false;
			}

		    IEnumParameter method = _dataDictionary["GateMethod"] as IEnumParameter;

			if (null == method)
			{
				m_method.Visible = false;
			}
			
			m_gateDelay.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("GateDelay");
			m_gateLength.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("GateLength");
			
			m_stateDisableReason = _dataDictionary.SafeGet<IStringParameter>("GateStateDisableReason");
			m_lengthDisableReason = _dataDictionary.SafeGet<IStringParameter>("GateLengthDisableReason");
			
			m_gateControl.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("GateControl");
			m_gateHoldoff.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("GateHoldoff");
			m_gateHoldoff.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("GateHoldoffAuto");
		}

		/// <summary>
		/// With the FFT sweep method, gate length becomes NotApplicable unless GateLengthFftForced
		/// is true; every other method keeps it Standard. For example, FFTSweep with the flag false
		/// greys the length key. The method's display name is then shown under the method key.
		/// </summary>
		protected void GateMethodChanged(object sender, EventArgs e)
		{
			IEnumParameter p = _dataDictionary["GateMethod"] as IEnumParameter;

			if (null == p)
			{
				return;
			}	
			
			if (GateMethod.FFTSweep == (GateMethod) p.Value)
			{
				if (_dataDictionary.SafeGetValue<bool>("GateLengthFftForced"))
				{
					m_gateLength.ButtonStyle = ActiveFunctionStyle.Standard;
				}
				else
				{
					m_gateLength.ButtonStyle = ActiveFunctionStyle.NotApplicable;
				}
			}
			else
			{
				m_gateLength.ButtonStyle = ActiveFunctionStyle.Standard;
			}
			m_method.SetMultilineSupplemental(EnumUtils.GetGuiName((GateMethod) p.Value));
		}

		/// <summary>
		/// Shows the current source, read as a TriggerSource, as supplemental text on the gate
		/// source key.
		/// </summary>
		protected void OnGateSourceValueChanged(object sender, EventArgs e)
		{
			IEnumParameter p = _dataDictionary.SafeGet<IEnumParameter>("GateSource");

			if (null != p)
			{
				m_gateSource.SetMultilineSupplemental(EnumUtils.GetGuiName((TriggerSource)p.Value));
			}
		}

		private void OnGateDelayCompensationChanged(object sender, EventArgs e)
		{
			var gateDelayComp = _dataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;

			if (gateDelayComp != null)
			{
				// Only the three listed values set the readback; any other value leaves the
				// previous readback text in place.
				switch ((GateDelayCompensation)gateDelayComp.Value)
				{
					case GateDelayCompensation.Uncompensated:
						m_gateDelayCompensation.Readback1 = ResourceCatalog.SoftpanelResources.Uncompensated;
						break;

					case GateDelayCompensation.Settled:
						m_gateDelayCompensation.Readback1 = ResourceCatalog.SoftpanelResources.Settled;
						break;

					case GateDelayCompensation.GroupDelay:
						m_gateDelayCompensation.Readback1 = ResourceCatalog.SoftpanelResources.GroupDelay;
						break;
				}
			}
		}
    }
}
