/*
 * Builds the advanced settings soft-key panel: three numeric keys bound to the active set
 * threshold, filter alpha and chip rate parameters, plus an IF gain key that branches to
 * IfGainPanelInfo. The IF gain key's readback text and Auto state mirror two boolean parameters.
 * Their changes arrive through AfterValueChanged while events are connected, and are posted to the
 * UI thread with SafeBeginInvoke. The same refresh also runs each time the panel becomes the
 * active context.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.MeasPresentationCommon.Common;
using Agilent.SA.Types;
using Agilent.SA.MeasCoreCommon.Common;
using Agilent.SA.Utils;
using Agilent.SA.Application.CDMA1XEVDO;
using System.Windows.Forms;
using Agilent.SA.Vsa.Common;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Xml;
using System.Windows;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	public class AdvancePanelInfo : SoftPanelInfo
	{
		protected IActiveFunctionSoftKeyInfo m_ActiveSetTh;
		protected IActiveFunctionSoftKeyInfo m_FilterAlpha;
		protected IActiveFunctionSoftKeyInfo m_ChipRate;
		protected IAutoOneOfNSoftKeyInfo m_IFGain;

		/// <summary>
		/// Loads strings for labels that SoftpanelResources does not supply.
		/// </summary>
		private System.Resources.ResourceManager _res;
		/// <summary>
		/// Looked up once in the constructor, so ConnectEvents, DisconnectEvents and ChangeIfGain
		/// all work on the same parameter instances.
		/// </summary>
		private IBooleanParameter _ifGainAutoMan;
		private IBooleanParameter _ifGainState;

		public AdvancePanelInfo(IDataDictionary data):base(data)
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			_ifGainAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			_ifGainState = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
			InitializePanel();
		}

		private void InitializePanel()
		{
			// The field is still null here; it only supplies the generic type argument from its
			// declared type.
			m_ActiveSetTh = SoftKeyInfoFactory.CreateInstance(m_ActiveSetTh);
			m_ActiveSetTh.SetMultilineLabels(_res.GetString("ActiveSetTh"));
			// Binary style with a toggle: the ActiveSetFlag boolean drives Auto/Man, while
			// ActiveSetThreshold holds the numeric value.
			m_ActiveSetTh.ButtonStyle = ActiveFunctionStyle.Binary;
			m_ActiveSetTh.BinaryLeftText = SoftpanelResources.Auto;
			m_ActiveSetTh.BinaryRightText = SoftpanelResources.Man;
			m_ActiveSetTh.BinaryToggle = true;
			m_ActiveSetTh.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ActiveSetThreshold");
			m_ActiveSetTh.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ActiveSetFlag");
			// Keys sit at positions 1, 2, 3 and 5, so positions 0 and 4 stay empty on this panel.
			m_ActiveSetTh.Position = 1;
			m_ActiveSetTh.HelpContext = 28168;
			Add(m_ActiveSetTh);


			m_FilterAlpha = SoftKeyInfoFactory.CreateInstance(m_FilterAlpha);
			m_FilterAlpha.SetMultilineLabels(SoftpanelResources.FilterAlpha);
			m_FilterAlpha.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("FilterAlpha");
			m_FilterAlpha.Position = 2;
			m_FilterAlpha.HelpContext = 28169;
			Add(m_FilterAlpha);


			m_ChipRate = SoftKeyInfoFactory.CreateInstance(m_ChipRate);
			m_ChipRate.SetMultilineLabels(_res.GetString("ChipRate"));
			m_ChipRate.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("ChipRate");
			m_ChipRate.Position = 3;
			m_ChipRate.HelpContext = 28170;
			Add(m_ChipRate);

			m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
			m_IFGain.SetMultilineLabels(SoftpanelResources.IfGain);
			// Only the auto flag is bound to the key; the gain level reaches the key only as
			// readback text set in ChangeIfGain.
			m_IFGain.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo));
			m_IFGain.Position = 5;
			m_IFGain.HelpContext = 28171;
			// Availability is read once, at construction; the key is hidden when IFGainIsAvailable
			// is false.
			m_IFGain.Visible = IoUtils.IFGainIsAvailable;
			Add(m_IFGain);

			Name = SoftpanelResources.AdvancedTitle;
			Title = SoftpanelResources.AdvancedTitle;
			// Refreshes the IF gain readback on activation, so it is current even if the
			// parameters changed while no handler was attached.
			ActiveContext = OnActiveContext;
			HelpContext = 28167;
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Both parameters share one handler because the key's display depends on both values.
			_ifGainAutoMan.AfterValueChanged += OnIfGainChanged;
			_ifGainState.AfterValueChanged += OnIfGainChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			_ifGainAutoMan.AfterValueChanged -= OnIfGainChanged;
			_ifGainState.AfterValueChanged -= OnIfGainChanged;
		}

		private void OnIfGainChanged(object sender, System.EventArgs e)
		{
			// The values are read when the queued delegate runs on the ParentControl thread, not
			// when the event was raised.
			this.ParentControl.SafeBeginInvoke(() =>
				ChangeIfGain(_ifGainAutoMan.Value, _ifGainState.Value));
		}

		/// <summary>
		/// Example: isAuto false and isHighGain true give the HighGain readback with Auto cleared;
		/// true and false give LowGain with Auto set.
		/// </summary>
		private void ChangeIfGain(bool isAuto, bool isHighGain)
		{
			if (isHighGain)
			{
				m_IFGain.SetMultilineReadback(SoftpanelResources.HighGain);
			}
			else
			{
				m_IFGain.SetMultilineReadback(SoftpanelResources.LowGain);
			}
			if (isAuto)
			{
				m_IFGain.Auto = true;
			}
			else
			{
				m_IFGain.Auto = false;
			}
		}

		private void OnActiveContext(object sender, System.EventArgs e)
		{
			ChangeIfGain(_ifGainAutoMan.Value, _ifGainState.Value);
		}
	}
}
