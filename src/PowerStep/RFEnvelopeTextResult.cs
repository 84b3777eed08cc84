/*
 * Shows the power-step measurement's text results as one of two tables, either per-slot power or
 * PRACH power, inside a WinForms result control. Initialize must run after construction: it binds
 * the control to the parent measurement's data dictionary and looks up its parameters by name.
 * UpdateResults then reads the meas type and picks one of the two paths. Each path copies list
 * parameters into local double arrays, formats them into reusable table-member arrays, hands those
 * to the matching display and invalidates it. Size-change handlers keep each display's inner table
 * 55 pixels shorter than the display itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;

using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Application;
using Agilent.SA.Application.Resource;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Metrics;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UIPlugin.Views;
using Agilent.SA.UX.Display.Graph;
using Agilent.SA.UIPlugin.Managers;
using Agilent.SAMemoryManager.Application;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.ViewerUX.Views;
using Agilent.SA.ViewerUX.Managers;

namespace Agilent.SA.Measurements.PowerStep
{
    [DesignerCategory("")]
    public class RFEnvelopeTextResult : ResultControl
    {
        delegate void UpdateScalarStringDel(string val);
        delegate void UpdateScalarDoubleDel(double val);
        delegate void UpdateScalarDouble2Del(double val, double val2);
        delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        delegate void DrawTraceDel(double[] trace);

        #region Memer Variables
        // Measurement member variables
        private System.ComponentModel.Container components;
        /// <summary>
        /// Data dictionary of the parent measurement, set in InitializeDataObject; every parameter
        /// field below is looked up from it by name.
        /// </summary>
        private IDataDictionary m_data;

        // Result displays
        internal PconSlotPowerResultDisplay m_slotPowerResultsWindow;
        /// <summary>
        /// Both displays are created in InitializeComponent; the slot display is also set as
        /// DefaultMetrics by the constructor.
        /// </summary>
        internal PconPRACHPowerResultDisplay m_prachPowerResultsWindow;

        /// <summary>
        /// Local copies of the list parameters, reallocated only when the count changes, so an
        /// element keeps its last value whenever the matching list parameter has an unexpected
        /// length.
        /// </summary>
        private double[] m_slotIndex;
        private double[] m_slotPowerResults;
        private double[] m_deltaAdjPower;
        private double[] m_relativePower;
        private double[] m_prachIndex;
        /// <summary>
        /// Flattened with NumOfPrachRes values per PRACH row, so row 2 occupies indices 10 to 14.
        /// </summary>
        private double[] m_prachPowerResults;

        /// <summary>
        /// Set by Initialize; InitializeDataObject reads the data dictionary through it.
        /// </summary>
        PowerStepMeas m_parentMeas;
        private IEnumParameter m_measType;

        //Text Result
        private IIntParameter m_numberOfSlots;
        private IIntParameter m_numberOfPrachPreamble;
        private IIntParameter m_numberOfPrachMessage;
        private IListParameter m_SlotIndex;
        private IListParameter m_SlotAbsResults;
        private IListParameter m_SlotDeltaResults;
        private IListParameter m_SlotRelResults;
        private IListParameter m_PRACHPowerResults;

        // slot power result
        private PconSlotPowerResultsTableMember[] m_opvlSlot;
        /// <summary>
        /// Always allocated with MaxNumOfPrachRes rows, unlike m_opvlSlot, which is sized to the
        /// current slot count.
        /// </summary>
        private PconPRACHPowerResultsTableMember[] m_opvlPrach;

        /// <summary>
        /// Values per PRACH row in "PRACH Power Results", in order: pre-burst off power, burst-on
        /// absolute, burst-on relative, post-burst off power and time offset.
        /// </summary>
        private const int NumOfPrachRes = 5;
        /// <summary>
        /// Row count of the PRACH table; rows past the current PRACH count are blanked on each
        /// update.
        /// </summary>
        private const int MaxNumOfPrachRes = 21;
        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Initialize must still be called before UpdateResults, because the parameter fields stay
        /// null until then.
        /// </summary>
        internal RFEnvelopeTextResult()
        {
            InitializeComponent();
            DefaultMetrics = m_slotPowerResultsWindow;

            this.m_slotPowerResultsWindow.SizeChanged += new EventHandler(m_slotPowerResultsWindow_SizeChanged);
            this.m_prachPowerResultsWindow.SizeChanged += new EventHandler(m_prachPowerResultsWindow_SizeChanged);
        }

        /// <summary>
        /// Forwards to the base property unchanged.
        /// </summary>
        public override MetricsDisplayBase DefaultMetrics
        {
          get
          {
            return base.DefaultMetrics;
          }
          set
          {
            base.DefaultMetrics = value;
          }
        }

        /// <summary>
        /// The cast yields null if theMeas is not a PowerStepMeas; InitializeDataObject then
        /// dereferences the data container it derives from it.
        /// </summary>
        internal void Initialize(IMeasurement theMeas)
        {
            m_parentMeas = theMeas as PowerStepMeas;
            InitializeDataObject();
        }

        /// <summary>
        /// Removing a new EventHandler instance works because delegate equality compares target and
        /// method, so this detaches the handlers added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          if (disposing)
          {
            this.m_slotPowerResultsWindow.SizeChanged -= new EventHandler(m_slotPowerResultsWindow_SizeChanged);
            this.m_prachPowerResultsWindow.SizeChanged -= new EventHandler(m_prachPowerResultsWindow_SizeChanged);

            if (components != null)
            {
              components.Dispose();
            }
          }
          base.Dispose(disposing);
        }
        #endregion


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_slotPowerResultsWindow = new Agilent.SA.Graph.PconSlotPowerResultDisplay();
            this.m_prachPowerResultsWindow = new Agilent.SA.Graph.PconPRACHPowerResultDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(848, 184);
            // 
            // m_slotPowerResultsWindow
            // 
            this.m_slotPowerResultsWindow.BackColor = System.Drawing.Color.Black;
            this.m_slotPowerResultsWindow.CausesValidation = false;
            this.m_slotPowerResultsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_slotPowerResultsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_slotPowerResultsWindow.Name = "m_slotPowerResultsWindow";
            this.m_slotPowerResultsWindow.NumberOfSlots = 0;
            this.m_slotPowerResultsWindow.Size = new System.Drawing.Size(848, 184);
            this.m_slotPowerResultsWindow.TabIndex = 0;
            // 
            // m_prachPowerResultsWindow
            // 
            this.m_prachPowerResultsWindow.BackColor = System.Drawing.Color.Black;
            this.m_prachPowerResultsWindow.CausesValidation = false;
            this.m_prachPowerResultsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_prachPowerResultsWindow.Location = new System.Drawing.Point(0, 0);
            this.m_prachPowerResultsWindow.Name = "m_prachPowerResultsWindow";
            this.m_prachPowerResultsWindow.Size = new System.Drawing.Size(848, 184);
            this.m_prachPowerResultsWindow.TabIndex = 0;
            // 
            // RFEnvelopeTextResult
            // 
            this.Controls.Add(this.m_slotPowerResultsWindow);
            this.Name = "RFEnvelopeTextResult";
            this.Size = new System.Drawing.Size(848, 184);
            this.Controls.SetChildIndex(this.m_slotPowerResultsWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Only the slot count is subscribed for changes; every other parameter is read on demand
        /// by the update methods.
        /// </summary>
        private void InitializeDataObject()
        {
            IDataContainer measDataObject = m_parentMeas as IDataContainer;
            m_data = measDataObject.DataDictionary;

            m_measType = m_data.SafeGet<IEnumParameter>("Meas Type");

            //Text Result
            m_numberOfSlots = m_data.SafeGet<IIntParameter>("Number Of Slots");
            m_numberOfPrachPreamble = m_data.SafeGet<IIntParameter>("Number Of PRACH Preamble");
            m_numberOfPrachMessage = m_data.SafeGet<IIntParameter>("Number Of PRACH Message");
            m_SlotIndex = m_data.SafeGet<IListParameter>("Slot Index");
            m_SlotAbsResults = m_data.SafeGet<IListParameter>("Slot Abs Results");
            m_SlotDeltaResults = m_data.SafeGet<IListParameter>("Slot Delta Results");
            m_SlotRelResults = m_data.SafeGet<IListParameter>("Slot Rel Results");
            m_PRACHPowerResults = m_data.SafeGet<IListParameter>("PRACH Power Results");

            EventConnectionManager.Add(m_numberOfSlots, OnNumOfSlot_ValueChanged);

        }

        /// <summary>
        /// Keeps the slot display's row count in step with the parameter as soon as it changes,
        /// independent of UpdateResults.
        /// </summary>
        private void OnNumOfSlot_ValueChanged(Object sender, System.EventArgs e)
        {
            this.m_slotPowerResultsWindow.NumberOfSlots = m_numberOfSlots.Value;
        }

        /// <summary>
        /// Any meas type other than PRACH falls through to the slot table.
        /// </summary>
        internal void UpdateResults()
        {
            if ((MeasTypeEnum)m_measType.Value == MeasTypeEnum.PRACH)
            {
                this.UpdatePRACHPowerResults();
            }
            else
            {
                this.UpdateSlotPowerResults();
            }
        }
        /// <summary>
        /// Converts the slot list parameters into display strings, one row per slot, and pushes the
        /// rows to the slot display.
        /// </summary>
        private void UpdateSlotPowerResults()
        {
            Int32 numSlot = m_numberOfSlots.Value;
            Double pwrRes = 0.01;
            String relativePower = "Reference";
            String deltaAdjPower = "----";

            // On a count change, the display first receives a blank array sized to the previous
            // count, or to the current array length if that exceeds the new count, and only then
            // is a new array allocated. For example, going from 8 slots to 4 passes 8 default rows
            // before allocating 4.
            if (m_opvlSlot == null || m_opvlSlot.Length != numSlot)
            {
                Int32 numOfCurSlot = m_numberOfSlots.PreviousValue;

                if (m_opvlSlot != null && m_opvlSlot.Length > numSlot)
                {
                    numOfCurSlot = m_opvlSlot.Length;
                }

                m_slotPowerResultsWindow.AddSlotPower(new PconSlotPowerResultsTableMember[numOfCurSlot]);

                m_opvlSlot = new PconSlotPowerResultsTableMember[m_numberOfSlots.Value];
            }

            // These arrays are reallocated to the new count, which resets their elements to 0.0.
            if (m_slotIndex == null || m_slotIndex.Length != numSlot)
            {
                m_slotIndex = new double[numSlot];
            }
            if (m_slotPowerResults == null || m_slotPowerResults.Length != numSlot)
            {
                m_slotPowerResults = new double[numSlot];
            }
            if (m_deltaAdjPower == null || m_deltaAdjPower.Length != numSlot)
            {
                m_deltaAdjPower = new double[numSlot];
            }
            if (m_relativePower == null || m_relativePower.Length != numSlot)
            {
                m_relativePower = new double[numSlot];
            }

            // Each list is copied only when its length equals the slot count; otherwise the local
            // array keeps its earlier value for that slot.
            for (Int32 slotIndex = 0; slotIndex < numSlot; slotIndex++)
            {
                if (m_SlotIndex.Value.Length == numSlot)
                {
                    m_slotIndex[slotIndex] = (Double)m_SlotIndex.Value[slotIndex];
                }
                if (m_SlotAbsResults.Value.Length == numSlot)
                {
                    m_slotPowerResults[slotIndex] = (Double)m_SlotAbsResults.Value[slotIndex];
                }
                if (m_SlotDeltaResults.Value.Length == numSlot)
                {
                    m_deltaAdjPower[slotIndex] = (Double)m_SlotDeltaResults.Value[slotIndex];
                }
                if (m_SlotRelResults.Value.Length == numSlot)
                {
                    m_relativePower[slotIndex] = (Double)m_SlotRelResults.Value[slotIndex];
                }

                // The "###" custom format renders zero as an empty string, so slot 0 is written
                // explicitly as "0"; 7.0 becomes "7".
                if (m_slotIndex[slotIndex] == 0.0)
                {
                    m_opvlSlot[slotIndex].SlotNumber = "0";
                }
                else
                {
                    m_opvlSlot[slotIndex].SlotNumber = m_slotIndex[slotIndex].ToString("###");
                }

                // Magnitudes below 0.01 would round to nothing under "#.##", so they are shown as
                // ".00". Otherwise the value has no leading zero, so -0.5 shows as "-.5 dBm" and
                // -12.3456 as "-12.35 dBm".
                if (Math.Abs(m_slotPowerResults[slotIndex]) < pwrRes)
                {
                    m_opvlSlot[slotIndex].SlotPowerResult = ".00 dBm";
                }
                else
                {
                    m_opvlSlot[slotIndex].SlotPowerResult = m_slotPowerResults[slotIndex].ToString("#.##") + " dBm";
                }
                // The first slot is the reference row, so it shows "----" for delta and
                // "Reference" for relative power instead of numbers.
                if (slotIndex == 0)
                {
                    m_opvlSlot[slotIndex].DeltaAdjPower = deltaAdjPower;
                    m_opvlSlot[slotIndex].RelativePower = relativePower;
                }
                else
                {
                    if (Math.Abs(m_deltaAdjPower[slotIndex]) < pwrRes)
                    {
                        m_opvlSlot[slotIndex].DeltaAdjPower = ".00 dB";
                    }
                    else
                    {
                        m_opvlSlot[slotIndex].DeltaAdjPower = m_deltaAdjPower[slotIndex].ToString("#.##") + " dB";
                    }
                    if (Math.Abs(m_relativePower[slotIndex]) < pwrRes)
                    {
                        m_opvlSlot[slotIndex].RelativePower = ".00 dB";
                    }
                    else
                    {
                        m_opvlSlot[slotIndex].RelativePower = m_relativePower[slotIndex].ToString("#.##") + " dB";
                    }
                }
            }
            // Invalidate(true) also repaints the display's child controls, such as its table.
            m_slotPowerResultsWindow.AddSlotPower(m_opvlSlot);
            m_slotPowerResultsWindow.Invalidate(true);
        }
        /// <summary>
        /// Converts the PRACH results into up to MaxNumOfPrachRes table rows: preambles first, then
        /// a message row if one is counted.
        /// </summary>
        private void UpdatePRACHPowerResults()
        {
            // For example, 3 preambles and 1 message give 4 rows and expect 20 values in "PRACH
            // Power Results".
            int numPrach = m_numberOfPrachPreamble.Value + m_numberOfPrachMessage.Value;
            Double pwrRes = 0.01;
            String timeOffset = "----";
            // The row array is allocated once at full size and reused; stale rows are cleared by
            // the blanking loop at the end.
            if (m_opvlPrach == null)
            {
                m_opvlPrach = new PconPRACHPowerResultsTableMember[MaxNumOfPrachRes];
            }
            if (m_prachIndex == null || m_prachIndex.Length != numPrach)
            {
                m_prachIndex = new double[numPrach];
            }
            if (m_prachPowerResults == null || m_prachPowerResults.Length != numPrach * NumOfPrachRes)
            {
                m_prachPowerResults = new double[numPrach * NumOfPrachRes];
            }

            for (Int32 prachIndex = 0; prachIndex < numPrach; prachIndex++)
            {
                // When a message is counted, the last row is labelled "Message" and the other rows
                // are numbered from the "Slot Index" list.
                if (prachIndex == (numPrach - 1) && m_numberOfPrachMessage.Value > 0)
                {
                    m_opvlPrach[prachIndex].Preamble = "Message";
                }
                else
                {
                    if (m_SlotIndex.Value.Length == numPrach)
                    {
                        m_prachIndex[prachIndex] = (Double)m_SlotIndex.Value[prachIndex];
                    }
                    // No zero special case here, so an index of 0 formats as an empty string under
                    // "###".
                    m_opvlPrach[prachIndex].Preamble = m_prachIndex[prachIndex].ToString("###");
                }

                // All five values of a row are copied only when the flat list holds exactly
                // NumOfPrachRes values per row; otherwise the previous values remain.
                if (m_PRACHPowerResults.Value.Length == numPrach * NumOfPrachRes)
                {
                    m_prachPowerResults[prachIndex * NumOfPrachRes] = (Double)m_PRACHPowerResults.Value[prachIndex * NumOfPrachRes];
                    m_prachPowerResults[prachIndex * NumOfPrachRes + 1] = (Double)m_PRACHPowerResults.Value[prachIndex * NumOfPrachRes + 1];
                    m_prachPowerResults[prachIndex * NumOfPrachRes + 2] = (Double)m_PRACHPowerResults.Value[prachIndex * NumOfPrachRes + 2];
                    m_prachPowerResults[prachIndex * NumOfPrachRes + 3] = (Double)m_PRACHPowerResults.Value[prachIndex * NumOfPrachRes + 3];
                    m_prachPowerResults[prachIndex * NumOfPrachRes + 4] = (Double)m_PRACHPowerResults.Value[prachIndex * NumOfPrachRes + 4];
                }

                // Each of the four power columns uses the same below-0.01 rule as the slot table,
                // with dBm for absolute values and dB for the relative one.
                if (Math.Abs(m_prachPowerResults[prachIndex * NumOfPrachRes]) < pwrRes)
                {
                    m_opvlPrach[prachIndex].PreBurstOffPower = ".00 dBm";
                }
                else
                {
                    m_opvlPrach[prachIndex].PreBurstOffPower = m_prachPowerResults[prachIndex * NumOfPrachRes].ToString("#.##") + " dBm";
                }
                if (Math.Abs(m_prachPowerResults[prachIndex * NumOfPrachRes + 1]) < pwrRes)
                {
                    m_opvlPrach[prachIndex].BurstOnPowerAbs = ".00 dBm";
                }
                else
                {
                    m_opvlPrach[prachIndex].BurstOnPowerAbs = m_prachPowerResults[prachIndex * NumOfPrachRes + 1].ToString("#.##") + " dBm";
                }
                if (Math.Abs(m_prachPowerResults[prachIndex * NumOfPrachRes + 2]) < pwrRes)
                {
                    m_opvlPrach[prachIndex].BurstOnPowerRel = ".00 dB";
                }
                else
                {
                    m_opvlPrach[prachIndex].BurstOnPowerRel = m_prachPowerResults[prachIndex * NumOfPrachRes + 2].ToString("#.##") + " dB";
                }
                if (Math.Abs(m_prachPowerResults[prachIndex * NumOfPrachRes + 3]) < pwrRes)
                {
                    m_opvlPrach[prachIndex].PostBurstOffPower = ".00 dBm";
                }
                else
                {
                    m_opvlPrach[prachIndex].PostBurstOffPower = m_prachPowerResults[prachIndex * NumOfPrachRes + 3].ToString("#.##") + " dBm";
                }
                // The first row has no time offset; later rows are rounded to whole chips by
                // "####", which also turns 0 into an empty string.
                if (prachIndex == 0)
                {
                    m_opvlPrach[prachIndex].TimeOffsetChips = timeOffset;
                }
                else
                {
                    m_opvlPrach[prachIndex].TimeOffsetChips = m_prachPowerResults[prachIndex * NumOfPrachRes + 4].ToString("####");
                }

            }

            // Clears the rows between the current count and the table size so that entries from an
            // earlier, longer result do not remain visible.
            for (int prachIndex = numPrach; prachIndex < MaxNumOfPrachRes; prachIndex++)
            {
                m_opvlPrach[prachIndex].Preamble = "";
                m_opvlPrach[prachIndex].PreBurstOffPower = "";
                m_opvlPrach[prachIndex].BurstOnPowerAbs = "";
                m_opvlPrach[prachIndex].BurstOnPowerRel = "";
                m_opvlPrach[prachIndex].PostBurstOffPower = "";
                m_opvlPrach[prachIndex].TimeOffsetChips = "";
            }
            m_prachPowerResultsWindow.AddPRACHPower(m_opvlPrach);
            m_prachPowerResultsWindow.Invalidate(true);
        }
        /// <summary>
        /// Repaints both displays immediately instead of waiting for queued paint messages.
        /// </summary>
        private void RefreshResultsData()
        {
            m_slotPowerResultsWindow.Refresh();
            m_prachPowerResultsWindow.Refresh();
        }

        /// <summary>
        /// Keeps the table's width and sets its height to the display height minus 55 pixels, so a
        /// 184-pixel display gets a 129-pixel table.
        /// </summary>
        private void m_slotPowerResultsWindow_SizeChanged(object sender, EventArgs e)
        {
            Int32 wh = this.m_slotPowerResultsWindow.SlotPowerTable.Width;
            Int32 gt = this.m_slotPowerResultsWindow.Size.Height;
            this.m_slotPowerResultsWindow.SlotPowerTable.Size = new Size(wh, gt - (11 * 5));
        }
        /// <summary>
        /// Same 55-pixel sizing rule as the slot handler, applied to the PRACH table.
        /// </summary>
        private void m_prachPowerResultsWindow_SizeChanged(object sender, EventArgs e)
        {
            Int32 wh = this.m_prachPowerResultsWindow.PrachPowerTable.Width;
            Int32 gt = this.m_prachPowerResultsWindow.Size.Height;
            this.m_prachPowerResultsWindow.PrachPowerTable.Size = new Size(wh, gt - (11 * 5));
        }
    }
}
