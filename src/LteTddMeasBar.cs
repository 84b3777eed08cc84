/*
 * Adds the LTE time-slot cell to the LTE measurement bar. The constructor looks up the
 * analysis-slot and UL/DL-allocation parameters. InitializeValueChangedEvents subscribes whichever
 * of them exist and fills the cell once. The handler reads the duplex mode when it runs and passes
 * it to SlotString, which turns the slot selection into the label shown in CellE2. SlotString is
 * static, so other bars can build the same label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class LteTddMeasBar : LteMeasBar
    {

        /// <summary>
        /// InitializeComponent must run first so that the components container exists when Dispose
        /// checks it.
        /// </summary>
        public LteTddMeasBar(IMeasurement meas) : base(meas)
        {
            InitializeComponent();
            InitializeLteTddMeasBar();
        }

        private void InitializeLteTddMeasBar()
        {
            m_analysisTimeslot = DataDictionary.SafeGet<IEnumParameter>("AnalysisSlot");
            m_ulDlAllocation = DataDictionary.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation");
        }

        /// <summary>
        /// Either parameter may be missing from the data dictionary, so each is subscribed and
        /// drawn only when present. When both exist, the cell is drawn twice with the same result.
        /// </summary>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (m_analysisTimeslot != null)
            {
                eventConnectManager.Add(m_analysisTimeslot, MeasBarTimeSlot_Handler);
                MeasBarTimeSlot_Handler(m_analysisTimeslot, EventArgs.Empty);
            }
            if (m_ulDlAllocation != null)
            {
                eventConnectManager.Add(m_ulDlAllocation, MeasBarTimeSlot_Handler);
                MeasBarTimeSlot_Handler(m_ulDlAllocation, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The duplex mode is looked up inside the UI-thread callback on every call, so the label
        /// reflects the mode at drawing time rather than at subscription time.
        /// </summary>
        private void MeasBarTimeSlot_Handler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                var duplexMode = (LteDuplexDivisionMode)
                    DataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value;
                CellE2 = NameStringMeasBarLte.TimeSlot + LteTddMeasBar.SlotString(m_analysisTimeslot, m_ulDlAllocation, duplexMode);
            });
        }

        /// <summary>
        /// Maps the slot selection to its label. A null slot parameter or an unlisted value gives
        /// an empty string. Outside FDD, TS2 and TS3 become DwPTS1 and UpPTS1. Example: TS2 with
        /// duplexMode FDD gives "TS2", while the default TDD gives "DwPTS1".
        /// </summary>
        public static string SlotString(IEnumParameter analysisTimeSlot, 
                                        IEnumParameter ulDlAllocation,
                                        LteDuplexDivisionMode duplexMode = LteDuplexDivisionMode.TDD)
        {
            if (analysisTimeSlot == null)
                return "";

            var analysisValue = (TddLteAnalysisSlotSelection)analysisTimeSlot.Value;
            switch (analysisValue)
            {
                case TddLteAnalysisSlotSelection.TS0:
                    return "TS0";
                case TddLteAnalysisSlotSelection.TS1:
                    return "TS1";
                case TddLteAnalysisSlotSelection.TS4:
                    return "TS4";
                case TddLteAnalysisSlotSelection.TS5:
                    return "TS5";
                case TddLteAnalysisSlotSelection.TS6:
                    return "TS6";
                case TddLteAnalysisSlotSelection.TS7:
                    return "TS7";
                case TddLteAnalysisSlotSelection.TS8:
                    return "TS8";
                case TddLteAnalysisSlotSelection.TS9:
                    return "TS9";
                case TddLteAnalysisSlotSelection.TS10:
                    return "TS10";
                case TddLteAnalysisSlotSelection.TS11:
                    return "TS11";
                case TddLteAnalysisSlotSelection.TS12:
                    // TS12 becomes DwPTS2 only when the mode is not FDD, an allocation parameter
                    // exists and its value is configuration 0, 1, 2 or 6. Example: TDD with
                    // Type1Config gives "DwPTS2", Type3Config falls through to "TS12", and a null
                    // allocation also gives "TS12".
                    if (duplexMode != LteDuplexDivisionMode.FDD && ulDlAllocation != null)
                    {
                        var value = (LteUlDlAllocationType)ulDlAllocation.Value;
                        switch (value)
                        {
                            case LteUlDlAllocationType.Type0Config:
                            case LteUlDlAllocationType.Type1Config:
                            case LteUlDlAllocationType.Type2Config:
                            case LteUlDlAllocationType.Type6Config:
                                return "DwPTS2";
                        }
                    }
                    return "TS12";
                case TddLteAnalysisSlotSelection.TS13:
                    // Same conditions as TS12, giving UpPTS2. Any other configuration, FDD or a
                    // missing allocation yields "TS13".
                    if (duplexMode != LteDuplexDivisionMode.FDD && ulDlAllocation != null)
                    {
                        var value = (LteUlDlAllocationType)ulDlAllocation.Value;
                        switch (value)
                        {
                            case LteUlDlAllocationType.Type0Config:
                            case LteUlDlAllocationType.Type1Config:
                            case LteUlDlAllocationType.Type2Config:
                            case LteUlDlAllocationType.Type6Config:
                                return "UpPTS2";
                        }
                    }
                    return "TS13";
                case TddLteAnalysisSlotSelection.TS14:
                    return "TS14";
                case TddLteAnalysisSlotSelection.TS15:
                    return "TS15";
                case TddLteAnalysisSlotSelection.TS16:
                    return "TS16";
                case TddLteAnalysisSlotSelection.TS17:
                    return "TS17";
                case TddLteAnalysisSlotSelection.TS18:
                    return "TS18";
                case TddLteAnalysisSlotSelection.TS19:
                    return "TS19";
                case TddLteAnalysisSlotSelection.TS2:
                    return duplexMode != LteDuplexDivisionMode.FDD ? "DwPTS1" : "TS2";
                case TddLteAnalysisSlotSelection.TS3:
                    return duplexMode != LteDuplexDivisionMode.FDD ? "UpPTS1" : "TS3";
                default:
                    return "";
            }
        }
                
        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base class
        /// dispose its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private IEnumParameter m_analysisTimeslot;
        private IEnumParameter m_ulDlAllocation;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
    }
}
