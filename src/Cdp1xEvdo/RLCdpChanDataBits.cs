/*
 * Shows the demodulated bits of one selected code channel in a table control, fed from parameters
 * and traces held in a shared data dictionary. The constructor builds the table. Initialize then
 * fetches every parameter and trace the other methods read, so it has to run before events are
 * wired or DrawResults is called. DrawResults labels the channel from its code number, code
 * length, I/Q branch and subtype, and turns the bit and bit-length traces into arrays. It then
 * derives a modulation, a channel type and a validity flag for each symbol and hands them all to
 * the table. A dirty-marker flag toggles the table's overlay, and paging requests are forwarded to
 * the table through ControlsHelper on this control.
 */
using System;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class RLCdpChanDataBits : ResultControl
    {
        /// <summary>
        /// Table that draws the bits; it is created in InitializeComponent and also set as
        /// DefaultMetrics, so every update here goes through this one instance.
        /// </summary>
        private RLChanDataBitsTable m_ChanDataBitsTable;

        private IBooleanParameter m_dirtyMarkerFlag = null;
        private IListParameter m_DemodBitsVector = null;
        private IListParameter m_DemodBitsLengthVector = null;
        private IIntParameter m_TimeSlot = null;
        private IEnumParameter m_IQBranch = null;
        private IDoubleParameter m_MeasOffSet = null;
        private IDoubleParameter m_MeasInterval = null;
        private IIntParameter m_CodeNum = null;
        private IIntParameter m_CodeLength = null;
        private IBooleanParameter m_IQCombined = null;
        private IEnumParameter m_SubType = null;
        private IListParameter m_ModuType = null;
        /// <summary>
        /// The bit and bit-length arrays are kept between DrawResults calls; the copy helpers reuse
        /// them when the incoming trace length is unchanged and reallocate otherwise.
        /// </summary>
        private bool[] m_DemodBitsArray;
        private int[] m_DemodBitsLengthArray;
        private SAListParameterArray<double> m_traceArray = null;
        protected IBooleanParameter m_ScreenAnnoOn = null;
        private IDataDictionary _data = null;

        // Constructors
        public RLCdpChanDataBits(IDataDictionary data)
        {
            // _data has to be set before InitializeComponent, which passes it to the new table,
            // and DefaultMetrics can only point at the table once that call has created it.
            _data = data;
            this.InitializeComponent();
            this.DefaultMetrics = m_ChanDataBitsTable;
        }

        public void Initialize()
        {
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);

            m_TimeSlot = _data.SafeGet<IIntParameter>(RLNameStringResults.FirstPcgIndex);
            m_MeasOffSet = _data.SafeGet<IDoubleParameter>("MeasOffset");
            m_MeasInterval = _data.SafeGet<IDoubleParameter>("MeasInterval");
            m_CodeNum = _data.SafeGet<IIntParameter>("WalshCodeNum");
            m_CodeLength = _data.SafeGet<IIntParameter>("WalshCodeLength");
            m_IQBranch = _data.SafeGet<IEnumParameter>("IQBranch");
            m_SubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_IQCombined = _data.SafeGet<IBooleanParameter>("IQCombined");

            // The bits and the modulation types come from fixed slots 12 and 14 of the trace
            // array, while the per-symbol bit lengths come from their own named entry.
            m_DemodBitsVector = m_traceArray[12];
            m_DemodBitsLengthVector = _data.SafeGet<IListParameter>(RLNameStringResults.TraceSlotBitLength);
            m_ModuType = m_traceArray[14];
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Registers against the flag fetched in Initialize, so Initialize has to run before
            // events are wired; UnInitializeEvents removes the same parameter.
            EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlagValueChanged));
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        protected override void Activate()
        {
            base.Activate();

            // Runs the handler once directly so the overlay matches the current flag value on
            // activation instead of waiting for the next change.
            OnDirtyMarkerFlagValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();

        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            m_ChanDataBitsTable = new RLChanDataBitsTable(_data);
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(720, 224);
            //
            // m_ChanDataBitsTable
            //
            this.m_ChanDataBitsTable.AnnotationOn = true;
            this.m_ChanDataBitsTable.BackColor = System.Drawing.Color.Black;
            this.m_ChanDataBitsTable.CausesValidation = false;
            this.m_ChanDataBitsTable.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ChanDataBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChanDataBitsTable.Location = new System.Drawing.Point(0, 0);
            this.m_ChanDataBitsTable.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ChanDataBitsTable.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ChanDataBitsTable.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ChanDataBitsTable.MetricsTextColor = System.Drawing.Color.White;
            this.m_ChanDataBitsTable.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ChanDataBitsTable.Name = "m_ChanDataBitsTable";
            this.m_ChanDataBitsTable.Size = new System.Drawing.Size(720, 224);
            this.m_ChanDataBitsTable.TabIndex = 1;
            //
            // TdCdpResultMetrics3
            //
            this.Controls.Add(this.m_ChanDataBitsTable);
            this.Name = "TdCdpResultMetrics3";
            this.Size = new System.Drawing.Size(720, 224);
            this.Controls.SetChildIndex(this.m_ChanDataBitsTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion
        private delegate void PagingUpdateDel(object sender, EventArgs e);

        public void OnPagingUpdate(object sender, EventArgs e)
        {
            // This is a direct cast: a null e passes it and is then skipped by the check, while
            // any other EventArgs type throws InvalidCastException here.
            PagingEventArgs pagingEventArgs = (PagingEventArgs)e;
            if (pagingEventArgs != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                 {
                     PagingType pagingResult = pagingEventArgs.PagingTypeValue;
                     m_ChanDataBitsTable.PagingUpdate(pagingResult);
                 });
            }
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        private void OnDirtyMarkerFlagValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The flag is read when the queued delegate runs, not when the event fired;
                // Invalidate(false) repaints the table without invalidating its child controls.
                m_ChanDataBitsTable.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_ChanDataBitsTable.Invalidate(false);
            });
        }
        public void DrawResults()
        {
            // Any code length of 4 or less is labelled a data channel; the overrides below only
            // match lengths 8, 16 or 32, so a larger length that matches none of them stays
            // "Unknown Channel".
            if (m_CodeLength.Value <= 4)
            {
                m_ChanDataBitsTable.BurstType = "Data Channel";
            }
            else
            {
                m_ChanDataBitsTable.BurstType = "Unknown Channel";
            }

            if ((int)m_SubType.Value == (int)RLPhysicalLayerSubType.SimulatedAccessChannel)
            {
                if (m_CodeNum.Value == 0 && m_CodeLength.Value == 16 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "Pilot/RRI Channel";
                }
                if (m_CodeNum.Value == 8 && m_CodeLength.Value == 16 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.Q)
                {
                    m_ChanDataBitsTable.BurstType = "DRC Channel";
                }
                if (m_CodeNum.Value == 4 && m_CodeLength.Value == 8 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "ACK Channel";
                }
            }
            else
            {
                if (m_CodeNum.Value == 0 && m_CodeLength.Value == 16 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "Pilot Channel";
                }
                if (m_CodeNum.Value == 4 && m_CodeLength.Value == 16 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "RRI Channel";
                }
                if (m_CodeNum.Value == 8 && m_CodeLength.Value == 16 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.Q)
                {
                    m_ChanDataBitsTable.BurstType = "DRC Channel";
                }
                if (m_CodeNum.Value == 12 && m_CodeLength.Value == 32 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "ACK/DSC Channel";
                }
                if (m_CodeNum.Value == 28 && m_CodeLength.Value == 32 && (RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
                {
                    m_ChanDataBitsTable.BurstType = "AUX Pilot Channel";
                }
            }
            // The first slot is the time-slot index plus the measurement offset, e.g. slot 3 with
            // offset 1.5 gives 4.5. It is set before the length check, so it updates even when the
            // bits do not.
            m_ChanDataBitsTable.FirstSlot = m_TimeSlot.Value + (float)m_MeasOffSet.Value;


            // Two entries are needed per unit of measurement interval: an interval of 2 needs at
            // least 4 entries in both vectors, and a single-entry bit vector is rejected as well.
            // On return the table keeps its previous bits, though the label and first slot above
            // are already updated.
            if (m_DemodBitsLengthVector.Value.Length < m_MeasInterval.Value * 2 || m_DemodBitsVector.Value.Length < m_MeasInterval.Value * 2 || m_DemodBitsVector.Value.Length == 1)
            {
                return;
            }

            CopyToBoolArray(m_DemodBitsVector.Value, ref m_DemodBitsArray);
            CopyToIntArray(m_DemodBitsLengthVector.Value, ref m_DemodBitsLengthArray);

            int m_IQ;
            // The arrays are sized by the number of bit lengths, which the check above keeps at
            // least MeasInterval*2, so every loop index below fits them.
            int size = m_DemodBitsLengthArray.Length;
            int[] m_ModuByte = new int[size];
            int[] m_ChanTypeByte = new int[size];
            bool[] m_SymValidByte = new bool[size];
            // The table codes the branch as I = 1, Q = 2 and any other enum value as 3; the same
            // code is later passed to SetDemodBits.
            if ((RLIQBranch)m_IQBranch.Value == RLIQBranch.I)
            {
                m_IQ = 1;
                m_ChanDataBitsTable.IQBranch = 1;
            }
            else if ((RLIQBranch)m_IQBranch.Value == RLIQBranch.Q)
            {
                m_IQ = 2;
                m_ChanDataBitsTable.IQBranch = 2;
            }
            else
            {
                m_IQ = 3;
                m_ChanDataBitsTable.IQBranch = 3;
            }

            int position = 0;
            // This is the start index in the modulation list, truncated toward zero: an offset of
            // 1.5 gives 3, so symbol 0 reads modulation entry 3.
            int overhead = (int)(m_MeasOffSet.Value * 2);
            for (int i = 0; i < m_MeasInterval.Value * 2; i++)
            {
                m_ModuByte[i] = Convert.ToInt32(m_ModuType.Value[i + overhead]);
                // The channel type uses the selected code length, not a per-symbol length, so it
                // changes from symbol to symbol only through the modulation value.
                m_ChanTypeByte[i] = GetChanType(m_CodeLength.Value, m_ModuByte[i]);
                double[] bitsValue = (double[])m_DemodBitsVector.Value.ToArray();
                // position is the start of symbol i in the bit trace, the sum of all earlier bit
                // lengths: lengths 10, 20, 10 give starts 0, 10, 30.
                if (i == 0)
                {
                    position = 0;
                }
                else
                {
                    position += m_DemodBitsLengthArray[i - 1];
                }

                // A symbol whose first bit is -1, or whose start lies past the end of the bit
                // trace, is marked invalid; every other symbol is valid.
                if (position < bitsValue.Length)
                {
                    if ((double)bitsValue[position] == -1)
                    {
                        m_SymValidByte[i] = false;
                    }
                    else
                    {
                        m_SymValidByte[i] = true;
                    }
                }
                else
                {
                    m_SymValidByte[i] = false;
                }
            }

            m_ChanDataBitsTable.ChanType = m_ChanTypeByte;
            m_ChanDataBitsTable.Modutype = m_ModuByte;
            // Passes the full bit array, the lengths that split it into symbols, the symbol count,
            // the validity flags and the branch code; Refresh then repaints at once.
            m_ChanDataBitsTable.SetDemodBits(m_DemodBitsArray, m_DemodBitsLengthArray, size, true, m_SymValidByte, m_IQ);
            m_ChanDataBitsTable.Refresh();
        }

        private void CopyToBoolArray(ListValue listValueTrace, ref bool[] trace)
        {
            double[] tempTrace;
            int length = listValueTrace.Length;
            tempTrace = (double[])listValueTrace.ToArray();

            // The array is reallocated only when it is null or has a different length; otherwise
            // the field's existing storage is overwritten in place.
            if (trace == null || trace.Length != length)
            {
                trace = new bool[length];
            }

            for (int i = 0; i < length; i++)
            {
                // Any nonzero value counts as true, so a -1 entry becomes true just like a 1; only
                // exactly 0.0 maps to false.
                if (tempTrace[i] != 0.0)
                {
                    trace[i] = true;
                }
                else
                {
                    trace[i] = false;
                }
            }
        }

        private void CopyToIntArray(ListValue listValueTrace, ref int[] trace)
        {
            double[] tempTrace;
            int length = listValueTrace.Length;
            tempTrace = (double[])listValueTrace.ToArray();

            if (trace == null || trace.Length != length)
            {
                trace = new int[length];
            }

            for (int i = 0; i < length; i++)
            {
                // The cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
                trace[i] = (int)tempTrace[i];
            }
        }

        /// <summary>
        /// Maps a modulation value of 0, 1 or 2 and a code length of 2 or 4 to a channel type from
        /// 1 to 6, and returns 0 for any other pair. Example: 8PSK with codelenth 4 gives 3, and
        /// BPSK with codelenth 2 gives 5.
        /// </summary>
        private int GetChanType(int codelenth, int modetype)
        {
            int result = 0;
            if (modetype == 1)//QPSK
            {
                if (codelenth == 4)
                {
                    result = 1;
                }
                else if (codelenth == 2)
                {
                    result = 2;
                }
            }
            else if (modetype == 2)//8PSK
            {
                if (codelenth == 2)
                {
                    result = 4;
                }
                else if (codelenth == 4)
                {
                    result = 3;
                }
            }
            else if (modetype == 0)//BPSK
            {
                if (codelenth == 2)
                {
                    result = 5;
                }
                else if (codelenth == 4)
                {
                    result = 6;
                }
            }
            return result;
        }

    }
}
