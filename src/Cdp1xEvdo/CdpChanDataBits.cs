/*
 * Fills a channel-data-and-bits table control from measurement parameters held in a shared data
 * dictionary. Initialize binds the parameters and trace-array slots once. DrawResults then runs
 * once per measurement: for each slot in the measurement interval it works out a MAC index,
 * modulation type, channel type, preamble length and a bit-valid flag, and passes these and the
 * demodulated bit buffers to the table before refreshing it. A dirty-marker flag parameter
 * controls the table's marker visibility; it is hooked in InitializeEvents and applied again in
 * Activate. Paging events are forwarded to the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Profiler;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.MAC.EVDO;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Xsa.Measurement.Shared;


namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// An empty designer category keeps the Visual Studio designer from opening this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    public class CdpChanDataBits : ResultControl
	{
		#region Delegates
		private delegate void PagingUpdateDel(object sender, EventArgs e);
		#endregion

		/// <summary>
		/// The child table that does all drawing; it is created in InitializeComponent and is also
		/// published as DefaultMetrics.
		/// </summary>
		private ChanDataBitsTable m_ChanDataBitsTable;
        /// <summary>
        /// Its value sets whether the table's dirty marker is shown; changes arrive through the
        /// event hooked in InitializeEvents.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

		/// <summary>
		/// Below are all data parameters from hardware, Must initialize them in Initialize() function
		/// List Parameters
		/// </summary>
        private IEnumParameter m_DemodBitFormat;
        /// <summary>
        /// Slot 9 of the trace array. It is copied into m_DemodBitsArray, and its raw doubles are
        /// also read directly when tri-state bits are on.
        /// </summary>
        private IListParameter m_DemodBitsVector;
        private IListParameter m_DemodBitsStartPVector;
        private IListParameter m_DemodBitsLengthVector;

        private IIntParameter m_TimeSlot;
        private IListParameter m_PreambleLength;
        private IListParameter m_MACIndex;
        private IIntParameter m_FrameOffset;

        private IEnumParameter m_BurstType;
        private IEnumParameter m_IQBranch;
        private IListParameter m_ModuType;
        private IListParameter m_ChanType;
        private IIntParameter m_MeasOffSet;
        private IIntParameter m_MeasInterval;
        private IIntParameter m_CodeNum;
        private IBooleanParameter m_IQCombined;
        private IBooleanParameter m_DemodBitTriState;
        private IEnumParameter m_SubType;
        private IEnumParameter m_MacPos;

        /// <summary>
        /// These are reused buffers filled by CopyToBoolArray and CopyToIntArray. They are
        /// reallocated only when the source list length changes, so the table may hold the same
        /// array instances across draws.
        /// </summary>
        private bool[] m_DemodBitsArray;
        private int[] m_DemodBitsStartPArray;
        private int[] m_DemodBitsLengthArray;

        private SAListParameterArray<double> m_traceArray;

        protected IBooleanParameter m_ScreenAnnoOn;

		/// <summary>
		/// This variable is used to access data from hardware.
		/// </summary>
        private IDataDictionary _data;

		/// <summary>
		/// Constructor function
		/// </summary>
		/// <param name="data"> a IDataDictionary object which can be read data from hardware driver </param>
        public CdpChanDataBits(IDataDictionary data)
		{
            // Stored before InitializeComponent because the child table is built from the same
            // dictionary.
            _data = data;

			InitializeComponent();
            // This must follow InitializeComponent, because m_ChanDataBitsTable is still null
            // until that call creates it.
            DefaultMetrics = m_ChanDataBitsTable;
		}

		/// <summary>
		/// Initializes 
		/// </summary>
		public void Initialize()
		{
            // Every parameter and trace slot that DrawResults and the dirty-marker handler read is
            // bound here, so this must run before either is used. ChanBitsCombinedOn and
            // ChanBitsCombinedOff call it right after construction. The trace slots are fixed
            // positions in this one array.
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            m_DemodBitFormat = _data.SafeGet<IEnumParameter>("DemodBitsFormat");
            m_BurstType = _data.SafeGet<IEnumParameter>("ChannelType");
            m_TimeSlot = _data.SafeGet<IIntParameter>("FirstSlotNum");

            m_ModuType = m_traceArray[11];
            m_ChanType = m_traceArray[18];
            m_PreambleLength = m_traceArray[16];
            m_MACIndex = m_traceArray[17];


            m_MeasOffSet = _data.SafeGet<IIntParameter>("MeasOffset");
            m_FrameOffset = _data.SafeGet<IIntParameter>("FrameOffset");
            m_MeasInterval = _data.SafeGet<IIntParameter>("MeasInterval");
            m_CodeNum = _data.SafeGet<IIntParameter>("WalshCodeNum");
            m_IQBranch = _data.SafeGet<IEnumParameter>("IQBranch");
            m_SubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_MacPos = _data.SafeGet<IEnumParameter>("MacPosition");

            m_IQCombined = _data.SafeGet<IBooleanParameter>("IQCombined");
            m_DemodBitTriState = _data.SafeGet<IBooleanParameter>("DemodBitsTriState");
            m_DemodBitsVector = m_traceArray[9];
            m_DemodBitsStartPVector = m_traceArray[12];
            m_DemodBitsLengthVector = m_traceArray[13];
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
		}     
		/// <summary>
		/// Initializes events 
		/// </summary>
		protected override void InitializeEvents()
		{
			base.InitializeEvents();
            // Hooks the dirty-marker flag so later changes update the table. UnInitializeEvents
            // removes the same handler, and both depend on Initialize having set
            // m_dirtyMarkerFlag.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlagValueChanged);
		}
		/// <summary>
		/// UnInitalizes events
		/// </summary>
		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
		}
        protected override void Activate()
        {
            base.Activate();
            // The change event fires only when the value changes, so the handler is called
            // directly to sync marker visibility with the current flag each time the view comes to
            // the front.
            OnDirtyMarkerFlagValueChanged(null, EventArgs.Empty);
        }
		/// <summary>
		/// Called when a different screen (not A-BS-CDP) gains to the front.
		/// </summary>
		protected override void InActivate()
		{
			base.InActivate();
		}
		/// <summary>
		/// Initializes Component
		/// </summary>
		private void InitializeComponent()
		{
            m_ChanDataBitsTable = new ChanDataBitsTable(_data);
            SuspendLayout();
            //
            // _border
            //
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(720, 224);
            //
            // m_ChanDataBitsTable
            //
            m_ChanDataBitsTable.AnnotationOn = true;
            m_ChanDataBitsTable.BackColor = System.Drawing.Color.Black;
            m_ChanDataBitsTable.CausesValidation = false;
            m_ChanDataBitsTable.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            m_ChanDataBitsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            m_ChanDataBitsTable.Location = new System.Drawing.Point(0, 0);
            m_ChanDataBitsTable.MetricsAquaColor = System.Drawing.Color.Aqua;
            m_ChanDataBitsTable.MetricsBackColor = System.Drawing.Color.Black;
            m_ChanDataBitsTable.MetricsRedColor = System.Drawing.Color.Red;
            m_ChanDataBitsTable.MetricsTextColor = System.Drawing.Color.White;
            m_ChanDataBitsTable.MetricsYellowColor = System.Drawing.Color.Yellow;
            m_ChanDataBitsTable.Name = "m_ChanDataBitsTable";
            m_ChanDataBitsTable.Size = new System.Drawing.Size(720, 224);
            m_ChanDataBitsTable.TabIndex = 1;
            //
            // CdpChanDataBits
            //
            Controls.Add(this.m_ChanDataBitsTable);
            Name = "TdCdpResultMetrics3";
            Size = new System.Drawing.Size(720, 224);
            Controls.SetChildIndex(this.m_ChanDataBitsTable, 0);
            Controls.SetChildIndex(this._border, 0);
            ResumeLayout(false);
		}
		/// <summary>
		/// Called when m_PagingType has changed
		/// </summary>
		/// <param name="sender"> source of event </param>
		/// <param name="e"> event arguments </param>
		public void OnPagingUpdate(object sender, EventArgs e)
		{
            // Only a null argument is skipped. The cast itself requires e to be a PagingEventArgs.
            // The paging type is read inside the queued delegate from the captured args.
            PagingEventArgs args = (PagingEventArgs)e;
			if(args != null)
			{
                ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
				{
                    PagingType pagingTypeValue = args.PagingTypeValue;
                    m_ChanDataBitsTable.PagingUpdate(pagingTypeValue);
				});
			}
		}

        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            // The marker update is posted through ControlsHelper.SafeBeginInvoke and not run
            // inline, so the table is changed through the control's invoke path whatever thread
            // raised the event.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                m_ChanDataBitsTable.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_ChanDataBitsTable.Invalidate();
            });
        }

		/// <summary>
		/// Draw measurement results.
		/// </summary>
		public void DrawResults()
		{
            // Maps the burst-type enum to the label text shown on the table. Any value outside the
            // four handled cases shows four dashes.
            if ((BurstType)m_BurstType.Value == BurstType.DATA)
                m_ChanDataBitsTable.BurstType = "Data";
            else if ((BurstType)m_BurstType.Value == BurstType.PILOT)
                m_ChanDataBitsTable.BurstType = "Pilot)";
            else if ((BurstType)m_BurstType.Value == BurstType.MAC)
                m_ChanDataBitsTable.BurstType = "MAC";
            else if ((BurstType)m_BurstType.Value == BurstType.PREAMBLE)
                m_ChanDataBitsTable.BurstType = "Preamble)";
            else
                m_ChanDataBitsTable.BurstType = "----";

            // The displayed first slot is the first slot number offset by the measurement offset.
            // For example, slot 3 with offset 2 shows 5.
            m_ChanDataBitsTable.FirstSlot = m_TimeSlot.Value + m_MeasOffSet.Value;

            // If any per-slot list has fewer than MeasInterval entries, the draw stops here,
            // before anything beyond the burst label and first slot reaches the table. The table
            // then keeps the rest of the previous draw.
            if (m_MACIndex.Value.Length < m_MeasInterval.Value ||
                m_ModuType.Value.Length < m_MeasInterval.Value ||
                m_ChanType.Value.Length < m_MeasInterval.Value ||
                m_PreambleLength.Value.Length < m_MeasInterval.Value || m_DemodBitsStartPVector.Value.Length < m_MeasInterval.Value)
                return;

            // The start and length arrays are indexed per slot below and in SetDemodBits; the bit
            // array holds the flattened bits they point into.
            CopyToBoolArray(m_DemodBitsVector.Value, ref m_DemodBitsArray);
            CopyToIntArray(m_DemodBitsStartPVector.Value, ref m_DemodBitsStartPArray);
            CopyToIntArray(m_DemodBitsLengthVector.Value, ref m_DemodBitsLengthArray);

            bool DispDemodBits;
            int[] MacIndex = new int[m_MeasInterval.Value];
            int[] Modutype = new int[m_MeasInterval.Value];
            int[] ChanType = new int[m_MeasInterval.Value];
            int[] PreambleLength = new int[m_MeasInterval.Value];
            bool[] BitValid = new bool[m_MeasInterval.Value];
            
            // The I/Q branch choice is used both for the MAC index calculation and by the table's
            // bit display.
            bool phaseIsI = (IQBranch)m_IQBranch.Value == IQBranch.Branch_I;
            int subType;
            // Maps the raw sub type to the value CalcMacIndex and the table use: raw 1 becomes 2,
            // raw 2 becomes 3, and anything else becomes 1.
            switch ((int)m_SubType.Value)
            {
                case 1:
                    subType = 2;
                    break;
                case 2:
                    subType = 3;
                    break;
                default:
                    subType = 1;
                    break;
            }
            int macPos = (int)m_MacPos.Value;

            // Computed once outside the loop, because in MAC bursts every slot shows this same
            // index.
            int rMacIndex = CalcMacIndex(subType, m_CodeNum.Value, phaseIsI, macPos);

            // In MAC bursts each slot gets the computed index. In data and preamble bursts each
            // slot takes its own value from the MAC index list. Any other burst type stores -1.
            for (int i = 0; i < m_MeasInterval.Value; i++)  
            {
                if ((BurstType)m_BurstType.Value == BurstType.MAC)
                    MacIndex[i] = rMacIndex;
                else if ((BurstType)m_BurstType.Value == BurstType.DATA || (BurstType)m_BurstType.Value == BurstType.PREAMBLE)
                    MacIndex[i] = Convert.ToInt32(m_MACIndex.Value[i]);
                else
                    MacIndex[i] = -1;
                Modutype[i] = Convert.ToInt32(m_ModuType.Value[i]);
                ChanType[i] = Convert.ToInt32(m_ChanType.Value[i]);
                PreambleLength[i] = Convert.ToInt32(m_PreambleLength.Value[i]);
                // In tri-state mode a slot's bits are valid unless the raw trace value at that
                // slot's start position is -1. The bool buffer cannot carry -1, because
                // CopyToBoolArray turns it into true, so the raw doubles are read here. An empty
                // trace marks every slot invalid.
                if (m_DemodBitTriState.Value)
                {
                    double[] trace = (double[])m_DemodBitsVector.Value.ToArray();
                    if (trace.Length == 0)
                        BitValid[i] = false;
                    else
                    {
                        if (trace[m_DemodBitsStartPArray[i]] == -1.0f)
                            BitValid[i] = false;
                        else
                            BitValid[i] = true;
                    }
                }
                else
                    BitValid[i] = true;
            }

            m_ChanDataBitsTable.MACIndex = MacIndex;
            m_ChanDataBitsTable.ChanType = ChanType;
            m_ChanDataBitsTable.Modutype = Modutype;
            m_ChanDataBitsTable.PreambleLength = PreambleLength;
            m_ChanDataBitsTable.FrameOffset = m_FrameOffset.Value;
            m_ChanDataBitsTable.Subtype = subType;

            // Data bursts follow the user's format, and the flag is true only for OCTALS. Every
            // other burst type forces the flag true and also writes OCTALS back into the format
            // parameter, which changes the shared setting.
            if ((BurstType)m_BurstType.Value == BurstType.DATA)
            {
                if ((DemodBitsFormatType)m_DemodBitFormat.Value == DemodBitsFormatType.OCTALS)
                    DispDemodBits = true;
                else
                    DispDemodBits = false;
            }
            else
            {
                DispDemodBits = true;
                m_DemodBitFormat.Value = DemodBitsFormatType.OCTALS;
            }
            // The slot count passed in is MeasInterval, taken from the BitValid length. Refresh
            // then redraws immediately with all the new values.
            m_ChanDataBitsTable.SetDemodBits(m_DemodBitsArray, m_DemodBitsStartPArray, m_DemodBitsLengthArray, BitValid.Length, DispDemodBits, BitValid, phaseIsI);

            m_ChanDataBitsTable.Refresh();
		}
        /// <summary>
        /// Any nonzero value becomes true, so -1, 1 and 0.5 all map to true and only 0 maps to
        /// false. The ref buffer is replaced only when it is null or has a different length.
        /// </summary>
        private void CopyToBoolArray(ListValue listValueTrace, ref bool[] trace)
        {
            int length = listValueTrace.Length;
            double[] tempTrace = (double[])listValueTrace.ToArray();

            if (trace == null || trace.Length != length)
                trace = new bool[length];
            for (int i = 0; i < length; i++)
            {
                if (tempTrace[i] != 0.0f)
                    trace[i] = true;
                else
                    trace[i] = false;
            }
        }
        /// <summary>
        /// Casting truncates toward zero, so 3.7 becomes 3 and -1.5 becomes -1. The buffer is
        /// reused under the same rule as CopyToBoolArray.
        /// </summary>
        private void CopyToIntArray(ListValue listValueTrace, ref int[] trace)
        {
            int length = listValueTrace.Length;
            double[] tempTrace = (double[])listValueTrace.ToArray();

            if (trace == null || trace.Length != length)
                trace = new int[length];
            for (int i = 0; i < length; i++)
            {
                trace[i] = (int)tempTrace[i];
            }
        }

        /// <summary>
        /// Turns a Walsh code number into a MAC index based on the mapped sub type, the I/Q branch
        /// and the MAC position. A result of -1 means no index.
        /// </summary>
        private int CalcMacIndex(int subType, int codeIndex, bool phaseIsI, int macPos)
        {
            int macIndex = -1;
            if (subType < 2)
            {
                if (codeIndex < 32)
                {
                    if (phaseIsI)
                        macIndex = codeIndex * 2;
                    else
                        macIndex = -1;
                }
                else
                {
                    if (phaseIsI)
                        macIndex = -1;
                    else
                        macIndex = codeIndex * 2 - 64 + 1;
                }
            }
            else if (subType == 2)
            {
                // For mapped sub type 2 both branches use four code bands: below 32 gives 2c,
                // below 64 gives 2c-63, below 96 gives 2c-64, and anything else gives 2c-127. For
                // example, code 70 gives 76 and code 100 gives 73.
                if (codeIndex < 32)
                {
                    macIndex = codeIndex * 2;
                }
                else if (codeIndex < 64)
                {
                    macIndex = codeIndex * 2 - 64 + 1;
                }
                else if (codeIndex < 96)
                {
                    macIndex = codeIndex * 2 - 64;
                }
                else
                {
                    macIndex = codeIndex * 2 - 128 + 1;
                }
            }
            else if (macPos == 0)
            {
                // For MAC position 0 the same four bands apply, but codes of 128 and above keep
                // -1.
                if (codeIndex < 32)
                {
                    macIndex = codeIndex * 2;
                }
                else if (codeIndex < 64)
                {
                    macIndex = codeIndex * 2 - 64 + 1;
                }
                else if (codeIndex < 96)
                {
                    macIndex = codeIndex * 2 - 64;
                }
                else if (codeIndex < 128)
                {
                    macIndex = codeIndex * 2 - 128 + 1;
                }
            }
            else
            {
                if (macPos == 1)
                {
                    // This reads the raw sub type again, not the mapped parameter. From
                    // DrawResults this point is reached only with raw 2, so case 2 applies and
                    // adds 128 to the band result. For example, code 40 gives 17 plus 128, which
                    // is 145.
                    switch ((int)m_SubType.Value)
                    {

                        default:
                            if (codeIndex < 32)
                            {
                                macIndex = codeIndex * 2;
                            }
                            else if (codeIndex < 64)
                            {
                                macIndex = codeIndex * 2 - 64 + 1;
                            }
                            else if (codeIndex < 96)
                            {
                                macIndex = codeIndex * 2 - 64;
                            }
                            else if (codeIndex < 128)
                            {
                                macIndex = codeIndex * 2 - 128 + 1;
                            }
                            break;
                        case 2:
                            if (codeIndex < 32)
                            {
                                macIndex = codeIndex * 2 + 128;
                            }
                            else if (codeIndex < 64)
                            {
                                macIndex = codeIndex * 2 - 64 + 1 + 128;
                            }
                            else if (codeIndex < 96)
                            {
                                macIndex = codeIndex * 2 - 64 + 128;
                            }
                            else if (codeIndex < 128)
                            {
                                macIndex = codeIndex * 2 - 128 + 1 + 128;
                            }
                            break;
                    }
                }
                else
                {
                    // For MAC positions other than 0 and 1, raw sub type 2 adds 256 instead. For
                    // example, code 10 gives 20 plus 256, which is 276, and codes of 128 and above
                    // give -1.
                    switch ((int)m_SubType.Value)
                    {
                        default:
                            if (codeIndex < 32)
                            {
                                macIndex = codeIndex * 2;
                            }
                            else if (codeIndex < 64)
                            {
                                macIndex = codeIndex * 2 - 64 + 1;
                            }
                            else if (codeIndex < 96)
                            {
                                macIndex = codeIndex * 2 - 64;
                            }
                            else if (codeIndex < 128)
                            {
                                macIndex = codeIndex * 2 - 128 + 1;
                            }
                            break;
                        case 2:
                            if (codeIndex < 32)
                            {
                                macIndex = codeIndex * 2 + 256;
                            }
                            else if (codeIndex < 64)
                            {
                                macIndex = codeIndex * 2 - 64 + 1 + 256;
                            }
                            else if (codeIndex < 96)
                            {
                                macIndex = codeIndex * 2 - 64 + 256;
                            }
                            else if (codeIndex < 128)
                            {
                                macIndex = codeIndex * 2 - 128 + 1 + 256;
                            }
                            else
                                macIndex = -1;
                            break;
                    }
                }
            }
            return macIndex;
        }
	}
}
