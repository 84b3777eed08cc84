/*
 * Builds a two-page soft-key menu for choosing a view, along with the branches to its sub-panels.
 * Some keys set the shared View Display parameter directly when clicked, while others branch to
 * sub-panels for channel type, view settings or code-domain settings. Both constructors fetch
 * three parameters from the data dictionary and then call InitializeSoftPanelInfo, which reads
 * those parameters and, for the code-domain key, the view container passed in args. A one-of-N
 * list binds seven view keys to View Display. While events are connected, changes to the
 * channel-type parameter are posted to the UI thread and shown as the channel-type key's readback,
 * and the ActiveContext callback forces the same refresh.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Plot;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentationCommon;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    public class RhoCdma1xev_Meas___ViewDisplay_PanelInfo : ViewDisplayPanelInfo
    {
		#region Private Members
        /// <summary>
        /// Both stay null after the one-argument constructor. Branch contexts then carry a null
        /// measurement, and the code-domain key gets no branch target.
        /// </summary>
        private MeasurementBase _theMeas;
		private RhoCdma1xevViewContainer _theDisp;

		private System.Resources.ResourceManager _res;
		/// <summary>
		/// Read only once, inside InitializeSoftPanelInfo, to choose which view's current window
		/// decides the code-domain branch target.
		/// </summary>
		private IOnOffParameter     m_IQCombinedPowerBar;
		/// <summary>
		/// Supplies the channel-type readback and is subscribed only between ConnectEvents and
		/// DisconnectEvents.
		/// </summary>
		private IEnumParameter _DiaplayChannelType;
		/// <summary>
		/// Written by the four click handlers; the same parameter is fetched again by name as the
		/// one-of-N list's bound parameter.
		/// </summary>
		private IEnumParameter _ViewDisplay;

		private IOneOfNBranchSoftKeyInfo _DiaplayChannelTypeButton;
		private IOneOfNSelectionBranchSoftKeyInfo _IQMeasuredPolarGraphButton;
		private IOneOfNSelectionSoftKeyInfo _ResultMetricsButton;
		private IOneOfNSelectionSoftKeyInfo _ChannelPeakAvgMetricsButton;
		private IOneOfNSelectionSoftKeyInfo _SummaryPeakAvgMetricsButton;
		private IOneOfNSelectionSoftKeyInfo _IQErrorQuadViewButton;
		private IOneOfNSelectionBranchSoftKeyInfo _iQMeasuredQuadVeiwButton;
		private IOneOfNSelectionBranchSoftKeyInfo _CodeDomainPowerButton;
		#endregion

		#region Constructor
        /// <summary>
        /// Passes an empty argument array to the base and leaves both the measurement and the view
        /// container null.
        /// </summary>
        public RhoCdma1xev_Meas___ViewDisplay_PanelInfo(IDataDictionary data)
            : base(data, new object[0])
        {
			_theMeas = null;
			_theDisp = null;
			_res = new System.Resources.ResourceManager(
				"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			// These lookups must come before InitializeSoftPanelInfo, which reads
			// m_IQCombinedPowerBar whenever a view container is present.
			_DiaplayChannelType = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
			_ViewDisplay = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
			m_IQCombinedPowerBar = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");

			InitializeSoftPanelInfo(data);

			HelpContext = 28285; 
			Display.HelpContext = 28286;
        }

        /// <summary>
        /// args[0] must be the view container and args[1] the measurement. A shorter array throws
        /// IndexOutOfRangeException, and a wrong type throws InvalidCastException at the casts.
        /// </summary>
        public RhoCdma1xev_Meas___ViewDisplay_PanelInfo(IDataDictionary data, object[] args)
            : base(data,args)
        {
			_theMeas = (MeasurementBase)args[1];
			_theDisp = (RhoCdma1xevViewContainer)args[0];
			_res = new System.Resources.ResourceManager(
				"Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
				Assembly.GetExecutingAssembly());

			_DiaplayChannelType = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
			_ViewDisplay = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
			m_IQCombinedPowerBar = _dataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");

			InitializeSoftPanelInfo(data);

			HelpContext = 28285; 
			Display.HelpContext = 28286;
		}
		#endregion

		#region Private Methods
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
			// Each field is still null when passed in, and the factory's return value replaces it,
			// so every key object exists before any of its properties is set.
			_DiaplayChannelTypeButton				= SoftKeyInfoFactory.CreateInstance(_DiaplayChannelTypeButton);
			_IQMeasuredPolarGraphButton			= SoftKeyInfoFactory.CreateInstance(_IQMeasuredPolarGraphButton);
			_ResultMetricsButton					= SoftKeyInfoFactory.CreateInstance(_ResultMetricsButton);
			_ChannelPeakAvgMetricsButton					= SoftKeyInfoFactory.CreateInstance(_ChannelPeakAvgMetricsButton);
			_SummaryPeakAvgMetricsButton					= SoftKeyInfoFactory.CreateInstance(_SummaryPeakAvgMetricsButton);
            _IQErrorQuadViewButton				= SoftKeyInfoFactory.CreateInstance(_IQErrorQuadViewButton);
			_iQMeasuredQuadVeiwButton					= SoftKeyInfoFactory.CreateInstance(_iQMeasuredQuadVeiwButton);
			_CodeDomainPowerButton					= SoftKeyInfoFactory.CreateInstance(_CodeDomainPowerButton);

			// Diaplay Channel Type
			_DiaplayChannelTypeButton.SetMultilineLabels(_res.GetString("DisplayChannelType"));

			// Pure branch key with no ButtonData: it opens the channel-type sub-panel and is left
			// out of the one-of-N list.
			_DiaplayChannelTypeButton.BranchContext =
				new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_DisplayChType_PanelInfo), _theMeas);
			_DiaplayChannelTypeButton.Position = 1;
			_DiaplayChannelTypeButton.HelpContext = 28287;

			// IQ Measured Polar Graph
			_IQMeasuredPolarGraphButton.SetMultilineLabels(_res.GetString("IQMeasuredPolarGraph"));

			// ButtonData names the View Display value this key stands for in the one-of-N list;
			// pressing it branches to the view-setting sub-panel instead of running a click
			// handler.
			_IQMeasuredPolarGraphButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredPolarGraph;
			_IQMeasuredPolarGraphButton.BranchContext =
				new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo), _theMeas);
			_IQMeasuredPolarGraphButton.Position = 2;
			_IQMeasuredPolarGraphButton.HelpContext = 28286;

			// ResultMetrics
			_ResultMetricsButton.SetMultilineLabels(_res.GetString("ResultMetrics"));
			_ResultMetricsButton.SetMultilineSupplemental(_res.GetString("OneSlotSupp"));

			_ResultMetricsButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics;
			// Keys with a Click handler write _ViewDisplay themselves, using the same value as
			// their ButtonData.
			_ResultMetricsButton.Click = new EventHandler(On_ResultMetricsButton_Clicked);
			_ResultMetricsButton.Position = 3;
			_ResultMetricsButton.HelpContext = 28288;

			// Channel Peak/Average Metrics
			_ChannelPeakAvgMetricsButton.SetMultilineLabels(_res.GetString("ChannelPeakAvgMetrics"));

			_ChannelPeakAvgMetricsButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelPeakAverage;
			_ChannelPeakAvgMetricsButton.Click = new EventHandler(On_ChannelPeakAvgMetricsButton_Clicked);
			_ChannelPeakAvgMetricsButton.Position = 4;
			_ChannelPeakAvgMetricsButton.HelpContext = 28347;

			// Summary Peak/Average Metrics
			_SummaryPeakAvgMetricsButton.SetMultilineLabels(_res.GetString("SummaryPeakAvgMetrics"));

			_SummaryPeakAvgMetricsButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.SummaryPeakAverage;
			_SummaryPeakAvgMetricsButton.Click = new EventHandler(On_SummaryPeakAvgMetricsButton_Clicked);
			_SummaryPeakAvgMetricsButton.Position = 5;
		    _SummaryPeakAvgMetricsButton.HelpContext = 28356;

			// IQ ErrorQuad View
			_IQErrorQuadViewButton.SetMultilineLabels(_res.GetString("IQError"));
			_IQErrorQuadViewButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));

			_IQErrorQuadViewButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView;
			_IQErrorQuadViewButton.Click = new EventHandler(On_IQErrorQuadViewButton_Clicked);
			// Positions restart for the keys added after the page break: the second page uses 0 to
			// 2, while the first page uses 1 to 5.
			_IQErrorQuadViewButton.Position = 0;
			_IQErrorQuadViewButton.HelpContext = 28435;

			// IQMeasuredQuadVeiw
			_iQMeasuredQuadVeiwButton.SetMultilineLabels(_res.GetString("IQMeasured"));
			_iQMeasuredQuadVeiwButton.SetMultilineSupplemental(_res.GetString("QuadViewSupp"));

			// This is the only key in the panel whose ButtonStyle is changed.
			_iQMeasuredQuadVeiwButton.ButtonStyle = BranchStyle.ButtonAndNoIndicator;
			_iQMeasuredQuadVeiwButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.IQMeasuredQuadView;
			_iQMeasuredQuadVeiwButton.BranchContext =
				new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewSetting_PanelInfo), _theMeas);
			_iQMeasuredQuadVeiwButton.Position = 1;
			_iQMeasuredQuadVeiwButton.HelpContext = 28365;

			// Code Domain Power
			_CodeDomainPowerButton.SetMultilineLabels(_res.GetString("CodeDomainPower"));

			// The key has no Click handler, and it gets a branch target only from the checks
			// below; its ButtonData still puts it in the one-of-N list.
			_CodeDomainPowerButton.ButtonData = Enum_RhoCdma1xev_Disp_ViewDisplay.CodeDomainPower;
			_CodeDomainPowerButton.Position = 2;
			_CodeDomainPowerButton.HelpContext = 28366;

			// The code-domain branch target follows the current layout: I/Q separated or combined
			// view, and bar graph or metrics window. The choice is made once, at construction, so
			// it can go stale if the window changes while the menu is alive. If there is no view
			// container or neither window type matches, BranchContext stays unset.
			if (_theDisp != null)
			if (m_IQCombinedPowerBar.Value == OnOffValue.ON)
			{
				// With the on/off parameter ON, the separated view is tested first for the
				// I/Q-phase bar graph and then for the metrics control; an as-cast gives null for
				// any other window type.
				if(_theDisp.CdpIqSeparatedView.CurrentWindow as CodeDomainBarGraphIqPhase != null)
				{
					// Both bar-graph cases branch to the same view-settings sub-panel and pass the
					// view container as an extra argument after the measurement.
					_CodeDomainPowerButton.BranchContext =
						new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), _theMeas, _theDisp);
				}
				else if(_theDisp.CdpIqSeparatedView.CurrentWindow as CdpResultMetricsControl != null)
				{
					_CodeDomainPowerButton.BranchContext =
						new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), _theMeas, _theDisp);
				}
			}
			else
			{
				// With any value other than ON, the combined view is tested instead, first for the
				// plain bar graph and then for the metrics control.
				if(_theDisp.CdpIqCombinedView.CurrentWindow as CodeDomainBarGraph != null)
				{
					_CodeDomainPowerButton.BranchContext =
						new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), _theMeas, _theDisp);
				}
				else if(_theDisp.CdpIqCombinedView.CurrentWindow as CdpResultMetricsControl != null)
				{
					_CodeDomainPowerButton.BranchContext =
						new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), _theMeas, _theDisp);
				}
			}


			// Add order sets the key sequence; AddPageBreak splits the menu into a five-key first
			// page and a three-key second page.
			Add(_DiaplayChannelTypeButton);
			Add(_IQMeasuredPolarGraphButton);
			Add(_ResultMetricsButton);
			Add(_ChannelPeakAvgMetricsButton);
			Add(_SummaryPeakAvgMetricsButton);
			AddPageBreak();
			Add(_IQErrorQuadViewButton);
			Add(_iQMeasuredQuadVeiwButton);
			Add(_CodeDomainPowerButton);

			Name = SoftpanelResources.ViewDisplayTitle;
			Title = SoftpanelResources.ViewDisplayTitle;
			// Assigned as the ActiveContext callback, OnActiveContext refreshes the channel-type
			// readback without waiting for a value change.
			ActiveContext = OnActiveContext;

			// Holds every key that has ButtonData and excludes only the channel-type branch key.
			var list = new OneOfNInfoList(
				new IOneOfNSelectionInfo[]
                { 
					_IQMeasuredPolarGraphButton,
					_ResultMetricsButton,
					_ChannelPeakAvgMetricsButton,
					_SummaryPeakAvgMetricsButton,
					_IQErrorQuadViewButton,
					_iQMeasuredQuadVeiwButton,
					_CodeDomainPowerButton		
				} );
			// Binding to View Display ties the list's selection to that parameter, with each key's
			// ButtonData naming its value.
			list.BindParameter = _dataDictionary.SafeGet<IParameter>("RhoCdma1xev_Disp_View Display");
			OneOfNInfoListCollection.Add(list);
         }

        /// <summary>
        /// Subscribes after the base call and must stay mirrored by DisconnectEvents; removing a
        /// freshly built EventHandler works because delegates with the same target and method
        /// compare equal.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
			_DiaplayChannelType.AfterValueChanged +=new EventHandler(On_DiaplayChannelType_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
			_DiaplayChannelType.AfterValueChanged -=new EventHandler(On_DiaplayChannelType_ValueChanged);
		}

		/// <summary>
		/// Posts the update through the parent control's SafeBeginInvoke; the parameter is read
		/// inside the lambda, so the posted call uses the value current when it runs.
		/// </summary>
		void On_DiaplayChannelType_ValueChanged(object sender, EventArgs e)
        {
            ParentControl.SafeBeginInvoke(
                () =>
                {
					Do_DiaplayChannelType_ValueChanged(
						(Enum_RhoCdma1xev_Disp_DiaplayChannelType)_DiaplayChannelType.Value);
                });
        }
		private void Do_DiaplayChannelType_ValueChanged(Enum_RhoCdma1xev_Disp_DiaplayChannelType val)
        {
			// The default case, listed first, catches every value not named below and shows the
			// shared data title. For example, Pilot reads back the resource string "Pilot".
			switch (val)
            {
				default:
					_DiaplayChannelTypeButton.SetMultilineReadback(SoftpanelResources.DataTitle);
					break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
					_DiaplayChannelTypeButton.SetMultilineReadback(_res.GetString("MAC"));
					break;
				case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
					_DiaplayChannelTypeButton.SetMultilineReadback(_res.GetString("Overall1"));
					break;
				case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
					_DiaplayChannelTypeButton.SetMultilineReadback(_res.GetString("Overall2"));
					break;
				case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
					_DiaplayChannelTypeButton.SetMultilineReadback(_res.GetString("Pilot"));
					break;
				case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
					_DiaplayChannelTypeButton.SetMultilineReadback(_res.GetString("Preamble"));
					break;
			}
		}

		void OnActiveContext(object sender, EventArgs e)
        {
			// Calls the handler directly with a null sender, so the readback is correct even if
			// the value changed while events were disconnected.
			On_DiaplayChannelType_ValueChanged(null, EventArgs.Empty);
        }

		/// <summary>
		/// Each click handler writes one fixed View Display value, the same one stored in that
		/// key's ButtonData.
		/// </summary>
		void On_ResultMetricsButton_Clicked(object sender, EventArgs e)
        {
            _ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics;
		}
		void On_ChannelPeakAvgMetricsButton_Clicked(object sender, EventArgs e)
        {
            _ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelPeakAverage;
		}
		void On_SummaryPeakAvgMetricsButton_Clicked(object sender, EventArgs e)
        {
            _ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.SummaryPeakAverage;
		}
		void On_IQErrorQuadViewButton_Clicked(object sender, EventArgs e)
        {
            _ViewDisplay.Value = Enum_RhoCdma1xev_Disp_ViewDisplay.IQErrorQuadView;
		}
	}
	#endregion
}
