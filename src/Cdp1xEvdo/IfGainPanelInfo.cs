/*
 * Builds the IF Gain soft key panel with three keys (Auto, Low Gain, High Gain) and four blank
 * keys, backed by two boolean parameters: "IFGainAuto" and "IFGain". A key press goes through
 * SyncDataObjectsToKey, which writes one or both parameters, and then the panel calls Previous.
 * Key highlighting is computed in UpdateKeyState, from both parameters. It runs when the panel
 * becomes the active context and whenever either parameter changes while events are connected. The
 * Low and High keys also form a one-of-N group bound to "IFGain".
 */
using System;
using System.Resources;
using Agilent.SA.App.CDMA;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	public class IfGainPanelInfo : SoftPanelInfo
	{
		#region Constructor
		/// <summary>
		/// Both parameters are looked up before InitializePanel, because the click handlers and
		/// ConnectEvents use them. The one-of-N list must be built after InitializePanel, since
		/// m_lowGain and m_highGain are only assigned there and would still be null before it.
		/// </summary>
		public IfGainPanelInfo(IDataDictionary dic) : base(dic)
		{
			this._res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			this._ifGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			this._ifGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");

			InitializePanel();

			OneOfNInfoList oneOfNInfoListIfGain = new OneOfNInfoList(m_lowGain,m_highGain);
			oneOfNInfoListIfGain.BindParameter = _dataDictionary.SafeGet<IParameter>("IFGain");

			base.OneOfNInfoListCollection.Add(oneOfNInfoListIfGain);
        }

		private void InitializePanel()
		{
			m_ifGainAuto = SoftKeyInfoFactory.CreateInstance(m_ifGainAuto);
			m_lowGain = SoftKeyInfoFactory.CreateInstance(m_lowGain);
			m_highGain = SoftKeyInfoFactory.CreateInstance(m_highGain);

			m_ifGainAuto.SetMultilineLabels(SoftpanelResources.Auto);
			m_ifGainAuto.Enabled = true;
			m_ifGainAuto.HelpContext = 28172;
			m_ifGainAuto.KeyState = SoftKeyStates.normalColor;
			m_ifGainAuto.Name = SoftpanelResources.Auto;
			m_ifGainAuto.UserEnabled = false;
			m_ifGainAuto.Visible = true;
			m_ifGainAuto.Click = new EventHandler(OnClickAuto);
			m_ifGainAuto.Position = 0;

			m_lowGain.SetMultilineLabels(SoftpanelResources.LowGain);
			m_lowGain.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
			m_lowGain.Enabled = true;
			m_lowGain.HelpContext = 28173;
			m_lowGain.KeyState = SoftKeyStates.normalColor;
			m_lowGain.Name = SoftpanelResources.LowGain;
			m_lowGain.UserEnabled = false;
			m_lowGain.Visible = true;
			// Low Gain carries false and High Gain carries true. These match the IFGain values
			// that SyncDataObjectsToKey writes for each key.
			m_lowGain.ButtonData = false;
			m_lowGain.Click = new EventHandler(OnClickLowGain);
			m_lowGain.Position = 1;

			m_highGain.SetMultilineLabels(SoftpanelResources.HighGain);
			m_highGain.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
			m_highGain.Enabled = true;
			m_highGain.HelpContext = 28173;
			m_highGain.KeyState = SoftKeyStates.normalColor;
			m_highGain.Name = SoftpanelResources.HighGain;
			m_highGain.UserEnabled = false;
			m_highGain.Visible = true;
			m_highGain.ButtonData = true;
			m_highGain.Click = new EventHandler(OnClickHighGain);
			m_highGain.Position = 2;

			// Add keys to panel
			Add(m_ifGainAuto);
			Add(m_lowGain);
			Add(m_highGain);
			
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();

			Title = SoftpanelResources.IfGain;
			Name = SoftpanelResources.IfGain;
			// Refreshing on activation makes the highlighting reflect parameter values that were
			// changed while the panel was not shown.
			ActiveContext = new EventHandler(this.OnActiveContext);
			HelpContext = 28171;
		}
		#endregion Constructor

		#region Generic Class Overrides

		#region Protected Overrides
		/// <summary>
		/// Connect to events that are associated
		/// with the parameters in the active context
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// One handler serves both parameters because the highlight of every key depends on the
			// pair of values together.
			this._ifGainAutoMan.AfterValueChanged += new EventHandler(IfGainStateAutoMan_ValueChanged);
			this._ifGainState.AfterValueChanged += new EventHandler(IfGainStateAutoMan_ValueChanged);
		}
     
		/// <summary>
		/// Disconnect to events that are associated
		/// with the parameters in the active context
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			// Unsubscribing with a new delegate instance still removes the earlier subscription,
			// because delegates compare equal by target and method.
			this._ifGainAutoMan.AfterValueChanged -= new EventHandler(IfGainStateAutoMan_ValueChanged);
			this._ifGainState.AfterValueChanged -= new EventHandler(IfGainStateAutoMan_ValueChanged);
		}
		#endregion Protected Overrides
		#endregion Generic Class Overrides

		private void IfGainStateAutoMan_ValueChanged(object sender, EventArgs e)
		{
			// The refresh is queued through the parent control's SafeBeginInvoke rather than run
			// directly inside the parameter's change event.
			this.ParentControl.SafeBeginInvoke(() => this.UpdateKeyState());
		}
	   
		#region Eventhandlers of the ControlShapedSoftKeys

		private void OnActiveContext(Object sender, EventArgs e)
		{
			UpdateKeyState();
		}

		/// <summary>
		/// Each click handler writes the parameters first and only then calls Previous.
		/// </summary>
		private void OnClickAuto(object sender, EventArgs e)
		{
			SyncDataObjectsToKey((int)IfGainControlSoftkeySelection.Auto);
			this.Previous();
		}

		private void OnClickLowGain(object sender, EventArgs e)
		{
			SyncDataObjectsToKey((int)IfGainControlSoftkeySelection.LowGain);
			this.Previous();
		}

		private void OnClickHighGain(object sender, EventArgs e)
		{
			SyncDataObjectsToKey((int)IfGainControlSoftkeySelection.HighGain);
			this.Previous();
		}

		/// <summary>
		/// Auto sets only IFGainAuto to true and leaves IFGain unchanged, so the last manual gain
		/// choice is kept. For example, pressing High Gain and then Auto leaves IFGainAuto true and
		/// IFGain true. Any value outside the three enum members falls back to Auto.
		/// </summary>
		private void SyncDataObjectsToKey(int keyData)
		{
			switch ((IfGainControlSoftkeySelection)keyData)
			{
				case IfGainControlSoftkeySelection.Auto:
					_ifGainAutoMan.Value = true;
					break;
				case IfGainControlSoftkeySelection.LowGain:
					_ifGainAutoMan.Value = false;
					_ifGainState.Value = false;
					break;
				case IfGainControlSoftkeySelection.HighGain:
					_ifGainAutoMan.Value = false;
					_ifGainState.Value = true;
					break;
				default:
					_ifGainAutoMan.Value = true;
					break;
			}
		}

		/// <summary>
		/// In auto mode, Auto is highlighted together with the gain that IFGain currently holds.
		/// For example, auto true with IFGain false highlights Auto and Low Gain and leaves High
		/// Gain normal. In manual mode, only the gain key matching IFGain is highlighted.
		/// </summary>
		private void UpdateKeyState()
		{
			if (_ifGainAutoMan.Value == true)
			{
				m_ifGainAuto.KeyState = SoftKeyStates.hiLitedColor1;
				if (_ifGainState.Value == true)
				{
					m_lowGain.KeyState = SoftKeyStates.normalColor;
					m_highGain.KeyState = SoftKeyStates.hiLitedColor1;
				}
				else
				{
					m_lowGain.KeyState = SoftKeyStates.hiLitedColor1;
					m_highGain.KeyState = SoftKeyStates.normalColor;
				}
			}
			else if (_ifGainState.Value == true)
			{
				m_ifGainAuto.KeyState = SoftKeyStates.normalColor;
				m_lowGain.KeyState = SoftKeyStates.normalColor;
				m_highGain.KeyState = SoftKeyStates.hiLitedColor1;
			}
			else
			{
				m_ifGainAuto.KeyState = SoftKeyStates.normalColor;
				m_lowGain.KeyState = SoftKeyStates.hiLitedColor1;
				m_highGain.KeyState = SoftKeyStates.normalColor;
			}
		}
		#endregion Event Handlers of the ControlShapedSoftKeys

		#region Private Variables
		private Application.IImmediateActionSoftKeyInfo m_ifGainAuto;
		private Application.IOneOfNSelectionSoftKeyInfo m_lowGain;
		private Application.IOneOfNSelectionSoftKeyInfo m_highGain;

		private ResourceManager _res;

		/// <summary>
		/// Auto/manual flag: true selects automatic IF gain.
		/// </summary>
		private IBooleanParameter _ifGainAutoMan;
		/// <summary>
		/// Gain selection used when auto is off: true means High Gain, false means Low Gain.
		/// </summary>
		private IBooleanParameter _ifGainState;
		#endregion Private Variables
    }
}
