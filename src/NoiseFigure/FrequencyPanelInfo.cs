/*
 * Builds the frequency soft-key panel for the noise figure measurement and keeps its keys in step
 * with data-dictionary parameters. The constructor creates the keys and looks up the frequency
 * mode, sweep points and context parameters. It then binds the start, stop, center and fixed keys
 * to the parameters for the current context, and sets enabled state and the mode key's
 * supplemental label from the frequency mode. While events are connected, a mode change redoes the
 * label and enabled state, a context change rebinds the keys, and the sweep points parameter's
 * enabled flag is copied onto the points key.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Helpers;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.NoiseFigure
{
	public class FrequencyPanelInfo : SoftPanelInfo
	{
		// ---------------------- Fields ------------------------------------
		// ------------------------------------------------------------------------
		protected IBranchSoftKeyInfo m_FrequencyMode;
		protected IActiveFunctionSoftKeyInfo m_StartFrequency;
		protected IActiveFunctionSoftKeyInfo m_StopFrequency;
		protected IActiveFunctionSoftKeyInfo m_CenterFrequency;
		protected IActiveFunctionSoftKeyInfo m_SweepPointsKey;
		protected IActiveFunctionSoftKeyInfo m_FixedFrequency;
		protected IBranchSoftKeyInfo m_EditFrequencyList;
		private IEnumParameter m_FreqMode;
		private IIntParameter m_SweepPoints;
		private IEnumParameter m_Context;

		private NoiseFigureViewContainer m_ViewContainer;

		// ---------------------------- Construction ------------------------
		// ------------------------------------------------------------------------
		public FrequencyPanelInfo(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
			// The view container must be stored before InitializeComponent runs, because the
			// edit-list branch passes it on to EditFreqListPanelInfo there.
			m_ViewContainer = (NoiseFigureViewContainer)args[0];
			InitializeComponent();
			// This has to come before the three calls below, since they read m_Context and
			// m_FreqMode.
			InitializeDataObjects();

			BindDynamicKeys();
			// This overrides the Enabled values set in InitializeComponent, so the keys start out
			// matching the current mode.
			ConfigurePanelForFrequencyMode();
			ChangeFreqMode((NoiseFigureEnums.FreqMode)m_FreqMode.Value);

			this.Name = "FrequencyPanel";
			this.Title = SoftpanelResources.FreqChannelTitle;
			this.HelpContext = 27503;
			this.ActiveContext = new EventHandler(OnActiveContext);
		}

		// ---------------------------- Methods -----------------------------
		// ------------------------------------------------------------------------
		private void InitializeDataObjects()
		{
			m_FreqMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
			m_SweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");

			m_Context = _dataDictionary.SafeGet<IEnumParameter>("Context");
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			if (_dataDictionary != null)
			{
				// Each subscription here is paired with a removal in DisconnectEvents, so the
				// handlers are detached again when events are disconnected.
				m_FreqMode.AfterValueChanged += FrequencyModeParamValueChanged;
				m_Context.AfterValueChanged += ContextValueChanged;
				m_SweepPoints.EnabledChanged += SweepPointsEnabledChanged;
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			if (_dataDictionary != null)
			{
				m_FreqMode.AfterValueChanged -= FrequencyModeParamValueChanged;
				m_Context.AfterValueChanged -= ContextValueChanged;
				m_SweepPoints.EnabledChanged -= SweepPointsEnabledChanged;
			}
		}

		// ------------- From InitializeComponent() --------------------
		// ------------------------------------------------------------------------
		protected virtual void InitializeComponent()
		{
			m_FrequencyMode = SoftKeyInfoFactory.CreateInstance(m_FrequencyMode);
			m_StartFrequency = SoftKeyInfoFactory.CreateInstance(m_StartFrequency);
			m_StopFrequency = SoftKeyInfoFactory.CreateInstance(m_StopFrequency);
			m_CenterFrequency = SoftKeyInfoFactory.CreateInstance(m_CenterFrequency);
			m_SweepPointsKey = SoftKeyInfoFactory.CreateInstance(m_SweepPointsKey);
			m_FixedFrequency = SoftKeyInfoFactory.CreateInstance(m_FixedFrequency);
			// 
			// m_frequency
			// 
			m_FrequencyMode.ButtonStyle = BranchStyle.OneOfNActivation;
			m_FrequencyMode.Enabled = true;
			m_FrequencyMode.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_FrequencyMode.SetMultilineLabels(SoftpanelResources.FreqMode);
			m_FrequencyMode.Name = "m_frequencyMode";
			m_FrequencyMode.Position = 0;
			m_FrequencyMode.SetMultilineSupplemental(SoftpanelResources.Swept);
			m_FrequencyMode.UserEnabled = false;
			m_FrequencyMode.Visible = true;
			ISoftPanelActivationInfo spai = new SoftPanelActivationInfo(typeof(FrequencyModePanelInfo));
			m_FrequencyMode.BranchContext = spai;
			m_FrequencyMode.HelpContext = 27504;
			this.Add(m_FrequencyMode);

			// 
			// m_startFrequency
			// 
			m_StartFrequency.Enabled = true;
			m_StartFrequency.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_StartFrequency.SetMultilineLabels(SoftpanelResources.StartFreq);
			m_StartFrequency.Name = "m_startFrequency";
			m_StartFrequency.Position = 2;
			m_StartFrequency.UserEnabled = false;
			m_StartFrequency.Visible = true;
			this.Add(m_StartFrequency);
			// 
			// m_StopFrequency
			// 
			m_StopFrequency.Enabled = true;
			m_StopFrequency.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_StopFrequency.SetMultilineLabels(SoftpanelResources.StopFreq);
			m_StopFrequency.Name = "m_stopFrequency";
			m_StopFrequency.Position = 3;
			m_StopFrequency.UserEnabled = false;
			m_StopFrequency.Visible = true;
			this.Add(m_StopFrequency);
			// 
			// m_CenterFrequency
			// 
			m_CenterFrequency.Enabled = true;
			m_CenterFrequency.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Indeterminate;
			m_CenterFrequency.SetMultilineLabels(SoftpanelResources.CenterFreq);
			m_CenterFrequency.Name = "m_centerFrequency";
			m_CenterFrequency.Position = 1;
			m_CenterFrequency.UserEnabled = false;
			m_CenterFrequency.Visible = true;
			m_CenterFrequency.HelpContext = 27507;
			this.Add(m_CenterFrequency);
			// 
			// m_SweepPointsKey
			// 
			m_SweepPointsKey.Enabled = true;
			m_SweepPointsKey.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_SweepPointsKey.SetMultilineLabels(SoftpanelResources.Points);
			m_SweepPointsKey.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
			m_SweepPointsKey.Position = 4;
			m_SweepPointsKey.UserEnabled = false;
			m_SweepPointsKey.Visible = true;
			m_SweepPointsKey.HelpContext = 27558;
			this.Add(m_SweepPointsKey);
			// 
			// m_FixedFrequency
			// 
			m_FixedFrequency.Enabled = false;
			m_FixedFrequency.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_FixedFrequency.SetMultilineLabels(SoftpanelResources.FixedFrequency);
			m_FixedFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFixedFreq");
			m_FixedFrequency.Position = 5;
			m_FixedFrequency.UserEnabled = false;
			m_FixedFrequency.Visible = true;
			this.Add(m_FixedFrequency);

			m_EditFrequencyList = SoftKeyInfoFactory.CreateInstance(m_EditFrequencyList);
			m_EditFrequencyList.Name = "_editFrequencyList";
			m_EditFrequencyList.Position = 6;
			m_EditFrequencyList.ButtonStyle = BranchStyle.Branch;
			m_EditFrequencyList.SetMultilineLabels(SoftpanelResources.EditFreqList);
			m_EditFrequencyList.HelpContext = 27509;
			SoftPanelActivationInfo sp = new SoftPanelActivationInfo(typeof(EditFreqListPanelInfo), new object[] { m_ViewContainer });
			m_EditFrequencyList.BranchContext = sp;
			this.Add(m_EditFrequencyList);
		}

		/// <summary>
		/// Rebinds the frequency keys to the parameter set named by the context value. A context
		/// value not listed falls into the RF branch. The center key's help context is not changed
		/// here, so it keeps the value set in InitializeComponent.
		/// </summary>
		private void BindDynamicKeys()
		{
			{
				switch ((FrequencyContext)m_Context.Value)
				{
					case FrequencyContext.RF:
					default:
						m_StartFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStart");
						m_StartFrequency.HelpContext = 27505;

						m_StopFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStop");
						m_StopFrequency.HelpContext = 27506;

						m_FixedFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFixedFreq");
						m_FixedFrequency.HelpContext = 27508;

						m_CenterFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFCenterFreq");
						break;
					case FrequencyContext.LO:
						m_StartFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LOFreqStart");
						m_StartFrequency.HelpContext = 27399;

						m_StopFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LOFreqStop");
						m_StopFrequency.HelpContext = 27400;

						// The LO fixed frequency comes from a helper function and not from a fixed
						// parameter name; the IF case below does the same.
						m_FixedFrequency.SelectedDataParameter = NoiseFigureFunctions.GetCurrentLOFixedFreq(_dataDictionary);
						m_FixedFrequency.HelpContext = 27401;

						m_CenterFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LOCenterFreq");
						break;
					case FrequencyContext.IF:
						m_StartFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("IFFreqStart");
						m_StartFrequency.HelpContext = 27402;

						m_StopFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("IFFreqStop");
						m_StopFrequency.HelpContext = 27403;

						m_FixedFrequency.SelectedDataParameter = NoiseFigureFunctions.GetCurrentIFFixedFreq(_dataDictionary);
						m_FixedFrequency.HelpContext = 27404;

						m_CenterFrequency.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("IFCenterFreq");
						break;
				}


			}
		}


		private delegate void FrequencyDelegate(NoiseFigureEnums.FreqMode val);
		/// <summary>
		/// Shows the mode on the frequency mode key as supplemental text. Any value not listed is
		/// shown as Swept.
		/// </summary>
		private void ChangeFreqMode(NoiseFigureEnums.FreqMode val)
		{
			switch (val)
			{
				case NoiseFigureEnums.FreqMode.FixedFrequency:
					m_FrequencyMode.SetMultilineSupplemental(SoftpanelResources.Fixed);
					break;
				case NoiseFigureEnums.FreqMode.ListFrequency:
					m_FrequencyMode.SetMultilineSupplemental(SoftpanelResources.List);
					break;
				case NoiseFigureEnums.FreqMode.SweptFrequency:
				default:
					m_FrequencyMode.SetMultilineSupplemental(SoftpanelResources.Swept);
					break;
			}
		}

		/// <summary>
		/// In fixed mode only the fixed-frequency key is enabled. List and swept mode both enable
		/// the four sweep keys and disable the fixed key. The points key is set here from the mode
		/// alone, but SweepPointsEnabledChanged sets it from the parameter's enabled flag, so
		/// whichever of the two runs last decides its state.
		/// </summary>
		private void ConfigurePanelForFrequencyMode()
		{
			switch ((NoiseFigureEnums.FreqMode)m_FreqMode.Value)
			{
				case NoiseFigureEnums.FreqMode.FixedFrequency:
					m_FixedFrequency.Enabled = true;
					m_StartFrequency.Enabled = false;
					m_StopFrequency.Enabled = false;
					m_CenterFrequency.Enabled = false;
					m_SweepPointsKey.Enabled = false;
					break;
				case NoiseFigureEnums.FreqMode.ListFrequency:
				case NoiseFigureEnums.FreqMode.SweptFrequency:
				default:
					m_FixedFrequency.Enabled = false;
					m_StartFrequency.Enabled = true;
					m_StopFrequency.Enabled = true;
					m_CenterFrequency.Enabled = true;
					m_SweepPointsKey.Enabled = true;
					break;

			}
		}
		/// ------------------------------------------------------------------------
		/// The event handler for when this panel is activated.
		/// ------------------------------------------------------------------------
		private void OnActiveContext(System.Object sender, System.EventArgs e)
		{
			ActiveContextEventArgs ace = e as ActiveContextEventArgs;
			if (ace != null)
			{
				// Nothing happens when the panel comes back as a previous panel, only when it is
				// newly activated.
				if (!ace.IsPrevious)
				{
					// Get the frequency Mode
					IEnumParameter freqMode = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

					NoiseFigureEnums.FreqMode val = (NoiseFigureEnums.FreqMode)freqMode.Value;

					switch (val)
					{
						case NoiseFigureEnums.FreqMode.FixedFrequency:
							{
								this.ActiveFunction = m_FixedFrequency;
							}
							break;
						case NoiseFigureEnums.FreqMode.ListFrequency:
							{
								// In list mode, no key becomes the active function. The selected
								// object of the container's active function control is cleared
								// instead.
								SoftPanelContainer panelContain = this.ParentControl as SoftPanelContainer;
								ActiveFunctionControl activeControl = panelContain.ActiveFunction;
								IParameter dp = null;
								activeControl.SelectedObject = dp;
							}
							break;
						// Swept mode and any mode not listed both make center frequency the active
						// function.
						default:
						case NoiseFigureEnums.FreqMode.SweptFrequency:
							this.ActiveFunction = m_CenterFrequency;
							break;

					}
				}
			}
		}

		/// ------------------------------------------------------------------------
		/// Changes the parameter on the focus frequency control
		/// ------------------------------------------------------------------------
		private void FrequencyModeParamValueChanged(object sender, EventArgs e)
		{
			NoiseFigureEnums.FreqMode val = (NoiseFigureEnums.FreqMode)m_FreqMode.Value;
			// Label and enabled state are both updated on every mode change, in the same order as
			// in the constructor.
			ChangeFreqMode(val);
			ConfigurePanelForFrequencyMode();
		}

		private void ContextValueChanged(object sender, EventArgs e)
		{
			BindDynamicKeys();
		}

		private void SweepPointsEnabledChanged(object sender, EventArgs e)
		{
			// Copies the parameter's enabled flag straight onto the points key.
			m_SweepPointsKey.Enabled = m_SweepPoints.Enabled;
		}
	}
}
