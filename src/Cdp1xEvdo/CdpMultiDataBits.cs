/*
 * Shows the demodulated bits of several consecutive slots in a table that fills the control.
 * Initialize caches parameters from the data dictionary and from fixed entries of the trace array.
 * It must run before events are connected or DrawResults is called, because those paths read the
 * cached fields. DrawResults turns the per-slot vectors into int arrays and copies the bit values
 * into a float buffer. It then marks each slot as valid or not and passes everything to the table
 * in one SetDemodBits call. Handlers that touch the table are marshalled onto the control's thread
 * with SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.GuiFramework;
using Agilent.SA.GuiFramework.GuiControls;
using Agilent.SA.InstInterfaces;

using Agilent.SA.Measurements.DemodMeasUtil;
using BDS = Agilent.SA.Measurements.DemodMeasUtil.BitDataStatus;
using Agilent.Common.MemoryManager;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Result control showing the demodulated bits of several slots in a table.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class CdpMultiDataBits : Agilent.SA.Application.Controls.ResultControl
    {
        #region Member Variables

        private MultiDataBitsTable m_MultiDataBitsTable;
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarkerFlag;
        private Keysight.SA.Data.IEnumParameter m_DemodBitFormat;
        private Keysight.SA.Data.IListParameter m_DemodBitsStartPVector;
        private Keysight.SA.Data.IListParameter m_DemodBitsLengthVector;
        private Keysight.SA.Data.IIntParameter m_TimeSlot;
        private Keysight.SA.Data.IListParameter m_PreambleLength;
        private Keysight.SA.Data.IListParameter m_MACIndex;
        private Keysight.SA.Data.IListParameter m_ModuType;
        private Keysight.SA.Data.IListParameter m_ChanType;
        private Keysight.SA.Data.IIntParameter m_MeasOffSet;
        private Keysight.SA.Data.IIntParameter m_MeasInterval;
        private Keysight.SA.Data.IBooleanParameter m_DemodBitTriState;
        /// <summary>
        /// Reused across DrawResults calls and resized by AllocateArray to match the incoming bit
        /// count.
        /// </summary>
        private SpannedArray<float> m_DemodBitsArray;
        /// <summary>
        /// Per-slot start offsets into m_DemodBitsArray, kept between calls and rebuilt only when
        /// the length changes.
        /// </summary>
        private int[] m_DemodBitsStartPArray;
        private int[] m_DemodBitsLengthArray;
        private Keysight.SA.Data.SAListParameterArray<double> m_traceArray;

        protected Keysight.SA.Data.IBooleanParameter m_ScreenAnnoOn;

        private IDataDictionary _data;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">IDataDictionary instance</param>
        public CdpMultiDataBits(Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            // The table is the control's default metrics view, so it is built before this
            // assignment.
            DefaultMetrics = m_MultiDataBitsTable;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // The trace array has to be fetched first, because the list parameters below are taken
            // from it by fixed index.
            m_traceArray = _data.SafeGet<Keysight.SA.Data.SAListParameterArray<double>>(NameStringResults.TraceArray);

            m_DemodBitFormat = _data.SafeGet<Keysight.SA.Data.IEnumParameter>("DemodBitsFormat");
            m_TimeSlot = _data.SafeGet<Keysight.SA.Data.IIntParameter>("FirstSlotNum");

            // Entries 11, 18, 16, 17, 14 and 15 hold per-slot vectors; entry 10, holding the bit
            // values themselves, is read fresh in DrawResults.
            m_ModuType = m_traceArray[11];
            m_ChanType = m_traceArray[18];
            m_PreambleLength = m_traceArray[16];
            m_MACIndex = m_traceArray[17];

            m_MeasOffSet = _data.SafeGet<Keysight.SA.Data.IIntParameter>("MeasOffset");
            m_MeasInterval = _data.SafeGet<Keysight.SA.Data.IIntParameter>("MeasInterval");
            m_DemodBitTriState = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DemodBitsTriState");
            m_DemodBitsStartPVector = m_traceArray[14];
            m_DemodBitsLengthVector = m_traceArray[15];
            m_dirtyMarkerFlag = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

        }

        /// <summary>
        /// InitializeEvents
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Tracks the dirty marker flag; UnInitializeEvents removes the same registration.
            EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlagValueChanged));
        }

        /// <summary>
        /// UnInitializeEvents
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// Activate
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Pushes the current flag value to the table at once, so marker visibility is right
            // without waiting for a change event.
            OnDirtyMarkerFlagValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// InActivate
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MultiDataBitsTable = new MultiDataBitsTable(_data);
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(720, 224);
            // 
            // m_MultiDataBitsTable
            // 
            this.m_MultiDataBitsTable.AnnotationOn = true;
            this.m_MultiDataBitsTable.BackColor = System.Drawing.Color.Black;
            this.m_MultiDataBitsTable.CausesValidation = false;
            this.m_MultiDataBitsTable.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_MultiDataBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_MultiDataBitsTable.Location = new System.Drawing.Point(0, 0);
            this.m_MultiDataBitsTable.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_MultiDataBitsTable.MetricsBackColor = System.Drawing.Color.Black;
            this.m_MultiDataBitsTable.MetricsRedColor = System.Drawing.Color.Red;
            this.m_MultiDataBitsTable.MetricsTextColor = System.Drawing.Color.White;
            this.m_MultiDataBitsTable.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_MultiDataBitsTable.Name = "m_MultiDataBitsTable";
            this.m_MultiDataBitsTable.Size = new System.Drawing.Size(720, 224);
            this.m_MultiDataBitsTable.TabIndex = 1;
            // 
            // CdpMultiDataBits
            // 
            this.Controls.Add(this.m_MultiDataBitsTable);
            this.Name = "TdCdpResultMetrics3";
            this.Size = new System.Drawing.Size(720, 224);
            this.Controls.SetChildIndex(this.m_MultiDataBitsTable, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// OnPagingUpdate 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPagingUpdate(object sender, EventArgs e)
        {
            // A null e passes this cast and is then skipped by the check below.
            PagingEventArgs tde = (PagingEventArgs)e;
            if (tde != null)
            {
                // The table is a control, so paging is applied on the control's thread.
                ControlsHelper.SafeBeginInvoke(this, delegate
                {

                    PagingType pType = tde.PagingTypeValue;
                    m_MultiDataBitsTable.PagingUpdate(pType);

                });
            }
        }

        void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Shows or hides the dirty marker from the flag, then redraws without repainting
                // child controls.
                m_MultiDataBitsTable.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_MultiDataBitsTable.Invalidate(false);
            });
        }

        /// <summary>
        /// DrawResults
        /// </summary>
        public void DrawResults()
        {
            // The first slot label is the first slot number plus the measurement offset, e.g. 5 +
            // 2 = 7.
            m_MultiDataBitsTable.FirstSlot = m_TimeSlot.Value + m_MeasOffSet.Value;

            bool bByteMode;
            bool[] bValidFrameList;
            Keysight.Ccl.Api.UI.ListValue inputDemodBits = m_traceArray[10].Value;

            // Leaves the table unchanged when any checked per-slot vector has fewer entries than
            // MeasInterval; otherwise the loops below would index past its end.
            if (m_MACIndex.Value.Length < m_MeasInterval.Value ||
                m_ModuType.Value.Length < m_MeasInterval.Value ||
                m_ChanType.Value.Length < m_MeasInterval.Value ||
                m_PreambleLength.Value.Length < m_MeasInterval.Value ||
                m_DemodBitsStartPVector.Value.Length < m_MeasInterval.Value)
            {
                return;
            }

            int[] macIndex = new int[m_MeasInterval.Value];
            int[] modType = new int[m_MeasInterval.Value];
            int[] chanType = new int[m_MeasInterval.Value];
            int[] preambleLength = new int[m_MeasInterval.Value];
            bValidFrameList = new bool[m_MeasInterval.Value];


            // The list values are converted one slot at a time into the int arrays the table
            // expects.
            for (int i = 0; i < m_MeasInterval.Value; i++)
            {
                macIndex[i] = Convert.ToInt32(m_MACIndex.Value[i]);
                modType[i] = Convert.ToInt32(m_ModuType.Value[i]);
                chanType[i] = Convert.ToInt32(m_ChanType.Value[i]);
                preambleLength[i] = Convert.ToInt32(m_PreambleLength.Value[i]);
            }

            m_MultiDataBitsTable.MACIndex = macIndex;
            m_MultiDataBitsTable.ChanType = chanType;
            m_MultiDataBitsTable.Modutype = modType;
            m_MultiDataBitsTable.PreambleLength = preambleLength;
            m_MultiDataBitsTable.BurstType = "Data";

            // Sizes the reusable buffer to the number of incoming bit values before copying into
            // it.
            WcdmaCommonUtil.AllocateArray(ref m_DemodBitsArray, inputDemodBits.Length);


            for (int i = 0; i < inputDemodBits.Length; i++)
            {
                m_DemodBitsArray[i] = Convert.ToSingle(inputDemodBits[i]);
            }

            // Start offsets and lengths let the table locate each slot's bits inside the single
            // flat bit buffer.
            CopyToIntArray(m_DemodBitsStartPVector.Value, ref m_DemodBitsStartPArray);
            CopyToIntArray(m_DemodBitsLengthVector.Value, ref m_DemodBitsLengthArray);

            // Byte format selects byte mode; every other format value leaves bit mode.
            if ((DemodBitsFormatType)(m_DemodBitFormat.Value) == DemodBitsFormatType.Byte)
            {
                bByteMode = true;
            }
            else
            {
                bByteMode = false;
            }


            // With tri-state on, a slot is valid only if the buffer is non-empty and its first
            // value is not -1. For example, with starts [0, 64] and buffer[64] = -1, slot 1 is
            // invalid. With tri-state off, every slot is valid.
            for (int i = 0; i < m_MeasInterval.Value; i++)
            {
                if (m_DemodBitTriState.Value)
                {
                    if (m_DemodBitsArray.Length != 0)
                    {
                        if (m_DemodBitsArray[m_DemodBitsStartPArray[i]] != -1)
                        {
                            bValidFrameList[i] = true;
                        }
                        else
                        {
                            bValidFrameList[i] = false;
                        }
                    }
                    else
                    {
                        bValidFrameList[i] = false;
                    }
                }
                else
                {
                    bValidFrameList[i] = true;
                }
            }

            // Passes MeasInterval as the slot count, so only the first MeasInterval start and
            // length entries are meant to be used.
            m_MultiDataBitsTable.SetDemodBits(m_DemodBitsArray, m_DemodBitsStartPArray, m_DemodBitsLengthArray, m_MeasInterval.Value, bByteMode, bValidFrameList);
            // Refresh redraws synchronously, unlike the Invalidate used for the dirty marker.
            m_MultiDataBitsTable.Refresh();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Truncates each element of a list value into an int array, reusing the caller's array
        /// when its length already matches.
        /// </summary>
        void CopyToIntArray(Keysight.Ccl.Api.UI.ListValue listValueTrace, ref int[] trace)
        {
            double[] dblArray;
            int listValueLength = listValueTrace.Length;
            dblArray = (double[])listValueTrace.ToArray();

            int length = listValueLength;
            if (trace == null || trace.Length != length)
            {
                trace = new int[length];
            }

            for (int i = 0; i < length; i++)
            {
                // The cast truncates toward zero, e.g. 3.9 becomes 3 and -1.5 becomes -1.
                trace[i] = (int)(dblArray[i]);
            }

        }
        #endregion

        #region Event Delegate { PagingUpdateDel/TraceUpdateDel }

        /// <summary>
        /// delegate of on paging update action
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private delegate void PagingUpdateDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);

        #endregion  // end of Event Delegate { PagingUpdateDel/TraceUpdateDel }

    }
}
