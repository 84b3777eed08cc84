using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Measurements.IFMonitorSpectrum;

namespace Agilent.SA.Measurements.IFMonitorSpectrum

{
    /// <summary> the panel information class to display and undercate PeakSearchPanel</summary>
    /// 
    public class PeakSearchPanelInfo : SoftPanelInfo
    {
        /// <summary> The ViewContainer for monitor spectrum</summary>
        private MonitorSpectrumViewContainer m_vc;

        /// <summary> The meas for Monitor Spectrum</summary>
        private MonitorSpectrumMeasurement m_meas;

        /// <summary> The handler for the marker status data</summary>
        private MarkerDataHandler m_markerDataHandler;

        /// <summary> The parameter for the selected marker</summary>
        private IIntParameter m_selectedMarker;

        /// <summary> The parameter array for the marker types</summary>
        private IEnumParameterArray m_markerTypeArray;

        /// <summary>Next Peak Button </summary>
        private IImmediateActionSoftKeyInfo m_nextPk;
        /// <summary>Next Peak Right Button </summary>
        private IImmediateActionSoftKeyInfo m_nextRight;
        /// <summary>Next Peak Left Button </summary>
        private IImmediateActionSoftKeyInfo m_nextLeft;
        /// <summary>Minimum search button </summary>
        private IImmediateActionSoftKeyInfo m_minSearch;
        /// <summary>Peak Criteria Button </summary>
        private IBranchSoftKeyInfo m_peakCriteria;
        /// <summary>Marker to center frequency button</summary>
        private IImmediateActionSoftKeyInfo m_markerToCF;
        /// <summary>Marker to Delta button </summary>
        private IImmediateActionSoftKeyInfo m_markerDelta;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        /// <param name="args">object[] args, contains the measurement</param>
        public PeakSearchPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The view container must be args[0] and the measurement args[1]; with fewer than two
            // args both stay null and the marker data handler is never set.
            if ((args != null) && (args.Length >= 2))
            {
                m_vc = ((MonitorSpectrumViewContainer)args[0]);
                m_meas = ((MonitorSpectrumMeasurement)args[1]);
                // Cached here because the click handlers and the marker-to-center binding below
                // use it directly; it is null when the args check above fails.
                m_markerDataHandler = m_meas.MarkerDataHandler;
            }
            // Read from the data dictionary rather than from the measurement, so the marker delta
            // key works even when args are missing.
            m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            // Runs after the fields are set, since the marker-to-center binding reads
            // m_markerDataHandler at wiring time.
            InitializePanel();
        }

