/*
 * Builds a soft key panel of four keys that select the display view, grouped as one one-of-N set
 * bound to the View Display enum parameter. Two of the keys write that parameter directly when
 * clicked. The polar graph and code domain keys instead branch to sub-panels, passing the
 * measurement (and, for code domain, the view container) for those panels to read from their args.
 * All keys are created and wired once, from either constructor, through InitializeSoftPanelInfo.
 */
using System.Resources;
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RhoCdma1xev_Meas___ViewDisplay_PanelInfo : ViewDisplayPanelInfo
	{
		#region Private fields
		/// <summary>
		/// Both stay null when the one-argument constructor is used, yet they are still forwarded
		/// into the sub-panel activation info.
		/// </summary>
		private MeasurementBase _theMeas = null;
		private RLRhoCdma1xevViewContainer _theDisp = null;
		private ResourceManager _res;
		private IOnOffParameter m_IQCombinedPowerBar;
		private IOneOfNSelectionBranchSoftKeyInfo _IQMeasuredPolarGraphButton;
		private IOneOfNSelectionSoftKeyInfo _ChannelPeakAvgMetricsButton;
		private IOneOfNSelectionSoftKeyInfo _IQErrorQuadViewButton;
		private IOneOfNSelectionBranchSoftKeyInfo _CodeDomainPowerButton;
		private IEnumParameter _ViewDisplay;
		#endregion // Private fields

		/// <summary>
		/// This constructor leaves the display container null, so the power bar check in
		/// InitializeSoftPanelInfo keeps the default code domain branch here.
		/// </summary>
		public RhoCdma1xev_Meas___ViewDisplay_PanelInfo(IDataDictionary data)
			: base(data, new object[] { })
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			// Read here and consulted inside InitializeSoftPanelInfo to pick the code domain
			// branch, so it must be fetched before that call.
			m_IQCombinedPowerBar = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
			// Uses the same key as the one-of-N binding at the end of InitializeSoftPanelInfo; the
			// two click handlers write through it.
			_ViewDisplay = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
			InitializeSoftPanelInfo();
			HelpContext = 28587;
			Display.HelpContext = 3440;
		}

		public RhoCdma1xev_Meas___ViewDisplay_PanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			// The container is at index 0 and the measurement at index 1, the reverse of the
			// sub-panels opened from here, which read the measurement at index 0. The casts throw
			// if args is too short or holds other types.
			_theMeas = (MeasurementBase)args[1];
			_theDisp = (RLRhoCdma1xevViewContainer)args[0];
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
			m_IQCombinedPowerBar = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
			_ViewDisplay = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
			InitializeSoftPanelInfo();
			HelpContext = 28587;
			Display.HelpContext = 3440;
		}

		private void InitializeSoftPanelInfo()
		{
			// Each field is still null when passed in; the factory supplies the key object, and
			// every later step assumes it is non-null.
			_IQMeasuredPolarGraphButton = SoftKeyInfoFactory.CreateInstance(_IQMeasuredPolarGraphButton);
			_ChannelPeakAvgMetricsButton = SoftKeyInfoFactory.CreateInstance(_ChannelPeakAvgMetricsButton);
			_IQErrorQuadViewButton = SoftKeyInfoFactory.CreateInstance(_IQErrorQuadViewButton);
			_CodeDomainPowerButton = SoftKeyInfoFactory.CreateInstance(_CodeDomainPowerButton);
			_IQMeasuredPolarGraphButton.SetMultilineLabels(_res.GetString("IQMeasuredPolarGraph"));
			_IQMeasuredPolarGraphButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasPolarGraph;
			// Opens the I/Q polar view settings panel, which reads this measurement as its
			// args[0].
			_IQMeasuredPolarGraphButton.BranchContext = new SoftPanelActivationInfo(typeof(
				RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo), _theMeas);
			_IQMeasuredPolarGraphButton.Position = 1;
			_IQMeasuredPolarGraphButton.HelpContext = 28588;

			_ChannelPeakAvgMetricsButton.SetMultilineLabels(_res.GetString("ChannelPeakAvgMetrics"));
			_ChannelPeakAvgMetricsButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.ChanPeakAvgMetrics;
			// Keys that do not branch set the View Display parameter themselves through the
			// handlers at the end of the class.
			_ChannelPeakAvgMetricsButton.Click = On_ChannelPeakAvgMetricsButton_Clicked;
			_ChannelPeakAvgMetricsButton.Position = 2;
			_ChannelPeakAvgMetricsButton.HelpContext = 28602;

			_IQErrorQuadViewButton.SetMultilineLabels(_res.GetString("IQError"));
			_IQErrorQuadViewButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));
			_IQErrorQuadViewButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView;
			_IQErrorQuadViewButton.Click = On_IQErrorQuadViewButton_Clicked;
			_IQErrorQuadViewButton.Position = 3;
			_IQErrorQuadViewButton.HelpContext = 28658;

			_CodeDomainPowerButton.SetMultilineLabels(_res.GetString("CodeDomainPower"));
			_CodeDomainPowerButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.CodeDomainPower;
			// Default branch for the code domain key; the power bar check below may replace it.
			_CodeDomainPowerButton.BranchContext = new SoftPanelActivationInfo(typeof(
				RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), _theMeas, _theDisp);
			_CodeDomainPowerButton.Position = 4;
			_CodeDomainPowerButton.HelpContext = 28662;
			// With the combined power bar on, the separated view's current window is tested; with
			// it off, the combined view's. The key branches to the metrics view settings panel
			// only when that window is a CdpResultMetricsControl. Example: bar off and the
			// combined view showing CdpResultMetricsControl gives the ViewSettings panel; bar off
			// and _theDisp null keeps the default panel. Nothing in this class recomputes the
			// choice after construction.
			if (m_IQCombinedPowerBar.Value == OnOffValue.ON)
			{
				if (_theDisp != null && _theDisp.CdpIqSeparatedView != null && _theDisp.CdpIqSeparatedView.CurrentWindow is CdpResultMetricsControl)
				{
					_CodeDomainPowerButton.BranchContext = new SoftPanelActivationInfo(
						typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), _theMeas, _theDisp);
				}
			}
			else
			{
				if (_theDisp != null && _theDisp.CdpIqCombinedView != null && _theDisp.CdpIqCombinedView.CurrentWindow is CdpResultMetricsControl)
				{
					_CodeDomainPowerButton.BranchContext = new SoftPanelActivationInfo(
						typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), _theMeas, _theDisp);
				}
			}

			Add(_IQMeasuredPolarGraphButton);
			Add(_ChannelPeakAvgMetricsButton);
			Add(_IQErrorQuadViewButton);
			Add(_CodeDomainPowerButton);

			Name = SoftpanelResources.ViewDisplayTitle;
			Title = SoftpanelResources.ViewDisplayTitle;
			// Groups the four keys as one mutually exclusive set and binds that set to the same
			// View Display parameter.
			OneOfNInfoList t1 = new OneOfNInfoList(
				new IOneOfNSelectionInfo[] { _IQMeasuredPolarGraphButton, _ChannelPeakAvgMetricsButton, _IQErrorQuadViewButton, _CodeDomainPowerButton });
			t1.BindParameter = _dataDictionary.SafeGet<IParameter>("RhoCdma1xev_Disp_View Display");
			OneOfNInfoListCollection.Add(t1);
		}

		private void On_ChannelPeakAvgMetricsButton_Clicked(object sender, EventArgs e)
		{
			_ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.ChanPeakAvgMetrics;
		}

		private void On_IQErrorQuadViewButton_Clicked(object sender, EventArgs e)
		{
			_ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView;
		}
	}
}
