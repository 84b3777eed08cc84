/*
 * Shows CDMA 1xEV-DO reverse-link modulation results as a panel of average and peak-hold metrics,
 * using a child metrics display that fills the whole control. The constructor builds that child
 * and then looks up every needed parameter in the data dictionary by its string key, once. Each
 * call to OnResultsUpdated copies the current parameter values into the child's properties,
 * formats two code-channel labels, rebuilds a 17-slot pass/fail array according to the physical
 * layer subtype, and refreshes the child. Separately, a boolean "DirtyMarker" parameter is
 * subscribed in InitializeEvents and replayed in Activate, and it toggles the child's dirty marker
 * on the UI side. The child display, the dictionary and the reusable fail array are all shared
 * state between these paths.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Utils;

using Agilent.SA.UI.Drawing;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Markers;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// This control is part of the CDMA 1xEVDO Reverse Link Rho and is used in the main results views
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // disallow visual studio designer on this control.
    public class RhoCdma1xevPeakAvgMetricsControl : ResultControl
    {
        #region Member Variables
        /// <summary>
        /// The child control that draws all metrics; created in InitializeComponent, handed to the
        /// base as DefaultMetrics, and disposed and cleared in Dispose.
        /// </summary>
        private RhoCdma1xevPeakAvgMetrics m_RhoCdma1xevResultDisplay;
        #endregion

        /// <summary>
        /// Dictionary passed to the constructor; it must be set before InitializeComponent and
        /// SetParentMeas run, because both read it.
        /// </summary>
        private IDataDictionary _data = null;
        /// <summary>
        /// Slot counts of the pass/fail array: 7 common entries, then 4 used only for the ALLUP
        /// subtype, then 6 used only for the other subtypes, 17 slots in total.
        /// </summary>
        private const int FAIL_VECTOR_LENGTH_COMM = 7;
        private const int FAIL_VECTOR_LENGTH_ST01 = 4;
        private const int FAIL_VECTOR_LENGTH_ST23 = 6;
        /// <summary>
        /// Parameter whose value decides whether the child's dirty marker is visible; subscribed in
        /// InitializeEvents and read in OnDirtyMarkerFlag_ValueChanged.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag = null;

        /// <summary>
        /// Selects the averaged slot portion; OnResultsUpdated turns it into the text label shown
        /// by the child.
        /// </summary>
        private IEnumParameter m_AvgSlot = null;
        /// <summary>
        /// Physical layer subtype; ALLUP versus any other value decides which result set is flagged
        /// and how the pass/fail array is filled.
        /// </summary>
        private IEnumParameter m_PLSubType = null;
        //create m_ variables for all the results (DataParameters) that we need
        private IDoubleParameter m_AvgRho = null;
        private IDoubleParameter m_PeakRho = null;
        private IDoubleParameter m_AvgRmsEVM = null;
        private IDoubleParameter m_PeakRmsEVM = null;
        private IDoubleParameter m_AvgPeakEVM = null;
        private IDoubleParameter m_PeakPeakEVM = null;
        private IDoubleParameter m_AvgPeakCDE = null;
        private IDoubleParameter m_PeakPeakCDE = null;
        /// <summary>
        /// The length, index and axis entries are combined by SetCodeChannelPos into one
        /// code-channel label for the peak CDE location.
        /// </summary>
        private IIntParameter m_PeakPeakCDELength = null;
        private IIntParameter m_PeakPeakCDEIndex = null;
        private IIntParameter m_PeakPeakCDEAxis = null;
        private IDoubleParameter m_AvgRmsMagError = null;
        private IDoubleParameter m_PeakRmsMagError = null;
        private IDoubleParameter m_AvgRmsPhaseError = null;
        private IDoubleParameter m_PeakRmsPhaseError = null;
        private IDoubleParameter m_AvgRmsFreqError = null;
        private IDoubleParameter m_PeakRmsFreqError = null;
        private IDoubleParameter m_AvgRmsIqOffset = null;
        private IDoubleParameter m_PeakRmsIqOffset = null;
        private IDoubleParameter m_AvgPilotOffset = null;
        private IDoubleParameter m_PeakPilotOffset = null;
        private IDoubleParameter m_PeakMaxInactiveCh = null;
        /// <summary>
        /// Same three-part code-channel description as the CDE fields, used for the label of the
        /// worst inactive channel.
        /// </summary>
        private IIntParameter m_PeakMaxInactiveChLength = null;
        private IIntParameter m_PeakMaxInactiveChIndex = null;
        private IIntParameter m_PeakMaxInactiveChAxis = null;

        //putting this string together is done in the Pilot class, but 
        //rather than add more to this already large class, the DDInfo is added 
        //into the data dictionary and displayed here without modification.
        private IDoubleParameter m_AvgPilotRRIRatio = null;
        /// <summary>
        /// The ST2 fields feed the child's ST23 properties, the set the display uses when
        /// IsSubType23 is true.
        /// </summary>
        private IDoubleParameter m_PeakPilotRRIRatio = null;
        private IDoubleParameter m_AvgPilotRRI = null;
        private IDoubleParameter m_PeakPilotRRI = null;

        private IDoubleParameter m_AvgACKPower = null;
        private IDoubleParameter m_AvgACKPower2Pilot = null;
        private IDoubleParameter m_PeakACKPower = null;
        private IDoubleParameter m_PeakACKPower2Pilot = null;

        private IDoubleParameter m_AvgDRCPower = null;
        private IDoubleParameter m_AvgDRCPower2Pilot = null;
        private IDoubleParameter m_PeakDRCPower = null;
        private IDoubleParameter m_PeakDRCPower2Pilot = null;

        private IDoubleParameter m_AvgDataPower = null;
        private IDoubleParameter m_AvgDataPower2Pilot = null;
        private IDoubleParameter m_PeakDataPower = null;
        private IDoubleParameter m_PeakDataPower2Pilot = null;

        private IDoubleParameter m_AvgPilotST2 = null;
        private IDoubleParameter m_PeakPilotST2 = null;
        private IDoubleParameter m_AvgRRIPowerST2 = null;
        private IDoubleParameter m_AvgRRIPower2PilotST2 = null;
        private IDoubleParameter m_PeakRRIPowerST2 = null;
        private IDoubleParameter m_PeakRRIPower2PilotST2 = null;

        private IDoubleParameter m_AvgACKPowerST2 = null;
        private IDoubleParameter m_AvgACKPower2PilotST2 = null;
        private IDoubleParameter m_PeakACKPowerST2 = null;
        private IDoubleParameter m_PeakACKPower2PilotST2 = null;

        private IDoubleParameter m_AvgDSCPowerST2 = null;
        private IDoubleParameter m_AvgDSCPower2PilotST2 = null;
        private IDoubleParameter m_PeakDSCPowerST2 = null;
        private IDoubleParameter m_PeakDSCPower2PilotST2 = null;

        private IDoubleParameter m_AvgDRCPowerST2 = null;
        private IDoubleParameter m_AvgDRCPower2PilotST2 = null;
        private IDoubleParameter m_PeakDRCPowerST2 = null;
        private IDoubleParameter m_PeakDRCPower2PilotST2 = null;

        private IDoubleParameter m_AvgAuxPilotPowerST2 = null;
        private IDoubleParameter m_AvgAuxPilotPower2PilotST2 = null;
        private IDoubleParameter m_PeakAuxPilotPowerST2 = null;
        private IDoubleParameter m_PeakAuxPilotPower2PilotST2 = null;

        private IDoubleParameter m_AvgDataPowerST2 = null;
        private IDoubleParameter m_AvgDataPower2PilotST2 = null;
        private IDoubleParameter m_PeakDataPowerST2 = null;
        private IDoubleParameter m_PeakDataPower2PilotST2 = null;

        /// <summary>
        /// Single string value passed through unchanged to the child's DataInfoStrST23.
        /// </summary>
        private IStringParameter DataDictionaryInfoStrST2 = null;

        /// <summary>
        /// Raw pass/fail list from the measurement; it must hold at least 13 entries and a non-NaN
        /// first entry to be copied, otherwise every slot is set to 1.0.
        /// </summary>
        private IListParameter m_PassFail;

        /// <summary>
        /// One array reused on every update; the same instance is rebuilt and assigned to the
        /// child's PassFail each time results arrive.
        /// </summary>
        private double [] m_FailVector = new double [FAIL_VECTOR_LENGTH_COMM + FAIL_VECTOR_LENGTH_ST01 + FAIL_VECTOR_LENGTH_ST23];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public RhoCdma1xevPeakAvgMetricsControl(IDataDictionary data)
            : base(data)
        {
            // Stored first because InitializeComponent creates the child from _data and
            // SetParentMeas resolves every parameter through it.
            _data = data;

            // This is required by .Net designer support
            InitializeComponent();

            // Runs after InitializeComponent, so the child already exists, but before any event is
            // wired, so every parameter field is resolved before handlers can read it.
            SetParentMeas();

                // set base member to the member used
            this.DefaultMetrics = m_RhoCdma1xevResultDisplay;

        }

        /// <summary>
        /// Resolves each parameter field from the dictionary by its string key, once, so later
        /// updates only read the Value of the stored references.
        /// </summary>
        void SetParentMeas()
        {
            // The subtype key belongs to the mode rather than this measurement, so it is read
            // under the mode's prefix.
            m_PLSubType = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                "CDMA1XEVDO_Mode_Physical Layer SubType");
            m_AvgSlot = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(
                                "RLRhoCdma1xev_Meas_Avg Slots");
            m_AvgRho = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RHO");
            m_PeakRho = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RHO");
            m_AvgRmsEVM = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RMS_EVM");
            m_PeakRmsEVM = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RMS_EVM");
            m_AvgPeakEVM = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_PEAK_EVM");
            m_PeakPeakEVM = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_PEAK_EVM");
            m_AvgPeakCDE = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_PEAK_CDE");
            m_PeakPeakCDE = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_PEAK_CDE");
            m_PeakPeakCDELength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_PEAK_CDE_CODE_LEVEL");
            m_PeakPeakCDEIndex = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_PEAK_CDE_CODE_INDEX");
            m_PeakPeakCDEAxis = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_PEAK_CDE_IQPART");
            m_AvgRmsMagError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RMS_MAG_ERR");
            m_PeakRmsMagError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RMS_MAG_ERR");
            m_AvgRmsPhaseError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RMS_PHASE_ERR");
            m_PeakRmsPhaseError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RMS_PHASE_ERR");
            m_AvgRmsFreqError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_FREQ_ERR");
            m_PeakRmsFreqError = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_FREQ_ERR");
            m_AvgRmsIqOffset = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_IQ_OFFSET");
            m_PeakRmsIqOffset = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_IQ_OFFSET");
            m_AvgPilotOffset = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_TIME_OFFSET");
            m_PeakPilotOffset = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_TIME_OFFSET");
            m_PeakMaxInactiveCh = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_MAX_INACTIVE_CHANNEL_CDP");
            m_PeakMaxInactiveChLength = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_MAX_INACTIVE_CHANNEL_LEVEL");
            m_PeakMaxInactiveChIndex = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_MAX_INACTIVE_CHANNEL_INDEX");
            m_PeakMaxInactiveChAxis = _data.SafeGet<Keysight.SA.Data.IIntParameter>(
                                "PkHold_MAX_INACTIVE_CHANNEL_IQ");
            // The same key also feeds m_AvgRRIPower2PilotST2 below, so both fields are looked up
            // under one entry.
            m_AvgPilotRRIRatio = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RRI_REL_POWER");
            m_PeakPilotRRIRatio = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RRI_REL_POWER");
            m_AvgPilotRRI = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RRIPILOT_POWER");
            m_PeakPilotRRI = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RRIPILOT_POWER");
            m_AvgACKPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_ACK_POWER");
            m_AvgACKPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_ACK_REL_POWER");
            m_PeakACKPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_ACK_POWER");
            m_PeakACKPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_ACK_REL_POWER");
            m_AvgDRCPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DRC_POWER");
            m_AvgDRCPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DRC_REL_POWER");
            m_PeakDRCPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DRC_POWER");
            m_PeakDRCPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DRC_REL_POWER");
            m_AvgDataPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DATA_POWER");
            m_AvgDataPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DATA_REL_POWER");
            m_PeakDataPower = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DATA_POWER");
            m_PeakDataPower2Pilot = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DATA_REL_POWER");
            m_AvgPilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_PILOT_POWER");
            m_PeakPilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_PILOT_POWER");
            m_AvgRRIPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RRI_POWER");
            // Several ST2 fields (RRI relative power, ACK, DRC and data power) are looked up under
            // the same keys as the non-ST2 fields above, so both property sets of the child
            // receive values from the same dictionary entries.
            m_AvgRRIPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_RRI_REL_POWER");
            m_PeakRRIPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RRI_POWER");
            m_PeakRRIPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_RRI_REL_POWER");
            m_AvgACKPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_ACK_POWER");
            m_AvgACKPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_ACK_REL_POWER");
            m_PeakACKPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_ACK_POWER");
            m_PeakACKPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_ACK_REL_POWER");
            m_AvgDSCPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DSC_POWER");
            m_AvgDSCPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DSC_REL_POWER");
            m_PeakDSCPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DSC_POWER");
            m_PeakDSCPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DSC_REL_POWER");
            m_AvgDRCPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DRC_POWER");
            m_AvgDRCPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DRC_REL_POWER");
            m_PeakDRCPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DRC_POWER");
            m_PeakDRCPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DRC_REL_POWER");
            m_AvgAuxPilotPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_AUX_PILOT_POWER");
            m_AvgAuxPilotPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_AUX_PILOT_REL_POWER");
            m_PeakAuxPilotPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_AUX_PILOT_POWER");
            m_PeakAuxPilotPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_AUX_PILOT_REL_POWER");
            m_AvgDataPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DATA_POWER");
            m_AvgDataPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "AVG_DATA_REL_POWER");
            m_PeakDataPowerST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DATA_POWER");
            m_PeakDataPower2PilotST2 = _data.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                                "PkHold_DATA_REL_POWER");
            DataDictionaryInfoStrST2 = _data.SafeGet<Keysight.SA.Data.IStringParameter>(
                                "DATA_INFO_STR");
            m_PassFail = _data.SafeGet<Keysight.SA.Data.IListParameter>(
                "RLRHO_PASS_FAIL");

            // Looked up without a prefix; only its value changes drive the dirty marker.
            m_dirtyMarkerFlag =
                _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Base events are set up first, then the dirty-marker parameter is connected to its
        /// handler.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Paired with the Remove in UnInitializeEvents; adding without a matching removal
            // would leave the handler connected after the control stops listening.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            // Disconnects the single handler added in InitializeEvents, using the parameter as the
            // key.
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// Replays the dirty-marker handler on activation so the marker reflects the flag's current
        /// value even if no change event fired while the control was inactive.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Dispose of member variables.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Only managed disposal releases the child; on the finalizer path the child is left
            // alone and the base is still called.
            if(disposing)
            {//using dispose keyword like this gets rid of components that we create: all visual components and
                //any types we create that implement IDisposable (like Brushes)
                if (m_RhoCdma1xevResultDisplay != null)
                {
                    m_RhoCdma1xevResultDisplay.Dispose();
                    // Cleared so the null check above skips a second Dispose call on the same
                    // instance.
                    m_RhoCdma1xevResultDisplay = null;
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the child from _data, sizes both controls to 840 by 616, docks the child to
        /// fill, sets its colours and font, and adds it under layout suspension.
        /// </summary>
        private void InitializeComponent()
        {
            m_RhoCdma1xevResultDisplay = new RhoCdma1xevPeakAvgMetrics(_data);
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_RhoCdma1xevResultDisplay
            //
            this.m_RhoCdma1xevResultDisplay.AnnotationOn = true;
            this.m_RhoCdma1xevResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevResultDisplay.CausesValidation = false;
            this.m_RhoCdma1xevResultDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RhoCdma1xevResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RhoCdma1xevResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_RhoCdma1xevResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_RhoCdma1xevResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_RhoCdma1xevResultDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_RhoCdma1xevResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_RhoCdma1xevResultDisplay.Name = "m_RhoCdma1xevResultDisplay";
            this.m_RhoCdma1xevResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_RhoCdma1xevResultDisplay.TabIndex = 1;

            m_RhoCdma1xevResultDisplay.AvgSlot = "";

            this.BackColor = System.Drawing.Color.Black; // Visual Studio (2013?) will mangle this and set it to white
            this.CausesValidation = false;
            this.Controls.Add(m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevPeakAvgMetricsControl";
            this.Size = new System.Drawing.Size(840, 616);

            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);

            this.ResumeLayout(false);

        }

        /// <summary>
        /// Handles event from IResultOutputCommunications
        /// Calls the local OnReusultsUpdated function with no parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnResultsUpdated(Object sender, EventArgs e)
        {
            // Adapts the event-handler signature to the parameterless update, ignoring sender and
            // arguments.
            OnResultsUpdated();
        }    

        /// <summary>
        /// Called to notify the result control that the results have been updated;
        ///  the control should update its display as necessary based on new data values
        /// </summary>
        public void OnResultsUpdated()
        {
            // Maps the enum value to the label shown by the child; any value other than the three
            // known ones shows "---".
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlot.Value)
            {
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FHALF:
                    m_RhoCdma1xevResultDisplay.AvgSlot = "First Half";
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SHALF:
                    m_RhoCdma1xevResultDisplay.AvgSlot = "Second Half";
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FULL:
                    m_RhoCdma1xevResultDisplay.AvgSlot = "Full";
                    break;
                default:
                    m_RhoCdma1xevResultDisplay.AvgSlot = "---";
                    break;          
            }

            // Any subtype other than ALLUP selects the ST23 presentation; ALLUP alone selects the
            // other one.
            if ((int)m_PLSubType.Value != (int)RLRhoCdma1xevEnum_RLRhoCdma1xev_PLSubType.ALLUP)
            {
                m_RhoCdma1xevResultDisplay.IsSubType23 = true;
            }
            else
            {
                m_RhoCdma1xevResultDisplay.IsSubType23 = false;
            }


            //set the values in the class to the values from our results (result message ultimately)
            m_RhoCdma1xevResultDisplay.AvgRho = m_AvgRho.Value;
            m_RhoCdma1xevResultDisplay.PeakRho = m_PeakRho.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsEVM = m_AvgRmsEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsEVM = m_PeakRmsEVM.Value;
            m_RhoCdma1xevResultDisplay.AvgPeakEVM = m_AvgPeakEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakPeakEVM = m_PeakPeakEVM.Value;
            m_RhoCdma1xevResultDisplay.AvgPeakCDE = m_AvgPeakCDE.Value;
            m_RhoCdma1xevResultDisplay.PeakPeakCDE = m_PeakPeakCDE.Value;

            m_RhoCdma1xevResultDisplay.AvgRmsMagError = m_AvgRmsMagError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsMagError = m_PeakRmsMagError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsPhaseError = m_AvgRmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsPhaseError = m_PeakRmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsFreqError = m_AvgRmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsFreqError = m_PeakRmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsIqOffset = m_AvgRmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsIqOffset = m_PeakRmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.AvgPilotOffset = m_AvgPilotOffset.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotOffset = m_PeakPilotOffset.Value;

            m_RhoCdma1xevResultDisplay.PeakMaxInactiveCh = m_PeakMaxInactiveCh.Value;

            m_RhoCdma1xevResultDisplay.AvgPilotRRIRatio = m_AvgPilotRRIRatio.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotRRIRatio = m_PeakPilotRRIRatio.Value;
            m_RhoCdma1xevResultDisplay.AvgPilotRRI = m_AvgPilotRRI.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotRRI = m_PeakPilotRRI.Value;
            m_RhoCdma1xevResultDisplay.AvgACKPower = m_AvgACKPower.Value;
            m_RhoCdma1xevResultDisplay.AvgACKPower2Pilot = m_AvgACKPower2Pilot.Value;
            m_RhoCdma1xevResultDisplay.PeakACKPower = m_PeakACKPower.Value;
            m_RhoCdma1xevResultDisplay.PeakACKPower2Pilot = m_PeakACKPower2Pilot.Value;
            m_RhoCdma1xevResultDisplay.AvgDRCPower = m_AvgDRCPower.Value;
            m_RhoCdma1xevResultDisplay.AvgDRCPower2Pilot = m_AvgDRCPower2Pilot.Value;
            m_RhoCdma1xevResultDisplay.PeakDRCPower = m_PeakDRCPower.Value;
            m_RhoCdma1xevResultDisplay.PeakDRCPower2Pilot = m_PeakDRCPower2Pilot.Value;
            m_RhoCdma1xevResultDisplay.AvgDataPower = m_AvgDataPower.Value;
            m_RhoCdma1xevResultDisplay.AvgDataPower2Pilot = m_AvgDataPower2Pilot.Value;
            m_RhoCdma1xevResultDisplay.PeakDataPower = m_PeakDataPower.Value;
            m_RhoCdma1xevResultDisplay.PeakDataPower2Pilot = m_PeakDataPower2Pilot.Value;

            // ST2 fields map one to one onto the child's ST23 properties.
            m_RhoCdma1xevResultDisplay.AvgPilotST23 = m_AvgPilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotST23 = m_PeakPilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgRRIPowerST23 = m_AvgRRIPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgRRIPower2PilotST23 = m_AvgRRIPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakRRIPowerST23 = m_PeakRRIPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakRRIPower2PilotST23 = m_PeakRRIPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgACKPowerST23 = m_AvgACKPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgACKPower2PilotST23 = m_AvgACKPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakACKPowerST23 = m_PeakACKPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakACKPower2PilotST23 = m_PeakACKPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDRCPowerST23 = m_AvgDRCPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDRCPower2PilotST23 = m_AvgDRCPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDRCPowerST23 = m_PeakDRCPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDRCPower2PilotST23 = m_PeakDRCPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDSCPowerST23 = m_AvgDSCPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDSCPower2PilotST23 = m_AvgDSCPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDSCPowerST23 = m_PeakDSCPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDSCPower2PilotST23 = m_PeakDSCPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgAuxPilotPowerST23 = m_AvgAuxPilotPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgAuxPilotPower2PilotST23 = m_AvgAuxPilotPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakAuxPilotPowerST23 = m_PeakAuxPilotPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakAuxPilotPower2PilotST23 = m_PeakAuxPilotPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDataPowerST23 = m_AvgDataPowerST2.Value;
            m_RhoCdma1xevResultDisplay.AvgDataPower2PilotST23 = m_AvgDataPower2PilotST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDataPowerST23 = m_PeakDataPowerST2.Value;
            m_RhoCdma1xevResultDisplay.PeakDataPower2PilotST23 = m_PeakDataPower2PilotST2.Value;

            m_RhoCdma1xevResultDisplay.DataInfoStrST23 = DataDictionaryInfoStrST2.Value;

            // Level, Code and Axis are reused for both location labels; each triple is read fresh
            // just before its call.
            int Level = m_PeakPeakCDELength.Value;
            int Code = m_PeakPeakCDEIndex.Value;
            int Axis = m_PeakPeakCDEAxis.Value;
            // Example: Level 4, Code 3, Axis 1 becomes "W16(3): Q".
            m_RhoCdma1xevResultDisplay.PeakPeakCDELocation = SetCodeChannelPos(Code, Level, Axis);

            Level = m_PeakMaxInactiveChLength.Value;
            Code = m_PeakMaxInactiveChIndex.Value;
            Axis = m_PeakMaxInactiveChAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxInactiveChLocation = SetCodeChannelPos(Code, Level, Axis);

            // A short list or a NaN in the first entry means there is no usable pass/fail result,
            // so all 17 slots are set to 1.0, unlike the 0.0 that the branches below use to keep a
            // slot from showing as a red fail.
            if (m_PassFail.Value.Length < 13 || double.IsNaN((double)m_PassFail.Value[0]))
            {
                for (int i = 0; i < m_FailVector.Length; i++)
                {
                    m_FailVector[i] = 1.0;
                }
            }
            else
            {
                int k = 0;
                // Same subtype test as the IsSubType23 choice above, so the flagged slots match
                // the result set being shown.
                if ((int)m_PLSubType.Value != (int)RLRhoCdma1xevEnum_RLRhoCdma1xev_PLSubType.ALLUP)
                {
                    // Slots 0 to 6 take list entries 0 to 6 as they are.
                    for (k = 0; k < FAIL_VECTOR_LENGTH_COMM; k++)
                    {
                        m_FailVector[k] = (double)m_PassFail.Value[k];
                    }          
                    // force all other common metrics to NOT be shown as red fails
                    for (k = FAIL_VECTOR_LENGTH_COMM; k < FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01; k++)
                    {
                        m_FailVector[k] = 0.0;
                    }
                    // put the subtype 2/3-specific fail info into the array
                    for (k = FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01; k < FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01+FAIL_VECTOR_LENGTH_ST23; k++)
                    {
                        // The list has no gap for the 4 ALLUP-only slots, so slot k reads entry k
                        // minus 4: slot 11 reads entry 7 and slot 16 reads entry 12, which is why
                        // at least 13 entries are required.
                        m_FailVector[k] = (double)m_PassFail.Value[k-FAIL_VECTOR_LENGTH_ST01];
                    }
                }
                else  // subtype 0/1, just copy first 11
                {
                    // For ALLUP, slots 0 to 10 take list entries 0 to 10 one to one.
                    for (k = 0; k < FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01; k++)
                    {
                        m_FailVector[k] = (double)m_PassFail.Value[k];
                    }
                    // force all other metrics to NOT be shown as red fails
                    for (k = FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01; k < FAIL_VECTOR_LENGTH_COMM+FAIL_VECTOR_LENGTH_ST01+FAIL_VECTOR_LENGTH_ST23; k++)
                    { 
                        m_FailVector[k] = 0.0;
                    } 
                }
            }

            // The child is given the shared array and then redrawn so the new values and fail
            // colours appear together.
            m_RhoCdma1xevResultDisplay.PassFail = m_FailVector;
            m_RhoCdma1xevResultDisplay.Refresh();
        }

        /// <summary>
        /// Builds a label of the form "W&lt;2^Level&gt;(&lt;Code&gt;): &lt;I|Q&gt;", using
        /// Int32.MinValue as the marker for a missing Level or Code.
        /// </summary>
        private string SetCodeChannelPos(int Code, int Level, int Axis)
        {
            // Every label starts with "W", whether or not the other parts are present.
            string result = "W";

            int k = 0;
            if (Level != Int32.MinValue)
            {
                // The spreading length is 2 raised to Level: Level 0 gives "W1" and Level 6 gives
                // "W64".
                k = ((int)Math.Pow(2.0, Convert.ToDouble(Level)));
                result += k.ToString("F0");
            }
            else
            {
                // A missing level still leaves the opening parenthesis that follows, giving for
                // example "W---(".
                result += "---";
            }
            result += "(";
            if (Code != Int32.MinValue)
            {
                // Only a present code adds the "): " separator before the axis.
                result += (Convert.ToInt32(Code)).ToString("F0");
                result += "): ";
            }
            else
            {
                // A missing code closes the parenthesis without a colon or space, so Level 4, no
                // code, Axis 0 gives "W16(---)I".
                result += "---";
                result += ")";
            }
            //Axis defines I or Q
            if (Axis == 0)
            {
                result += "I";
            }
            else if (Axis == 1)
            {
                result += "Q";
            }
            else
            {
                result += "---";
            }

            return result;
        }

        /// <summary>
        /// Reads the flag inside the delegate rather than before it, so the marker shows the value
        /// current when the queued work runs.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The change is queued through SafeBeginInvoke instead of touching the child control
            // directly in the event handler.
            this.SafeBeginInvoke(
                delegate
                {
                    m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    // Passing false invalidates only the child display itself, not its child
                    // controls.
                    m_RhoCdma1xevResultDisplay.Invalidate(false);
                });
        }

        #endregion

        #region Properties
        /// <summary>
        /// Private read-only access to the child display; it returns null once Dispose has cleared
        /// the field.
        /// </summary>
        private RhoCdma1xevPeakAvgMetrics RhoCdma1xevPeakAvgMetrics
        {
            get { return m_RhoCdma1xevResultDisplay; }
        }
        #endregion
    }
}