        /// <summary>
        /// To initialize the panel and button
        /// </summary>
        private void InitializePanel()
        {
            HelpContext = HelpContextIDConstant.PSPanelHelpContextID;
            // The factory takes the still-null field only to pick the softkey type by its static
            // type; the result must be assigned back.
            m_nextPk = SoftKeyInfoFactory.CreateInstance(m_nextPk);
            m_nextRight = SoftKeyInfoFactory.CreateInstance(m_nextRight);
            m_nextLeft = SoftKeyInfoFactory.CreateInstance(m_nextLeft);
            m_minSearch = SoftKeyInfoFactory.CreateInstance(m_minSearch);
            m_peakCriteria = SoftKeyInfoFactory.CreateInstance(m_peakCriteria);
            m_markerToCF = SoftKeyInfoFactory.CreateInstance(m_markerToCF);
            m_markerDelta = SoftKeyInfoFactory.CreateInstance(m_markerDelta);

            m_nextPk.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_nextPk.SetMultilineLabels(SoftpanelResources.NextPeak);
            m_nextPk.Click += new EventHandler(OnNextLowerClick);
            m_nextPk.Position = PkSrchFuncPosition.NextPeakPosition;
            m_nextPk.HelpContext = HelpContextIDConstant.PSP_NextPeakHelpContextID;

            m_nextRight.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_nextRight.SetMultilineLabels(SoftpanelResources.NextPeakRight);
            m_nextRight.Click += new EventHandler(OnNextPkRightClick);
            m_nextRight.Position = PkSrchFuncPosition.NextPeakRightPosition;
            m_nextRight.HelpContext = HelpContextIDConstant.PSP_NextPeakRightHelpContextID;

            m_nextLeft.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_nextLeft.SetMultilineLabels(SoftpanelResources.NextPeakLeft);
            m_nextLeft.Click += new EventHandler(OnNextPkLeftClick);
            // Uses a literal slot instead of a PkSrchFuncPosition constant, so it must be kept
            // apart from the other positions by hand.
            m_nextLeft.Position = 2;
            m_nextLeft.HelpContext = HelpContextIDConstant.PSP_NextPeakLeftHelpContextID;

            m_minSearch.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_minSearch.SetMultilineLabels(SoftpanelResources.MinSearch);
            m_minSearch.Click += new EventHandler(OnMinSearchClick);
            m_minSearch.Position = PkSrchFuncPosition.MinSearchPosition;
            m_minSearch.HelpContext = HelpContextIDConstant.PSP_MinSearchHelpContextID;

            m_peakCriteria.ButtonStyle = BranchStyle.BasicKnob;
            m_peakCriteria.SetMultilineLabels(SoftpanelResources.PeakCriteria);
            // Opens the peak criteria panel as a sub-menu instead of raising a click event.
            m_peakCriteria.BranchContext = new SoftPanelActivationInfo(typeof(PeakCriteriaPanelInfo));
            m_peakCriteria.Position = PkSrchFuncPosition.PkSrchCriteriaPosition;
            m_peakCriteria.HelpContext = HelpContextIDConstant.PSP_PeakCriteriaHelpContextID;

            m_markerToCF.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_markerToCF.SetMultilineLabels(SoftpanelResources.MarkerToCF);
            // Bound straight to the handler's method, so this line throws when m_markerDataHandler
            // is null, and the panel cannot be built without a measurement.
            m_markerToCF.Click += new EventHandler(m_markerDataHandler.OnMarkerToCFClick);
            m_markerToCF.Position = PkSrchFuncPosition.MarkerToCFPosition;
            m_markerToCF.HelpContext = HelpContextIDConstant.PSP_MarkerToCFHelpContextID;

            m_markerDelta.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_markerDelta.SetMultilineLabels(SoftpanelResources.MarkerDelta);
            m_markerDelta.Click += new EventHandler(OnMarkerDeltaClick);
            m_markerDelta.Position = PkSrchFuncPosition.MarkerDeltaPosition;
            m_markerDelta.HelpContext = HelpContextIDConstant.PSP_MarkerDeltaHelpContextID;

            // Keys are added after they are fully set up, so the panel shows them with labels,
            // positions and handlers already in place.
            Add(m_nextPk);
            Add(m_nextRight);
            Add(m_nextLeft);
            Add(m_minSearch);
            Add(m_peakCriteria);
            Add(m_markerToCF);
            Add(m_markerDelta);
            Name = "PeakSearchPanelInfo";
            Title = SoftpanelResources.PeakSearch;
        }

        /// <summary>
        /// Method to handle the event for the m_nextPk ImmediateButton
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnNextLowerClick(Object sender, EventArgs e)
        {
            // The marker is read at click time, not at construction, so the search follows
            // whatever marker is selected now.
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(selectedMarker);
        }

        /// <summary>
        /// Method to handle the event for the m_nextPKRight ImmediateButton
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnNextPkRightClick(Object sender, EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(selectedMarker);
        }

        /// <summary>
        /// Method to handle the event for the m_nextPKLeft ImmediateButton
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnNextPkLeftClick(Object sender, EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(selectedMarker);
        }

        /// <summary>
        /// Method to handle the event for the m_minSearch ImmediateButton
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnMinSearchClick(Object sender, EventArgs e)
        {
            int selectedMarker = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(selectedMarker);
        }

        /// <summary>
        /// Method to handle the event for the m_markerDelta ImmediateButton
        /// Turn the selected marker to the Delta type
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnMarkerDeltaClick(Object sender, EventArgs e)
        {
            // turn the selected marker to Delta type
            m_markerTypeArray[(m_selectedMarker.Value) - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }
    }
}
