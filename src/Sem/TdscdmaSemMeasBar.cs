/*
 * Drives the TD-SCDMA SEM measurement bar. It shows the radio standard, gate state, analysis
 * timeslot, limit state and averaging progress in its cells. The constructor stores the
 * measurement and the IF gain flag, looks up the parameters, and then fills the static cells, in
 * that order, because each step reads what the previous one set. InitializeValueChangedEvents
 * subscribes to timeslot and limit-state changes, pushes their current values at once, and drops
 * the IF gain subscriptions when the flag is off. Cell updates from change events are queued onto
 * the control's thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ObjectModel;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Data.Limit;

namespace Agilent.SA.Measurements.Sem
{
    public class TdscdmaSemMeasBar : CommonMeasBar
    {
        private IContainer components = null;
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageNumber;
        private IDoubleParameter m_averagePercentage;
        private IEnumParameter m_analysisTimeslot;
        private IBooleanParameter m_ifGain;
        private IBooleanParameter m_ifGainAuto;
        private IEnumParameter m_limitState;
        private bool m_bIFGain;
        private IMeasurement m_parentMeas;

        /// <summary>
        /// Indexed by the integer value of the Analysis TimeSlot parameter, so the order must match
        /// that enum: value 0 shows "TS0" and value 1 shows "DwPTS".
        /// </summary>
        string[] m_strTimeSlot = { "TS0", "DwPTS", "UpPTS", "TS1", "TS2", "TS3", "TS4", "TS5", "TS6"};
        /// <summary>
        /// Indexed by the integer LimitState value: 0 gives "STD" and 1 gives "MAN".
        /// </summary>
        string[] m_strLimitState = { "STD", "MAN" };
        /// <summary>
        /// Initializes a new instance of the TdscdmaSemMeasBar class.
        /// </summary>
        public TdscdmaSemMeasBar(IMeasurement meas, bool radioStandard, bool radioDevice, bool chFreq, bool IFGain) : base(meas, radioStandard, radioDevice, chFreq)
        {
            // Both fields are set before the two initializers run, because those initializers read
            // them.
            m_parentMeas = meas;
            m_bIFGain = IFGain;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasurementBar();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This function is required by the Windows.Forms Designer.
        /// Do not modify the contents using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Attaches to some commonly used data objects by need.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each "as" cast yields null for an entry of another type; the event wiring checks the
            // timeslot, limit-state and IF gain fields for null before using them.
            m_averageState = m_parentMeas.DataDictionary["SemAverageState"] as IBooleanParameter;
            m_averageNumber = m_parentMeas.DataDictionary["SemAverageNumber"] as IIntParameter;
            m_averagePercentage = m_parentMeas.DataDictionary["SemAveragePercentage"] as IDoubleParameter;
            m_analysisTimeslot = m_parentMeas.DataDictionary["Analysis TimeSlot"] as IEnumParameter;
            m_ifGain = m_parentMeas.DataDictionary["IFGain"] as IBooleanParameter;
            m_ifGainAuto = m_parentMeas.DataDictionary["IFGainAuto"] as IBooleanParameter;
            m_limitState = m_parentMeas.DataDictionary["LimitState"] as IEnumParameter;
        }

        private void InitializeMeasurementBar()
        {
            CellE2 = NameStringMeasBar.RadioStandard + "TD-SCDMA";
            // When the bar was created without IF gain, cell B3 is blanked.
            if(false == m_bIFGain)
            {
                CellB3 = "";
            }
            // If GateState is absent, the method returns early and leaves A1 unchanged; a true
            // gate shows "Gate: LO", and a false gate clears A1.
            IBooleanParameter bParam = m_parentMeas.DataDictionary.SafeGet<IBooleanParameter>("GateState");
            if (bParam == null)
            {
                return;
            }
            if (bParam.Value)
            {
                CellA1 = "Gate: LO";
            }
            else
            {
                CellA1 = "";
            }
            
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            if (null != m_analysisTimeslot)
            {
                eventConnectManager.Add(m_analysisTimeslot,
                    this.OnAnalysisTimeslotValueChanged);
                // Invoked directly once so F2 shows the current timeslot without waiting for a
                // change.
                OnAnalysisTimeslotValueChanged(m_analysisTimeslot, EventArgs.Empty);
            }

            if (null != m_limitState)
            {
                eventConnectManager.Add(m_limitState,
                    this.OnLimitStateValueChanged);
                OnLimitStateValueChanged(m_limitState, EventArgs.Empty);
            }
            // With IF gain off, any subscriptions held by the manager for the IF gain parameters
            // are removed, so their changes no longer touch the bar.
            if(false == m_bIFGain)
            {
                if (null != m_ifGain)
                {
                    eventConnectManager.Remove(m_ifGain);
                }

                if (null != m_ifGainAuto)
                {
                    eventConnectManager.Remove(m_ifGainAuto);
                }
            }
            // Runs last, so E2, B3 and A1 end up with this class's values even after the base
            // wiring.
            InitializeMeasurementBar();
        }

        private void OnAnalysisTimeslotValueChanged(object sender, System.EventArgs e)
        {
            // The update is queued onto the control's thread, and the timeslot is read when the
            // delegate runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(
                    delegate
                    {
                        CellF2 = "Timeslot: " + m_strTimeSlot[(int)m_analysisTimeslot.Value];
                    }
                    ));
        }

        private void OnLimitStateValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,
                new MethodInvoker(
                    delegate
                    {
                        // A limit value of 1 produces "  Limit: MAN", with the two leading spaces
                        // kept.
                        CellB2 = "  Limit: " + m_strLimitState[(int)m_limitState.Value];
                    }
                    ));
        }

        public override void DrawCounts()
        {
            if (m_averageState.Value)
            {
                // With averaging on, the cell shows the percentage done and the target count, for
                // example "Avg: 50% of 10"; with averaging off, the cell is cleared.
                CellF1 = "Avg: " + m_averagePercentage.FormattedValue + "% of " + m_averageNumber.FormattedValue;
            }
            else
            {
                CellF1 = "";
            }
        }
    }
}
