/*
 * Builds the View/Display soft panel for the modulation analysis measurement. Seven keys form one
 * one-of-N group bound to the "DispViewType" enumeration parameter, and each key carries the
 * ViewType value it stands for. Five keys also branch to a sub-panel: three open
 * ViewSettingsSymbolControlInfo with their own help context, one opens ViewSettingsObwLineInfo,
 * and the zone and data burst key opens a ScrollPanelInfo. When OnTableScrollMenuActivated
 * receives that scroll panel, it wires the panel's six paging keys to OnScrollMemberBtnClick,
 * which scrolls the zone list of the ZoneBurstMapView found in the constructor arguments.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.CommonControls.Keys;
using Agilent.SA.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        /// <summary>
        /// Branch keys get a BranchContext naming the sub-panel they open; the two plain one-of-N
        /// keys get none.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_IqMeasuredPolarConstViewButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_SymbolErrorViewButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_SymbolPowerViewButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_ZoneDataBurstInfoButton;
        private IOneOfNSelectionSoftKeyInfo m_PeakAverageViewButton;
        private IOneOfNSelectionSoftKeyInfo m_SpectralFlatnessViewButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_PowerVsTimeSpectrum;

        /// <summary>
        /// Taken from the constructor arguments and read by the scroll handler; it stays null if no
        /// ZoneBurstMapView was passed.
        /// </summary>
        private ZoneBurstMapView m_ZoneBurstMapView; 


        public ViewDisplayPanelInfo(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
            // Must run first, because the rest of the constructor uses the key instances it
            // creates.
            InitializeComponent();

            OneOfNInfoList OneOfNBtnList = new OneOfNInfoList();
            OneOfNBtnList.Add(m_IqMeasuredPolarConstViewButton);
            OneOfNBtnList.Add(m_ZoneDataBurstInfoButton);
            OneOfNBtnList.Add(m_SymbolErrorViewButton);
            OneOfNBtnList.Add(m_SymbolPowerViewButton);
            OneOfNBtnList.Add(m_PeakAverageViewButton);
            OneOfNBtnList.Add(m_SpectralFlatnessViewButton);
            OneOfNBtnList.Add(m_PowerVsTimeSpectrum);
            m_IqMeasuredPolarConstViewButton.ButtonData = ViewType.IQMeasOverTimePolarConstDB;
            m_ZoneDataBurstInfoButton.ButtonData = ViewType.ZoneDataBurstInfoDB;
            m_SymbolErrorViewButton.ButtonData = ViewType.SymbolErrorQuadDB;
            m_SymbolPowerViewButton.ButtonData = ViewType.SymbolPowerQuadDB;
            m_PeakAverageViewButton.ButtonData = ViewType.PeakAverage;
            m_SpectralFlatnessViewButton.ButtonData = ViewType.SpectralFlatness;
            m_PowerVsTimeSpectrum.ButtonData = ViewType.SpectrumTx;



            OneOfNBtnList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("DispViewType");

            // Each number matches the HelpContext of the key that opens the sub-panel.
            // ViewSettingsSymbolControlInfo takes args[0] as its own HelpContext when it is an
            // Int32, so each sub-panel shares its key's help topic.
            int helpContextMeasuredView = 20364;
            int helpContextSymbolErrorView = 20366;
            int helpContextSymbolPowerView = 20404;

            m_IqMeasuredPolarConstViewButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsSymbolControlInfo), new object[] { helpContextMeasuredView });
            m_SymbolErrorViewButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsSymbolControlInfo), new object[] { helpContextSymbolErrorView });
            m_SymbolPowerViewButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsSymbolControlInfo), new object[] { helpContextSymbolPowerView });
            // The handler travels inside the activation arguments instead of being subscribed
            // here, and it does nothing unless its sender is a ScrollPanelInfo.
            m_ZoneDataBurstInfoButton.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(OnTableScrollMenuActivated) });
            m_PowerVsTimeSpectrum.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsObwLineInfo));

            OneOfNInfoListCollection.Add(OneOfNBtnList);

            // args may be null; only the first ZoneBurstMapView found is kept, and arguments of
            // other types are ignored.
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    ZoneBurstMapView zoneBurstMapView = args[i] as ZoneBurstMapView;
                    if (zoneBurstMapView != null)
                    {
                        m_ZoneBurstMapView = zoneBurstMapView;
                        break;
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            m_IqMeasuredPolarConstViewButton = SoftKeyInfoFactory.CreateInstance(m_IqMeasuredPolarConstViewButton);
            m_ZoneDataBurstInfoButton = SoftKeyInfoFactory.CreateInstance(m_ZoneDataBurstInfoButton);
            m_SymbolErrorViewButton = SoftKeyInfoFactory.CreateInstance(m_SymbolErrorViewButton);
            m_SymbolPowerViewButton = SoftKeyInfoFactory.CreateInstance(m_SymbolPowerViewButton);
            m_PeakAverageViewButton = SoftKeyInfoFactory.CreateInstance(m_PeakAverageViewButton);
            m_SpectralFlatnessViewButton = SoftKeyInfoFactory.CreateInstance(m_SpectralFlatnessViewButton);
            m_PowerVsTimeSpectrum = SoftKeyInfoFactory.CreateInstance(m_PowerVsTimeSpectrum);

            m_IqMeasuredPolarConstViewButton.ButtonStyle = AppCommon.BranchStyle.Display;
            m_IqMeasuredPolarConstViewButton.HelpContext = 20364;
            m_IqMeasuredPolarConstViewButton.LabelText1 = "I/Q Measured";
            m_IqMeasuredPolarConstViewButton.LabelText2 = "Polar Constln";
            m_IqMeasuredPolarConstViewButton.Name = "m_IqMeasuredPolarConstViewButton";
            m_SymbolErrorViewButton.ButtonStyle = AppCommon.BranchStyle.Display;
            m_SymbolErrorViewButton.HelpContext = 20366;
            m_SymbolErrorViewButton.LabelText1 = "Symbol Error";
            m_SymbolErrorViewButton.LabelText2 = "(Quad View)";
            m_SymbolErrorViewButton.Name = "m_SymbolErrorViewButton";
            m_ZoneDataBurstInfoButton.ButtonStyle = AppCommon.BranchStyle.Display;
            m_ZoneDataBurstInfoButton.HelpContext = 20365;
            m_ZoneDataBurstInfoButton.LabelText1 = "Zone &&";
            m_ZoneDataBurstInfoButton.LabelText2 = "Data Burst Info";
            m_ZoneDataBurstInfoButton.Name = "m_ZoneDataBurstInfoButton";
            m_SymbolPowerViewButton.ButtonStyle = AppCommon.BranchStyle.Display;
            m_SymbolPowerViewButton.HelpContext = 20404;
            m_SymbolPowerViewButton.LabelText1 = "Symbol Power";
            m_SymbolPowerViewButton.LabelText2 = "(Quad View)";
            m_SymbolPowerViewButton.Name = "m_SymbolPowerViewButton";
            m_PeakAverageViewButton.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            m_PeakAverageViewButton.HelpContext = 20367;
            m_PeakAverageViewButton.LabelText1 = "Peak/Avg";
            m_PeakAverageViewButton.LabelText2 = "Metrics";
            m_PeakAverageViewButton.Name = "m_PeakAverageViewButton";
            base.Add(m_IqMeasuredPolarConstViewButton);
            base.Add(m_ZoneDataBurstInfoButton);
            base.Add(m_SymbolErrorViewButton);
            base.Add(m_SymbolPowerViewButton);
            base.Add(m_PeakAverageViewButton);
            base.HelpContext = 20403;
            base.Title = "View/Display";
            m_SpectralFlatnessViewButton = SoftKeyInfoFactory.CreateInstance(m_SpectralFlatnessViewButton);
            m_PowerVsTimeSpectrum = SoftKeyInfoFactory.CreateInstance(m_PowerVsTimeSpectrum);
            m_SpectralFlatnessViewButton.ButtonStyle = AppCommon.ImmediateActionStyle.Normal;
            m_SpectralFlatnessViewButton.HelpContext = 20368;
            m_SpectralFlatnessViewButton.LabelText1 = "Spectral";
            m_SpectralFlatnessViewButton.LabelText2 = "Flatness";
            m_SpectralFlatnessViewButton.Name = "m_SpectralFlatnessViewButton";
            m_PowerVsTimeSpectrum.ButtonStyle = AppCommon.BranchStyle.Display;
            m_PowerVsTimeSpectrum.HelpContext = 20369;
            m_PowerVsTimeSpectrum.LabelText1 = "Power vs Time";
            m_PowerVsTimeSpectrum.LabelText2 = "&& Spectrum";
            m_PowerVsTimeSpectrum.Name = "m_PowerVsTimeSpectrum";
            base.Add(m_SpectralFlatnessViewButton);
            base.Add(m_PowerVsTimeSpectrum);
            _display.InAllPages = true;
        }

        /// <summary>
        /// Scrolls only when the view's current window is the zone list; a sender that is not a
        /// SoftKeyInfo, or any other current window, leaves the view unchanged. Needs
        /// m_ZoneBurstMapView to have been set from the constructor arguments.
        /// </summary>
        private void OnScrollMemberBtnClick(object sender, EventArgs e)
        {
            SoftKeyInfo info = sender as SoftKeyInfo;
            if (info != null && m_ZoneBurstMapView.CurrentWindow != m_ZoneBurstMapView.DataBurstListControl)
            {
                if (m_ZoneBurstMapView.CurrentWindow == m_ZoneBurstMapView.ZoneListControl)
                {
                    IEnumParameter<RadioDevice> m_RadioDeviceParameter =
                        this._dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

                    // Any radio device other than Downlink scrolls the uplink zone list.
                    if (m_RadioDeviceParameter.Value.Equals(RadioDevice.Downlink))
                    {
                        // The cast requires each scroll key's ButtonData to hold a ScrollType
                        // value.
                        m_ZoneBurstMapView.ZoneListControl.DownlinkZoneListDisplay.ZoneListView.Scroll((ScrollType)info.ButtonData);
                    }
                    else
                    {
                        m_ZoneBurstMapView.ZoneListControl.UplinkZoneListDisplay.ZoneListView.Scroll((ScrollType)info.ButtonData);
                    }
                }

            }
        }

        private void OnTableScrollMenuActivated(object sender, EventArgs e)
        {
            ScrollPanelInfo scrollPanel = sender as ScrollPanelInfo;
            if (scrollPanel != null)
            {
                scrollPanel.PrevPage_Btn.Click += OnScrollMemberBtnClick;
                scrollPanel.NextPage_Btn.Click += OnScrollMemberBtnClick;
                scrollPanel.ScrollUp_Btn.Click += OnScrollMemberBtnClick;
                scrollPanel.ScrollDown_Btn.Click += OnScrollMemberBtnClick;
                scrollPanel.FirstPage_Btn.Click += OnScrollMemberBtnClick;
                scrollPanel.LastPage_Btn.Click += OnScrollMemberBtnClick;

                // The panel and its six keys use the same help context as the Zone & Data Burst
                // Info key.
                scrollPanel.HelpContext = 20365;
                scrollPanel.PrevPage_Btn.HelpContext = 20365;
                scrollPanel.NextPage_Btn.HelpContext = 20365;
                scrollPanel.ScrollUp_Btn.HelpContext = 20365;
                scrollPanel.ScrollDown_Btn.HelpContext = 20365;
                scrollPanel.FirstPage_Btn.HelpContext = 20365;
                scrollPanel.LastPage_Btn.HelpContext = 20365;
            }
        }
    }
}
