/*
 * Shows the numeric power-versus-time results of an LTE measurement inside a WinForms result
 * control. The constructor builds the child display. Initialize then binds every parameter from
 * the measurement's data dictionary and subscribes to the dirty-marker flag; UpdateResults
 * dereferences those cached fields, so it depends on Initialize having run first. UpdateResults
 * builds a table of per-slot or per-subframe rows, choosing between them by link type, bandwidth
 * preset and PRACH/SRS selection. It then pushes the scalar power, timing and pass/fail values to
 * the display. The dirty-marker overlay is refreshed on the UI thread whenever the flag changes or
 * the control is activated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.ReportUtilities;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Instrument;
using Agilent.SA.ApplicationPlatform.Instrument;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Chart.GraphView;
using Agilent.SA.Graph.Chart.Charts;
using Agilent.SA.Utils;

using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.LtePvT
{
    /// <summary>
    /// Summary description for PvTNumericResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvTNumericResultControl : ResultControl
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Child display that shows every value; it is created in InitializeComponent, set as
        /// DefaultMetrics and exposed through the PvTNumericResultWindow property.
        /// </summary>
        private PvTNumericResultDisplayTddLte m_pvTNumericResultWindow;

        /// <summary>
        /// Dictionary taken from the parent measurement; BindData reads all cached parameters from
        /// it, and UpdateResults also reads PvT_AutoTimingAdjust from it on each TDD update.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Set by an "as" cast; UpdateResults and GetRegionNameString test its runtime type to
        /// choose labels and row naming.
        /// </summary>
        private LtePvTMeasurement m_parentMeas;
        /// <summary>
        /// Supplied by the caller; the dirty-marker flag is the only event this control registers
        /// with it.
        /// </summary>
        private EventConnectionManager m_eventConnectionMgr;

        // Display related
        private IBooleanParameter m_dirtyMarkerFlag;

        // Power related
        private IAmplitudeParameter m_meanPower;
        private IAmplitudeParameter m_offPower;
        private ITimeParameter m_offPowerTime;
        private IAmplitudeParameter m_meanPowerSecond;
        private IAmplitudeParameter m_offPowerAfter;
        private IAmplitudeParameter m_maxPower;
        private IAmplitudeParameter m_minPower;

        // Timing related
        private ITimeParameter m_burstWidthTime;
        private ITimeParameter m_triggerDiffTime;
        private ITimeParameter m_rampUpTime;
        private ITimeParameter m_rampDownTime;

        // Slot Avg Pwr & Width Table
        private SAListParameter<double> m_slotAvgPwrResult;
        private SAListParameter<double> m_slotWidthResult;


        //Subframe Avg Pwr & Width Table
        private SAListParameter<double> m_subframeAvgPwrResult;
        private SAListParameter<double> m_subframeWidthResult;

        // Measure Interval Info
        private IIntParameter m_numOfSlotsInTrace;
        private IIntParameter m_measureInterval;
        private IEnumParameter m_analysisTimeslot;
        private IIntParameterArray m_slotIndexResult;

        /// <summary>
        /// Row array reused across updates: it is reallocated only when it is null or its length
        /// differs from the needed row count, otherwise its entries are overwritten in place.
        /// </summary>
        private PvTNumericResultTableMemberTddLte[] m_resultTableElements;

        private IEnumParameter m_radioDevice;

        // PRACH&SRS
        private IEnumParameter m_prachAndSrsSelection;
        private IEnumParameter m_bwType;

        // Results Pass/Fail
        private IBooleanParameter m_offPowerFail;
        private IBooleanParameter m_rampUpTimeFail;
        private IBooleanParameter m_rampDownTimeFail;


        /// <summary>
        /// The manager is stored before InitializeComponent, but events are only added later in
        /// Initialize, once the parameters are bound.
        /// </summary>
        public PvTNumericResultControl(EventConnectionManager eventConnectionMgr)
        {
            m_eventConnectionMgr = eventConnectionMgr;

            // Perform initial UI setup
            InitializeComponent();

            // Set up the Metrics display the Result control embeds by default
            DefaultMetrics = m_pvTNumericResultWindow;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the child display is in Controls and
            // is left to the base class.
            if (disposing && null != components )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Docks the child display to fill a 528x400 control with black background and the aqua,
        /// red, white and yellow metric colors.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pvTNumericResultWindow = new PvTNumericResultDisplayTddLte();
            this.SuspendLayout();
            // 
            // m_pvTNumericResultWindow
            // 
            this.m_pvTNumericResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_pvTNumericResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pvTNumericResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_pvTNumericResultWindow.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_pvTNumericResultWindow.MetricsBackColor = System.Drawing.Color.Black;
            this.m_pvTNumericResultWindow.MetricsRedColor = System.Drawing.Color.Red;
            this.m_pvTNumericResultWindow.MetricsTextColor = System.Drawing.Color.White;
            this.m_pvTNumericResultWindow.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_pvTNumericResultWindow.Name = "m_PvTNumericResultWindow";
            this.m_pvTNumericResultWindow.Size = new System.Drawing.Size(528, 400);
            this.m_pvTNumericResultWindow.TabIndex = 0;

            // 
            // PvTNumericResultControl
            // 
            this.Controls.Add(this.m_pvTNumericResultWindow);
            this.Name = "PvTNumericResultControl";
            this.Size = new System.Drawing.Size(528, 400);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// IMeasurementUI causes UI elements to call Initialize only once.
        /// Cache parent Meas here and perform initial data binding setup.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            // Binding must precede event hookup because the dirty-marker handler reads
            // m_dirtyMarkerFlag, which BindData assigns.
            m_parentMeas = theMeas as LtePvTMeasurement;

            BindData();
            InitializeEventConnectionMgr();
        }

        /// <summary>
        /// Perform initial data binding setup.
        /// </summary>
        private void BindData()
        {
            // Every parameter below is looked up by name in the measurement's data dictionary.
            IDataContainer dataContainer = m_parentMeas as IDataContainer;
            m_data = dataContainer.DataDictionary;

            // Display flag
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Count + trace
            m_numOfSlotsInTrace = m_data.SafeGet<IIntParameter>("PVT_NumOfSlotsInTrace");
            // Per-slot region indices; GetRegionNameString turns each one into a row label.
            m_slotIndexResult = m_data.SafeGet<IIntParameterArray>("PVT_SlotIndexTrace");

            // Power
            m_meanPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPower");
            m_meanPowerSecond = m_data.SafeGet<IAmplitudeParameter>("PVT_MeanPowerSecond");
            m_offPower = m_data.SafeGet<IAmplitudeParameter>("PVT_OffPower");
            m_offPowerTime = m_data.SafeGet<ITimeParameter>("PVT_OffPowerTime");
            m_offPowerAfter = m_data.SafeGet<IAmplitudeParameter>("PVT_OffPowerAfter");
            m_maxPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
            m_minPower = m_data.SafeGet<IAmplitudeParameter>("PVT_MinPower");

            // Timing
            m_burstWidthTime = m_data.SafeGet<ITimeParameter>("PVT_BurstWidthTime");
            m_triggerDiffTime = m_data.SafeGet<ITimeParameter>("PVT_TriggerDiff");
            m_rampUpTime = m_data.SafeGet<ITimeParameter>("PVT_RampUp");
            m_rampDownTime = m_data.SafeGet<ITimeParameter>("PVT_RampDown");

            // Slot Avg Pwr & Width Table
            m_slotAvgPwrResult = m_data.SafeGet<SAListParameter<double>>("PVT_SlotAvgPwrTrace");
            m_slotWidthResult = m_data.SafeGet<SAListParameter<double>>("PVT_SlotWidthTrace");

            m_subframeAvgPwrResult = m_data.SafeGet<SAListParameter<double>>("PVT_SubframeAvgPwrTrace");
            m_subframeWidthResult = m_data.SafeGet<SAListParameter<double>>("PVT_SubframeWidthTrace");

            // Link type (TDD or FDD), analysis slot, measure interval and bandwidth preset
            // together decide which table layout UpdateResults builds.
            m_radioDevice = m_data.SafeGet<IEnumParameter>("DemodLTELinkType");
            m_analysisTimeslot = m_data.SafeGet<IEnumParameter>("AnalysisSlot");

            m_measureInterval = m_data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");

            m_bwType = m_data.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");

            // Results Pass/Fail
            m_offPowerFail = m_data.SafeGet<IBooleanParameter>("PVT_OffPower_Fail");
            m_rampUpTimeFail = m_data.SafeGet<IBooleanParameter>("PVT_RampUp_Fail");
            m_rampDownTimeFail = m_data.SafeGet<IBooleanParameter>("PVT_RampDown_Fail");

            // *** This part add for Rel10 ***//
            m_prachAndSrsSelection = m_data.SafeGet<IEnumParameter>("PredefPRACHFormat");
        }

        /// <summary>
        /// Initialize the EventConnectionMgr; hook up all events here
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            m_eventConnectionMgr.Add(m_dirtyMarkerFlag,
                new System.EventHandler(OnDirtyMarkerFlag_ValueChanged));
        }

        public void UpdateResults()
        {
            // Slot rows come from the trace count; subframe rows come from the measure interval,
            // halved because two slots make one subframe.
            int iSlotNum = m_numOfSlotsInTrace.Value;
            int iAppearanceCountOfSelectedSlot = (int)m_analysisTimeslot.Value % 2;
            // Worked example: analysis slot 3 gives 3 % 2 = 1, so an interval of 20 yields (20 -
            // 1) / 2 = 9 subframes; slot 4 gives 0, so the same interval yields 10.
            int iSubframeNum = (m_measureInterval.Value - iAppearanceCountOfSelectedSlot) / 2; // 2 slot = 1 subframe
            int iSubframeNumForFddLte = iSubframeNum;

            // Both optional labels are hidden first and re-shown only in the TDD branch below, so
            // they stay hidden in FDD modes and whenever an early return leaves the display
            // unchanged.
            m_pvTNumericResultWindow.DisplayOffPowerTime(false);
            m_pvTNumericResultWindow.DisplayTransientPeriodLabel(false);

            // Returning here leaves the previous table and all scalar values on screen.
            if (m_slotAvgPwrResult == null || m_slotWidthResult == null || m_slotIndexResult == null)
                return;

            // Every slot list must cover iSlotNum entries, because UpdateTableElement indexes all
            // three lists up to iSlotNum - 1.
            if (m_slotAvgPwrResult.Value.Length < iSlotNum || m_slotWidthResult.Value.Length < iSlotNum || m_slotIndexResult.Value.Count < iSlotNum)
                return;

            // TDD: one row per slot in the trace, labelled by GetRegionNameString.
            if ((LteLinkType)m_radioDevice.Value == LteLinkType.TDD)
            {
                if (m_resultTableElements == null || m_resultTableElements.Length != iSlotNum)
                    m_resultTableElements = new PvTNumericResultTableMemberTddLte[iSlotNum];

                for (int i = 0; i < iSlotNum; i++)
                    UpdateTableElement(ref m_resultTableElements, i);

                m_pvTNumericResultWindow.SetSlotTableValue(m_resultTableElements);
            }
            else if ((LteLinkType)m_radioDevice.Value == LteLinkType.FDD &&
                (LteBWType)m_bwType.Value == LteBWType.None_OpenLoop)
            {
                // FDD open loop with a PRACH or SRS format selected shows an empty table; with the
                // format off it shows one row per slot.
                if ((Agilent.SA.Measurements.PRACHPreambleFormat)m_prachAndSrsSelection.Value != PRACHPreambleFormat.Off)
                {
                    //PRACH and SRS Format selected
                    m_resultTableElements = new PvTNumericResultTableMemberTddLte[0];

                }
                else
                {
                    if (m_resultTableElements == null || m_resultTableElements.Length != iSlotNum)
                        m_resultTableElements = new PvTNumericResultTableMemberTddLte[iSlotNum];
                    for (int i = 0; i < iSlotNum; i++)
                        UpdateTableElement(ref m_resultTableElements, i);
                }
                m_pvTNumericResultWindow.SetSlotTableValue(m_resultTableElements);
            }
            else
            {
                // All other cases use subframe rows; the count is forced to zero when a PRACH/SRS
                // format is selected or the trace has no slots, which pushes an empty table.
                if ((Agilent.SA.Measurements.PRACHPreambleFormat)m_prachAndSrsSelection.Value != PRACHPreambleFormat.Off ||
                    (iSlotNum == 0)) // Only PRACH
                    iSubframeNumForFddLte = 0;

                // The subframe lists must hold at least iSubframeNumForFddLte entries. Otherwise
                // the previous table and all scalar values stay on screen.
                if (iSubframeNumForFddLte > 0 &&
                    (m_subframeAvgPwrResult == null || m_subframeWidthResult == null ||
                     m_subframeAvgPwrResult.Value.Length < iSubframeNumForFddLte || m_subframeWidthResult.Value.Length < iSubframeNumForFddLte))
                    return;
                // With zero rows this allocates a zero-length array, so SetSlotTableValue clears
                // the table.
                if (m_resultTableElements == null || m_resultTableElements.Length != iSubframeNumForFddLte)
                    m_resultTableElements = new PvTNumericResultTableMemberTddLte[iSubframeNumForFddLte];

                for (int i = 0; i < iSubframeNumForFddLte; i++)
                    UpdateSubframeTableElement(ref m_resultTableElements, i);

                m_pvTNumericResultWindow.SetSlotTableValue(m_resultTableElements);
            }

            // Power
            m_pvTNumericResultWindow.MeanPowerAnnotValue = m_meanPower.Value;
            m_pvTNumericResultWindow.OffPowerAnnotValue = m_offPower.Value;

            // TDD labels the off power "/MHz" unless the value is NaN, in which case the unit text
            // is blanked.
            if ((LteLinkType)m_radioDevice.Value == LteLinkType.TDD)
            {
                // [OFF Power] Compatible with -50 (Show NaN)
                if (double.IsNaN(m_offPower.Value))
                    m_pvTNumericResultWindow.OffPowerUnit_TxtDsply = "";
                else
                    m_pvTNumericResultWindow.OffPowerUnit_TxtDsply = "/MHz";

                m_pvTNumericResultWindow.SetSignalUnderTest(DisplayPattern.TDD_Common);

                // For the LteAdvPvTMeasurement type, the transient-period label appears only while
                // automatic timing adjustment is off.
                if (m_parentMeas is LteAdvPvTMeasurement)
                {
                    IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust");
                    if (param.Value == false)
                        m_pvTNumericResultWindow.DisplayTransientPeriodLabel(true);
                }

                // The off-power time is shown only when the parameter was found and holds a
                // number; a NaN value keeps it hidden.
                if ((m_offPowerTime != null) && (!double.IsNaN(m_offPowerTime.Value)))
                {
                    m_pvTNumericResultWindow.DisplayOffPowerTime(true);
                    m_pvTNumericResultWindow.OffPowerTimeAnnotValue = m_offPowerTime.Value;
                }
            }
            else
            {
                // Every non-TDD path blanks the off-power unit; only the signal-under-test pattern
                // differs (open loop, SRS or common).
                if ((LteBWType)m_bwType.Value == LteBWType.None_OpenLoop)
                {
                    // OFF PWR Unit : NON
                    m_pvTNumericResultWindow.OffPowerUnit_TxtDsply = "";

                    // Signal under test
                    m_pvTNumericResultWindow.SetSignalUnderTest(DisplayPattern.FDD_OpenLoop);
                }
                else
                {
                    if ((Agilent.SA.Measurements.PRACHPreambleFormat)m_prachAndSrsSelection.Value == PRACHPreambleFormat.SRS)
                    {
                        // OFF PWR Unit : NON
                        m_pvTNumericResultWindow.OffPowerUnit_TxtDsply = "";

                        // Signal under test
                        m_pvTNumericResultWindow.SetSignalUnderTest(DisplayPattern.FDD_SRS);
                    }
                    else
                    {
                        // OFF PWR Unit : NON
                        m_pvTNumericResultWindow.OffPowerUnit_TxtDsply = "";

                        // Signal under test
                        m_pvTNumericResultWindow.SetSignalUnderTest(DisplayPattern.FDD_Common);
                    }
                }
            }

            // Max Power
            m_pvTNumericResultWindow.MaxPowerAnnotValue = m_maxPower.Value;

            // Min Power
            m_pvTNumericResultWindow.MinPowerAnnotValue = m_minPower.Value;

            // Timing
            m_pvTNumericResultWindow.BurstWidthTimeAnnotValue = m_burstWidthTime.Value;
            // Timing values are passed through without checks; the display decides how NaN results
            // appear.
            m_pvTNumericResultWindow.TriggerDiffTimeAnnotValue = m_triggerDiffTime.Value;
            m_pvTNumericResultWindow.RampUpTimeAnnotValue = m_rampUpTime.Value;
            m_pvTNumericResultWindow.RampDownTimeAnnotValue = m_rampDownTime.Value;
            m_pvTNumericResultWindow.MeanPowerSecondAnnotValue = m_meanPowerSecond.Value;

            // [OFF after] Compatible with -50 (Show NaN)
            m_pvTNumericResultWindow.OffPowerAfterAnnotValue = m_offPowerAfter.Value;

            // Results Pass/Fail
            m_pvTNumericResultWindow.OffPowerFail = m_offPowerFail.Value;
            // Pass/fail flags come from the measurement and are not recomputed here.
            m_pvTNumericResultWindow.RampUpTimeFail = m_rampUpTimeFail.Value;
            m_pvTNumericResultWindow.RampDownTimeFail = m_rampDownTimeFail.Value;
        }

        /// <summary>
        /// Labels a slot row from its region index: TddLteAdvPvTMeasurement uses the
        /// TddLteAnalysisSlotSelection name, FDD open loop uses "S" plus the number (index 3 gives
        /// "S3"), and other cases use the FddLteAnalysisSlotSelection name. An index with no
        /// matching enum member prints as its number.
        /// </summary>
        private string GetRegionNameString(int slotIndexInTrace)
        {
            int regionStateIndex = m_slotIndexResult[slotIndexInTrace].Value;
            if (m_parentMeas is TddLteAdvPvTMeasurement)
                return String.Format("{0}", (TddLteAnalysisSlotSelection)regionStateIndex);
            else
            {
                if ((LteBWType)m_bwType.Value == LteBWType.None_OpenLoop)
                    return String.Format("S{0}", regionStateIndex);
                else
                    return String.Format("{0}", (FddLteAnalysisSlotSelection)regionStateIndex).ToString();
            }
        }

        /// <summary>
        /// Numbers subframe rows from the analysis slot, wrapping at 10. Example: slot 3 gives 3 %
        /// 2 = 1 and start 3 / 2 + 1 = 2, so row 9 becomes (2 + 9) % 10 = 1, "Subframe1"; slot 4
        /// also starts at 2, so an odd slot starts at the following subframe.
        /// </summary>
        private string GetSubframeNameString(int subframeIndexInTrace)
        {
            int iAppearanceCountOfSelectedSlot = (int)m_analysisTimeslot.Value % 2;
            int iStartSubframeNum = (int)m_analysisTimeslot.Value / 2 + iAppearanceCountOfSelectedSlot;
            return String.Format("Subframe{0}", ((iStartSubframeNum + subframeIndexInTrace) % 10).ToString());
        }

        /// <summary>
        /// The index stays in range because UpdateResults checked that the slot lists hold at least
        /// iSlotNum entries before looping.
        /// </summary>
        private void UpdateTableElement(ref PvTNumericResultTableMemberTddLte[] tableElements, int index)
        {
            tableElements[index].SlotName = GetRegionNameString(index);
            tableElements[index].AvgPwrAbs = m_slotAvgPwrResult.Value[index];
            tableElements[index].SlotWidth = m_slotWidthResult.Value[index];
        }

        /// <summary>
        /// Safe only under the guard in UpdateResults, which returns early when either subframe
        /// list is shorter than the row count.
        /// </summary>
        private void UpdateSubframeTableElement(ref PvTNumericResultTableMemberTddLte[] tableElements, int index)
        {
            tableElements[index].SlotName = GetSubframeNameString(index);
            tableElements[index].AvgPwrAbs = (double)m_subframeAvgPwrResult.Value[index];
            tableElements[index].SlotWidth = (double)m_subframeWidthResult.Value[index];
        }

        /// <summary>
        /// Refreshes the dirty-marker overlay on activation, since the flag may have changed while
        /// no update reached this control.
        /// </summary>
        protected override void Activate()
        {
            OnDirtyMarkerFlag_ValueChanged(this, null);
        }

        /// <summary>
        /// The flag may change on any thread, so the visibility update is queued to the control's
        /// UI thread and followed by a repaint.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                m_pvTNumericResultWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_pvTNumericResultWindow.Invalidate(false);
            }));
        }

        /// <summary>
        /// Read-only access to the embedded display for code that needs its properties directly.
        /// </summary>
        public PvTNumericResultDisplayTddLte PvTNumericResultWindow
        {
            get { return m_pvTNumericResultWindow; }
        }
        

    }

}
