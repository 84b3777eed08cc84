/*
 * Builds the X-scale panel for the in-band spurious view container passed as args[0]. It creates
 * five keys, all hidden at first: span, X reference value, X scale per division, reference
 * position and auto scaling. It then shows or hides them according to the container's current
 * result window. WindowChanged runs once at the end of key setup, and again on each
 * ResultWindowChanged event while the panel's events are connected, so the visible keys follow the
 * current window. The reference-position and auto-scale keys are bound to the RF-envelope versions
 * of their parameters.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.IbspMeasurement;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	public class SpanPanel : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_spanKey;

		private IActiveFunctionSoftKeyInfo m_XScalePerDivKey;

		private IActiveFunctionSoftKeyInfo m_XRefLevelKey;

		private IRotarySoftKeyInfo m_RefPosition_Btn;

		private IRotarySoftKeyInfo m_AutoScaling_Btn;

		private IbspMeasViewContainer m_vc;

		public SpanPanel(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
			// args must be non-null with the view container as its first element; the direct cast
			// throws for any other type.
			m_vc = (IbspMeasViewContainer)args[0];
			InitializeKeys();
			// This runs after InitializeKeys, so it replaces whatever active function
			// WindowChanged set there.
			base.ActiveFunction = m_spanKey;
			base.Name = "SpanPanel";
			base.Title = SoftpanelResources.XScale;
			base.HelpContext = 59037;
		}

		private void InitializeKeys()
		{
			// The span key is created hidden and disabled, and every branch of WindowChanged keeps
			// it hidden.
			m_spanKey = SoftKeyInfoFactory.CreateInstance(m_spanKey);
			m_spanKey.ButtonStyle = ActiveFunctionStyle.Standard;
			((ISoftKeyInfo)m_spanKey).HelpContext = 59038;
			m_spanKey.LabelText1 = SoftpanelResources.Span;
			((ISoftKeyInfo)m_spanKey).Name = "m_spanKey";
			((ISoftKeyInfo)m_spanKey).Position = 0;
			m_spanKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Span");
			((ISoftKeyInfo)m_spanKey).Visible = false;
			((ISoftKeyInfo)m_spanKey).Enabled = false;
			Add(m_spanKey);
			m_XRefLevelKey = SoftKeyInfoFactory.CreateInstance(m_XRefLevelKey);
			m_XRefLevelKey.ButtonStyle = ActiveFunctionStyle.Standard;
			((ISoftKeyInfo)m_XRefLevelKey).HelpContext = -1;
			m_XRefLevelKey.LabelText1 = IbspResources.XRefValueSoftkey;
			((ISoftKeyInfo)m_XRefLevelKey).Name = "m_XRefLevelKey";
			((ISoftKeyInfo)m_XRefLevelKey).Position = 1;
			m_XRefLevelKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XReferenceValue");
			((ISoftKeyInfo)m_XRefLevelKey).Visible = false;
			Add(m_XRefLevelKey);
			m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);
			m_XScalePerDivKey.ButtonStyle = ActiveFunctionStyle.Standard;
			((ISoftKeyInfo)m_XScalePerDivKey).HelpContext = 59037;
			m_XScalePerDivKey.LabelText1 = IbspResources.XScalePerDivSoftkey;
			((ISoftKeyInfo)m_XScalePerDivKey).Name = "m_XScalePerDivKey";
			((ISoftKeyInfo)m_XScalePerDivKey).Position = 2;
			m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("XScalePerDivision");
			((ISoftKeyInfo)m_XScalePerDivKey).Visible = false;
			Add(m_XScalePerDivKey);
			m_RefPosition_Btn = SoftKeyInfoFactory.CreateInstance(m_RefPosition_Btn);
			m_RefPosition_Btn.ButtonStyle = RotaryStyle.Rotary;
			((ISoftKeyInfo)m_RefPosition_Btn).HelpContext = -1;
			m_RefPosition_Btn.LabelText1 = SoftpanelResources.ReferencePosition;
			((ISoftKeyInfo)m_RefPosition_Btn).Name = "m_RefPosition";
			((ISoftKeyInfo)m_RefPosition_Btn).Position = 3;
			// The rotary labels map to the XRefPosition values in the order left, center, right.
			m_RefPosition_Btn.AddElement("Left", XRefPosition.Left);
			m_RefPosition_Btn.AddElement("Ctr", XRefPosition.Center);
			m_RefPosition_Btn.AddElement("Right", XRefPosition.Right);
			m_RefPosition_Btn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
			((ISoftKeyInfo)m_RefPosition_Btn).Visible = false;
			Add(m_RefPosition_Btn);
			m_AutoScaling_Btn = SoftKeyInfoFactory.CreateInstance(m_AutoScaling_Btn);
			m_AutoScaling_Btn.ButtonStyle = RotaryStyle.OnOff;
			m_AutoScaling_Btn.LabelText1 = SoftpanelResources.AutoScaling;
			((ISoftKeyInfo)m_AutoScaling_Btn).HelpContext = -1;
			// On maps to true and Off to false on the XAutoScale_RfEnv boolean.
			m_AutoScaling_Btn.AddElement("On", true);
			m_AutoScaling_Btn.AddElement("Off", false);
			((ISoftKeyInfo)m_AutoScaling_Btn).Position = 4;
			m_AutoScaling_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
			((ISoftKeyInfo)m_AutoScaling_Btn).Visible = false;
			Add(m_AutoScaling_Btn);
			// Applies the window-dependent visibility once, because every key was added hidden and
			// no window event has been received yet.
			WindowChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// The container event is subscribed together with the base events. DisconnectEvents
		/// removes the same handler, so the container stops calling a disconnected panel.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_vc.ResultWindowChanged += WindowChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_vc.ResultWindowChanged -= WindowChanged;
		}

		private void WindowChanged(object sender, System.EventArgs e)
		{
			// Window 1 shows the four X-axis keys and makes X reference value the active function.
			// Window 3 hides all five keys and clears the container's active function. Any other
			// window shows the same four keys as window 1 but clears the active function instead
			// of setting one.
			switch (m_vc.CurrentWindow)
			{
			case 1:
				((ISoftKeyInfo)m_spanKey).Visible = false;
				((ISoftKeyInfo)m_XRefLevelKey).Visible = true;
				((ISoftKeyInfo)m_XScalePerDivKey).Visible = true;
				((ISoftKeyInfo)m_RefPosition_Btn).Visible = true;
				((ISoftKeyInfo)m_AutoScaling_Btn).Visible = true;
				base.ActiveFunction = m_XRefLevelKey;
				break;
			case 3:
				((ISoftKeyInfo)m_spanKey).Visible = false;
				((ISoftKeyInfo)m_XRefLevelKey).Visible = false;
				((ISoftKeyInfo)m_XScalePerDivKey).Visible = false;
				((ISoftKeyInfo)m_RefPosition_Btn).Visible = false;
				((ISoftKeyInfo)m_AutoScaling_Btn).Visible = false;
				m_vc.ActiveFunction.Clear();
				break;
			default:
				((ISoftKeyInfo)m_spanKey).Visible = false;
				((ISoftKeyInfo)m_XRefLevelKey).Visible = true;
				((ISoftKeyInfo)m_XScalePerDivKey).Visible = true;
				((ISoftKeyInfo)m_RefPosition_Btn).Visible = true;
				((ISoftKeyInfo)m_AutoScaling_Btn).Visible = true;
				m_vc.ActiveFunction.Clear();
				break;
			}
		}
	}
}
