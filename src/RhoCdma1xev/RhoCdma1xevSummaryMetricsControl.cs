/*
 * Shows summary metrics for a measurement. It reads result parameters out of a shared data
 * dictionary and pushes them into one RhoCdma1xevSummaryMetrics display child. The constructor
 * builds the child, then SetParentMeas looks up each parameter handle once and keeps it in a
 * field. OnResultsUpdated later reads each handle's current value, chooses a power unit, formats
 * code channel positions through SetCodeChannelPos, remaps the pass/fail list into a ten-slot
 * vector and refreshes the display. A DirtyMarker boolean is watched through the event hooks and
 * read again on activation, and its value shows or hides the display's dirty marker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.RhoCdma1xev.Application.ResultsControl.Format;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa.RhoCdma1xevMeas;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevSummaryMetricsControl : ResultControl
    {
        /// <summary>
        /// _data has to be assigned before InitializeComponent, because that method builds the
        /// display child from it. DefaultMetrics is set only afterwards, because the child does not
        /// exist until InitializeComponent has run.
        /// </summary>
        public RhoCdma1xevSummaryMetricsControl(IDataDictionary data)
            : base(data)
        {
            _data = data;

            InitializeComponent();

            // Set the metrics members
            SetParentMeas();
            base.DefaultMetrics = m_RhoCdma1xevResultDisplay;
        }

        /// <summary>
        /// Each parameter is looked up by key once through SafeGet and its handle is cached in a
        /// field. OnResultsUpdated reads the values through these cached handles rather than
        /// looking the keys up again; the measurement type is the exception and is fetched on each
        /// update.
        /// </summary>
        private void SetParentMeas()
        {
            m_SlotType = _data.SafeGet<IBooleanParameter>("SlotActiveState");

            m_AvgPilotRho = _data.SafeGet<IDoubleParameter>(" AvgRho_pilot ");
            m_PeakPilotRho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_pilot ");
            m_AvgMACRho = _data.SafeGet<IDoubleParameter>(" AvgRho_MAC ");
            m_PeakMACRho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_MAC ");
            m_AvgDataRho = _data.SafeGet<IDoubleParameter>(" AvgRho_data ");
            m_PeakDataRho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_data ");
            m_AvgOverall1Rho = _data.SafeGet<IDoubleParameter>(" AvgRho_all1 ");
            m_PeakOverall1Rho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_all1 ");
            m_AvgOverall2Rho = _data.SafeGet<IDoubleParameter>(" AvgRho_all2 ");
            m_PeakOverall2Rho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_all2 ");
            m_AvgRmsFreqError = _data.SafeGet<IDoubleParameter>(" AvgFrequencyError_disp ");
            m_PeakRmsFreqError = _data.SafeGet<IDoubleParameter>(" PkHoldFrequencyError_disp ");
            m_AvgPilotOffset = _data.SafeGet<IDoubleParameter>(" AvgTimeOffset_disp ");
            m_PeakPilotOffset = _data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_disp ");
            m_AvgMaxMACInactCh = _data.SafeGet<IDoubleParameter>(" AvgMaxMacInactivePower ");
            m_PeakMaxMACInactCh = _data.SafeGet<IDoubleParameter>(" PkHoldMaxMacInactivePower ");
            // Each channel location is held as three integers (level, index and axis) that
            // OnResultsUpdated later hands to SetCodeChannelPos.
            m_AvgMaxMACInactCodeLevel = _data.SafeGet<IIntParameter>(" AvgMaxMacInactiveLevel ");
            m_AvgMaxMACInactCodeIndex = _data.SafeGet<IIntParameter>(" AvgMaxMacInactiveIndex ");
            m_AvgMaxMACInactAxis = _data.SafeGet<IIntParameter>(" AvgMaxMacInactiveAxis ");
            m_PeakMaxMACInactCodeLevel = _data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveLevel ");
            m_PeakMaxMACInactCodeIndex = _data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveIndex ");
            m_PeakMaxMACInactAxis = _data.SafeGet<IIntParameter>(" PkHoldMaxMacInactiveAxis ");
            m_AvgMaxDataActCh = _data.SafeGet<IDoubleParameter>(" AvgMaxDataActivePower ");
            m_PeakMaxDataActCh = _data.SafeGet<IDoubleParameter>(" PkHoldMaxDataActivePower ");
            m_AvgMaxDataActCodeLevel = _data.SafeGet<IIntParameter>(" AvgMaxDataActiveLevel ");
            m_AvgMaxDataActCodeIndex = _data.SafeGet<IIntParameter>(" AvgMaxDataActiveIndex ");
            m_AvgMaxDataActAxis = _data.SafeGet<IIntParameter>(" AvgMaxDataActiveAxis ");
            m_PeakMaxDataActCodeLevel = _data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveLevel ");
            m_PeakMaxDataActCodeIndex = _data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveIndex ");
            m_PeakMaxDataActAxis = _data.SafeGet<IIntParameter>(" PkHoldMaxDataActiveAxis ");
            m_AvgMinDataActCh = _data.SafeGet<IDoubleParameter>(" AvgMinDataActivePower ");
            m_PeakMinDataActCh = _data.SafeGet<IDoubleParameter>(" PkHoldMinDataActivePower ");
            m_AvgMinDataActCodeLevel = _data.SafeGet<IIntParameter>(" AvgMinDataActiveLevel ");
            m_AvgMinDataActCodeIndex = _data.SafeGet<IIntParameter>(" AvgMinDataActiveIndex ");
            m_AvgMinDataActAxis = _data.SafeGet<IIntParameter>(" AvgMinDataActiveAxis ");
            m_PeakMinDataActCodeLevel = _data.SafeGet<IIntParameter>(" PkHoldMinDataActiveLevel ");
            m_PeakMinDataActCodeIndex = _data.SafeGet<IIntParameter>(" PkHoldMinDataActiveIndex ");
            m_PeakMinDataActAxis = _data.SafeGet<IIntParameter>(" PkHoldMinDataActiveAxis ");
            // A list whose entries OnResultsUpdated remaps by position into the ten display slots.
            m_PassFail = _data.SafeGet<IListParameter>(" PassFailTraceForDisplay ");

            // This is the flag that InitializeEvents subscribes to and that Activate reads.
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// The dirty marker handler is hooked after the base hooks. UnInitializeEvents removes it
        /// again using the same parameter handle.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// Runs the dirty marker handler once with a null sender, so the marker reflects the flag's
        /// current value straight away without waiting for the next change event.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }
        /// <summary>
        /// The display child is disposed and its field cleared before the base disposal. The null
        /// check keeps a second Dispose call from touching it again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_RhoCdma1xevResultDisplay != null)
            {
                m_RhoCdma1xevResultDisplay.Dispose();
                m_RhoCdma1xevResultDisplay = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the display child from _data and docks it to fill an 840 by 616 area with a black
        /// background and fixed text colours. The two SetChildIndex calls leave _border at index 0,
        /// the front of the z-order, with the display directly behind it.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new RhoCdma1xevSummaryMetrics(_data);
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
            // 
            // RhoCdma1xevSummaryMetricsControl
            //
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevSummaryMetricsControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Get the new data and update the control
        /// </summary>
        public void OnResultsUpdated()
        {
            // The slot state is cast to bool to pick the label: true gives Active and false gives
            // Idle.
            if ((bool)m_SlotType.Value)
            {
                m_RhoCdma1xevResultDisplay.SlotType = "Active";
            }
            else
            {
                m_RhoCdma1xevResultDisplay.SlotType = "Idle";
            }

            // mW is the fallback, so any measurement type other than the four tested below keeps
            // it. VRMS leaves the unit empty.
            string mesureUnit = "mW";

            // Unlike the cached handles, the measurement type is looked up on each update, so a
            // changed type is picked up on the next refresh.
            IEnumParameter mesureType = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            if ((Enum_RhoCdma1xev_Meas_MeasType)mesureType.Value == Enum_RhoCdma1xev_Meas_MeasType.MILLIWATTS_RMS)
            {
                mesureUnit = "mW";
            }

            if ((Enum_RhoCdma1xev_Meas_MeasType)mesureType.Value == Enum_RhoCdma1xev_Meas_MeasType.DBM_RMS)
            {
                mesureUnit = "dBm";
            }

            if ((Enum_RhoCdma1xev_Meas_MeasType)mesureType.Value == Enum_RhoCdma1xev_Meas_MeasType.VRMS)
            {
                mesureUnit = "";
            }

            if ((Enum_RhoCdma1xev_Meas_MeasType)mesureType.Value == Enum_RhoCdma1xev_Meas_MeasType.DBV_RMS)
            {
                mesureUnit = "dB";
            }

            m_RhoCdma1xevResultDisplay.AvgPilotRho = m_AvgPilotRho.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotRho = m_PeakPilotRho.Value;
            m_RhoCdma1xevResultDisplay.AvgMACRho = m_AvgMACRho.Value;
            m_RhoCdma1xevResultDisplay.PeakMACRho = m_PeakMACRho.Value;
            m_RhoCdma1xevResultDisplay.AvgDataRho = m_AvgDataRho.Value;
            m_RhoCdma1xevResultDisplay.PeakDataRho = m_PeakDataRho.Value;
            m_RhoCdma1xevResultDisplay.AvgOverall1Rho = m_AvgOverall1Rho.Value;
            m_RhoCdma1xevResultDisplay.PeakOverall1Rho = m_PeakOverall1Rho.Value;
            m_RhoCdma1xevResultDisplay.AvgOverall2Rho = m_AvgOverall2Rho.Value;
            m_RhoCdma1xevResultDisplay.PeakOverall2Rho = m_PeakOverall2Rho.Value;

            m_RhoCdma1xevResultDisplay.AvgRmsFreqError = m_AvgRmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsFreqError = m_PeakRmsFreqError.Value;

            m_RhoCdma1xevResultDisplay.AvgPilotOffset = m_AvgPilotOffset.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotOffset = m_PeakPilotOffset.Value;

            // Each of the six channel power readings receives the same unit string, so they all
            // change unit together when the measurement type changes.
            m_RhoCdma1xevResultDisplay.AvgMaxMACInactiveChPower.Value = m_AvgMaxMACInactCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxMACInactiveChPower.Unit = mesureUnit;

            m_RhoCdma1xevResultDisplay.PeakMaxMACInactiveChPower.Value = m_PeakMaxMACInactCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxMACInactiveChPower.Unit = mesureUnit;

            m_RhoCdma1xevResultDisplay.AvgMaxDataActiveChPower.Value = m_AvgMaxDataActCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxDataActiveChPower.Unit = mesureUnit;

            m_RhoCdma1xevResultDisplay.PeakMaxDataActiveChPower.Value = m_PeakMaxDataActCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxDataActiveChPower.Unit = mesureUnit;

            m_RhoCdma1xevResultDisplay.AvgMinDataActiveChPower.Value = m_AvgMinDataActCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMinDataActiveChPower.Unit = mesureUnit;

            m_RhoCdma1xevResultDisplay.PeakMinDataActiveChPower.Value = m_PeakMinDataActCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMinDataActiveChPower.Unit = mesureUnit;

            // These start at zero, but each is overwritten before use. The same three variables
            // are reused for the average and peak of all three channel groups.
            int avgCode = 0, avgLen = 0, avgAxis = 0;
            int peakCode = 0, peakLen = 0, peakAxis = 0;

            // The level value goes into the length parameter and the index into the code parameter
            // of SetCodeChannelPos, so the level is written after W and the index inside the
            // brackets. For example, level 4, index 7 and axis 0 yields W4(7): I.
            avgCode = m_AvgMaxMACInactCodeLevel.Value;
            avgLen = m_AvgMaxMACInactCodeIndex.Value;
            avgAxis = m_AvgMaxMACInactAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxMacInactChLocation = SetCodeChannelPos(avgLen, avgCode, avgAxis);

            peakCode = m_PeakMaxMACInactCodeLevel.Value;
            peakLen = m_PeakMaxMACInactCodeIndex.Value;
            peakAxis = m_PeakMaxMACInactAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxMacInactChLocation = SetCodeChannelPos(peakLen, peakCode, peakAxis);

            avgCode = m_AvgMaxDataActCodeLevel.Value;
            avgLen = m_AvgMaxDataActCodeIndex.Value;
            avgAxis = m_AvgMaxDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxDataActChLocation = SetCodeChannelPos(avgLen, avgCode, avgAxis);

            peakCode = m_PeakMaxDataActCodeLevel.Value;
            peakLen = m_PeakMaxDataActCodeIndex.Value;
            peakAxis = m_PeakMaxDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxDataActChLocation = SetCodeChannelPos(peakLen, peakCode, peakAxis);

            avgCode = m_AvgMinDataActCodeLevel.Value;
            avgLen = m_AvgMinDataActCodeIndex.Value;
            avgAxis = m_AvgMinDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMinDataActChLocation = SetCodeChannelPos(avgLen, avgCode, avgAxis);

            peakCode = m_PeakMinDataActCodeLevel.Value;
            peakLen = m_PeakMinDataActCodeIndex.Value;
            peakAxis = m_PeakMinDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMinDataActChLocation = SetCodeChannelPos(peakLen, peakCode, peakAxis);


            // With fewer than 15 entries, every display slot is set to 1, so all ten show as
            // passing.
            if (m_PassFail.Value.Length < 15)
            {
                for (int i = 0; i < 10; i++)
                {
                    m_FailVector[i] = 1;  // pass
                }
            }
            else
            {
                // Slots 0 to 4 take list entries 10 to 14, and slots 5 to 9 take entries 3, 4, 7,
                // 8 and 9, in that order. Entries 0 to 2, 5 and 6 are not shown. The length
                // threshold of 15 is what guarantees that index 14 exists.
                int vecCount = 0;
                m_FailVector[vecCount++] = (double)m_PassFail.Value[10];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[11];

                m_FailVector[vecCount++] = (double)m_PassFail.Value[12];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[13];

                m_FailVector[vecCount++] = (double)m_PassFail.Value[14];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[3];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[4];

                m_FailVector[vecCount++] = (double)m_PassFail.Value[7];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[8];
                m_FailVector[vecCount++] = (double)m_PassFail.Value[9];
            }


            // The same ten-element field array is handed over on each update, refilled in place
            // before this assignment.
            m_RhoCdma1xevResultDisplay.PassFail = m_FailVector;

            m_RhoCdma1xevResultDisplay.Refresh();
        }

        /// <summary>
        /// Return the string for the code channel position of a given code, length and axis
        /// </summary>
        private string SetCodeChannelPos(int code, int length, int axis)
        {
            // Builds the string as W, then the length, then the code in brackets, then the axis
            // letter, with int.MinValue in length or code rendered as ---. With length 2, code 5
            // and axis 1 the result is W2(5): Q. When code is int.MinValue the bracket closes
            // without the colon and space, giving for example W2(---)I. Any axis other than 0 or 1
            // gives --- in place of the letter.
            string chPos = "W";

            if (length != int.MinValue)
            {
                chPos += length.ToString("F0");
            }
            else
            {
                chPos += "---";
            }

            chPos += "(";

            if (code != int.MinValue)
            {
                chPos += code.ToString("F0");
                chPos += "): ";
            }
            else
            {
                chPos += "---";
                chPos += ")";
            }

            if (axis == 0)
            {
                chPos += "I";
            }
            else if (axis == 1)
            {
                chPos += "Q";
            }
            else
            {
                chPos += "---";
            }
            return chPos;
        }
        #region Event Handlers
        /// <summary>
        /// Passes the change as a delegate to ControlsHelper.SafeBeginInvoke together with this
        /// control, so the display's DirtyMarker is set inside that delegate. Invalidate(false)
        /// repaints the display without invalidating its child controls.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)(() =>
            {

                m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_RhoCdma1xevResultDisplay.Invalidate(false);
            }));
        }
        #endregion
        #region IMetricsProvider Implementation

        /// <summary>
        /// Exposes the display child. It returns null once Dispose has run.
        /// </summary>
        internal RhoCdma1xevSummaryMetrics RhoCdma1xevSummaryMetrics
        {
            get { return m_RhoCdma1xevResultDisplay; }
        }
        #endregion
        #region Data Members
        private RhoCdma1xevSummaryMetrics m_RhoCdma1xevResultDisplay;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IBooleanParameter m_SlotType;

        private IDoubleParameter m_AvgPilotRho;
        private IDoubleParameter m_PeakPilotRho;
        private IDoubleParameter m_AvgMACRho;
        private IDoubleParameter m_PeakMACRho;
        private IDoubleParameter m_AvgDataRho;
        private IDoubleParameter m_PeakDataRho;
        private IDoubleParameter m_AvgOverall1Rho;
        private IDoubleParameter m_PeakOverall1Rho;
        private IDoubleParameter m_AvgOverall2Rho;
        private IDoubleParameter m_PeakOverall2Rho;

        private IDoubleParameter m_AvgRmsFreqError;
        private IDoubleParameter m_PeakRmsFreqError;

        private IDoubleParameter m_AvgPilotOffset;
        private IDoubleParameter m_PeakPilotOffset;

        private IDoubleParameter m_AvgMaxMACInactCh;
        private IDoubleParameter m_PeakMaxMACInactCh;
        private IIntParameter m_AvgMaxMACInactCodeLevel;
        private IIntParameter m_AvgMaxMACInactCodeIndex;
        private IIntParameter m_AvgMaxMACInactAxis;
        private IIntParameter m_PeakMaxMACInactCodeLevel;
        private IIntParameter m_PeakMaxMACInactCodeIndex;
        private IIntParameter m_PeakMaxMACInactAxis;

        private IDoubleParameter m_AvgMaxDataActCh;
        private IDoubleParameter m_PeakMaxDataActCh;
        private IIntParameter m_AvgMaxDataActCodeLevel;
        private IIntParameter m_AvgMaxDataActCodeIndex;
        private IIntParameter m_AvgMaxDataActAxis;
        private IIntParameter m_PeakMaxDataActCodeLevel;
        private IIntParameter m_PeakMaxDataActCodeIndex;
        private IIntParameter m_PeakMaxDataActAxis;

        private IDoubleParameter m_AvgMinDataActCh;
        private IDoubleParameter m_PeakMinDataActCh;
        private IIntParameter m_AvgMinDataActCodeLevel;
        private IIntParameter m_AvgMinDataActCodeIndex;
        private IIntParameter m_AvgMinDataActAxis;
        private IIntParameter m_PeakMinDataActCodeLevel;
        private IIntParameter m_PeakMinDataActCodeIndex;
        private IIntParameter m_PeakMinDataActAxis;

        private IListParameter m_PassFail;
        /// <summary>
        /// Fixed at ten slots to match the ten entries that OnResultsUpdated fills in either
        /// branch.
        /// </summary>
        private double[] m_FailVector = new double[10];
        private IDataDictionary _data;

        #endregion
    }
}
