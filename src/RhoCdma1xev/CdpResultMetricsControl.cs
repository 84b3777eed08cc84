/*
 * Shows the code domain power channel list for one slot, reading its inputs from parameters in the
 * shared data dictionary. InitializeParameters binds those parameters and has to run before
 * InitializeEvents subscribes to the dirty-marker flag, whose handler shows or hides the display's
 * dirty marker. OnResultsUpdated works out the shown slot from the first slot and measurement
 * offset modulo 16, picks unit text from the measurement type, splits the flat active-channel list
 * into seven per-channel columns and passes them to the display. Paging requests are handed on to
 * the display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Instruments.PhysicalLayer;
using Agilent.SA.Measurements.RhoCdma1xev;
using Keysight.SA.Data;
using Agilent.SA.Application.Context;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using System.Drawing;
using Keysight.SA.Presentation;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Result control showing the code domain power channel list.
    /// </summary>
    [DesignerCategory("")]
    public class CdpResultMetricsControl : ResultControl
    {
        /// <summary>
        /// Child list display that fills the control and receives all results and paging requests.
        /// </summary>
        private RhoCdpResultListDisplay m_CdpResultDisplay;

        //IParameters
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Bound only by InitializeParameters; each field stays null until that call.
        /// </summary>
        private IDoubleParameter m_TotalPower;
        private IIntParameter m_ActChNum;
        private IIntParameter m_TimeSlot;
        private IIntParameter m_MeasOffset;
        private IOnOffParameter m_multiChannelEstimator;
        private IListParameter m_ActiveChannelList;

        /// <summary>
        /// Flat active-channel list copied from m_ActiveChannelList; the other seven arrays hold
        /// one column each and are reused while the channel count stays the same.
        /// </summary>
        private double[] m_ChannelListArray;
        private double[] m_ChannelListCodeLevelArray;
        private double[] m_ChannelListCodeIndexArray;
        private double[] m_ChannelListCodeAxisArray;
        private double[] m_ChannelListCdpInDbArray;
        private double[] m_ChannelListCdeInDbArray;
        private double[] m_ChannelListTimingInNsArray;
        private double[] m_ChannelListPhaseInRadArray;

        private IDataDictionary _data;

        /// <summary>
        /// Constructor
        /// </summary>
        public CdpResultMetricsControl(IDataDictionary data) : base(data)
        {
            _data = data;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // set the default metrics
            DefaultMetrics = m_CdpResultDisplay;
        }

        /// <summary>
        /// Looks up each parameter by name in the shared dictionary; the view calls this right
        /// after construction.
        /// </summary>
        public void InitializeParameters()
        {
            m_TotalPower = _data.SafeGet<IDoubleParameter>("SlotTotalPower");
            m_TimeSlot = _data.SafeGet<IIntParameter>(" FirstSlotNum ");
            m_ActChNum = _data.SafeGet<IIntParameter>("SlotActiveChannelNum_disp");
            m_ActiveChannelList = _data.SafeGet<IListParameter>("ActCh_disp");
            m_MeasOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_multiChannelEstimator = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Meas_Multi Channel Estimator");
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Relies on InitializeParameters having already set m_dirtyMarkerFlag, because that flag
        /// is the one subscribed here.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();



            EventConnectionManager.Add( m_dirtyMarkerFlag,  OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove( m_dirtyMarkerFlag);

        }

        /// <summary>
        /// Applies the flag's current value on activation, since no change event may fire while the
        /// control is shown.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }
        /// <summary>
        /// Initialize Control
        /// </summary>
        private void InitializeComponent()
        {
            m_CdpResultDisplay = new RhoCdpResultListDisplay(_data);
            SuspendLayout();
            // 
            // border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(800, 320);
            // 
            // m_CdpResultDisplay
            // 
            this.m_CdpResultDisplay.AnnotationOn = true;
            this.m_CdpResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_CdpResultDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CdpResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CdpResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_CdpResultDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_CdpResultDisplay.MetricsBackColor = System.Drawing.Color.Black;
            this.m_CdpResultDisplay.MetricsRedColor = System.Drawing.Color.Red;
            this.m_CdpResultDisplay.MetricsTextColor = System.Drawing.Color.White;
            this.m_CdpResultDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_CdpResultDisplay.Name = "m_CdpResultDisplay";
            this.m_CdpResultDisplay.Size = new System.Drawing.Size(800, 320);
            this.m_CdpResultDisplay.TabIndex = 1;
            //
            // CdpResultMetricsControl
            // 
            this.BackColor = Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_CdpResultDisplay);
            this.Name = "CdpResultMetricsControl";
            this.Size = new System.Drawing.Size(800, 320);
            this.Controls.SetChildIndex(this.m_CdpResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Reads the bound parameters, so InitializeParameters must have run first.
        /// </summary>
        public void OnResultsUpdated()
        {
            // Shown slot is the sum wrapped into 0 to 15, e.g. first slot 14 plus offset 5 gives
            // 19, shown as 3.
            int TimeSlotOffset = Module(m_TimeSlot.Value + m_MeasOffset.Value, 16);
            m_CdpResultDisplay.TimeSlot = TimeSlotOffset;
            m_CdpResultDisplay.TotalPower = m_TotalPower.Value;
            m_CdpResultDisplay.NumberOfActiveChannel = m_ActChNum.Value;
            // "(W)" stays when the measurement type matches none of the four cases; Absolute gives
            // an empty unit.
            string unitText = "(W)";
            var measureType = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            if (measureType.Value == Enum_RhoCdma1xev_Meas_MeasType.Power)
            {
                unitText = "(W)";
            }
            if (measureType.Value == Enum_RhoCdma1xev_Meas_MeasType.Dbm)
            {
                unitText = "(dBm)";
            }
            if (measureType.Value == Enum_RhoCdma1xev_Meas_MeasType.Absolute)
            {
                unitText = "";
            }
            if (measureType.Value == Enum_RhoCdma1xev_Meas_MeasType.Relative)
            {
                unitText = "(dB)";
            }
            // The same unit text is used for both the CDP and CDE columns.
            m_CdpResultDisplay.CdpUnit = unitText;
            m_CdpResultDisplay.CdeUnit = unitText;

            // Each channel takes seven consecutive values: code level, code index, code axis, CDP,
            // CDE, timing and phase.
            WcdmaCommonUtil.CopyToArray(m_ActiveChannelList.Value, ref m_ChannelListArray);
            // Fewer values than one full record, or a NaN first value, clears the list and returns
            // before the estimator flag or any columns are touched.
            if (m_ChannelListArray.Length < 7 || double.IsNaN(m_ChannelListArray[0]))
            {
                m_CdpResultDisplay.ClearList();
                m_CdpResultDisplay.Refresh();
                return;
            }

            if (m_multiChannelEstimator.Value == OnOffValue.ON)
            {
                m_CdpResultDisplay.MultiChEst = true;
            }
            else
            {
                m_CdpResultDisplay.MultiChEst = false;
            }

            // Integer division drops any trailing partial record, e.g. 20 values give 2 channels
            // and the last 6 are ignored.
            int actChannelNumber = m_ChannelListArray.Length / 7;


            // Each column is reallocated only when the channel count changes, so repeated updates
            // with the same count reuse the arrays.
            if (m_ChannelListCodeLevelArray == null || m_ChannelListCodeLevelArray.Length != actChannelNumber)
            {
                m_ChannelListCodeLevelArray = new double[actChannelNumber];
            }

            if (m_ChannelListCodeIndexArray == null || m_ChannelListCodeIndexArray.Length != actChannelNumber)
            {
                m_ChannelListCodeIndexArray = new double[actChannelNumber];
            }

            if (m_ChannelListCodeAxisArray == null || m_ChannelListCodeAxisArray.Length != actChannelNumber)
            {
                m_ChannelListCodeAxisArray = new double[actChannelNumber];
            }

            if (m_ChannelListCdpInDbArray == null || m_ChannelListCdpInDbArray.Length != actChannelNumber)
            {
                m_ChannelListCdpInDbArray = new double[actChannelNumber];
            }

            if (m_ChannelListCdeInDbArray == null || m_ChannelListCdeInDbArray.Length != actChannelNumber)
            {
                m_ChannelListCdeInDbArray = new double[actChannelNumber];
            }

            if (m_ChannelListTimingInNsArray == null || m_ChannelListTimingInNsArray.Length != actChannelNumber)
            {
                m_ChannelListTimingInNsArray = new double[actChannelNumber];
            }

            if (m_ChannelListPhaseInRadArray == null || m_ChannelListPhaseInRadArray.Length != actChannelNumber)
            {
                m_ChannelListPhaseInRadArray = new double[actChannelNumber];
            }

            // Channel i starts at index i*7, e.g. channel 2 reads values 14 to 20.
            for (var i = 0; i < actChannelNumber; i++)
            {
                m_ChannelListCodeLevelArray[i] = m_ChannelListArray[i * 7];
                m_ChannelListCodeIndexArray[i] = m_ChannelListArray[i * 7 + 1];
                m_ChannelListCodeAxisArray[i] = m_ChannelListArray[i * 7 + 2];
                m_ChannelListCdpInDbArray[i] = m_ChannelListArray[i * 7 + 3];
                m_ChannelListCdeInDbArray[i] = m_ChannelListArray[i * 7 + 4];
                m_ChannelListTimingInNsArray[i] = m_ChannelListArray[i * 7 + 5];
                m_ChannelListPhaseInRadArray[i] = m_ChannelListArray[i * 7 + 6];
            }
            // Columns are passed in record order and each has one entry per channel.
            m_CdpResultDisplay.SetChannelList(m_ChannelListCodeLevelArray,
                                              m_ChannelListCodeIndexArray,
                                              m_ChannelListCodeAxisArray, 
                                              m_ChannelListCdpInDbArray,
                                              m_ChannelListCdeInDbArray,
                                              m_ChannelListTimingInNsArray,
                                              m_ChannelListPhaseInRadArray);

            m_CdpResultDisplay.Refresh();
            
            

        }

        /// <summary>
        /// Returns p reduced by repeated subtraction of m, e.g. Module(35, 16) gives 3; any
        /// negative p returns int.MinValue.
        /// </summary>
        int Module(int p, int m)
        {

            if (p < 0) return int.MinValue;

            while (p >= m)
            {
                p = p - m;
            }

            return p;
        }

        /// <summary>
        /// The paging update event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPagingUpdate(object sender, EventArgs e)
        {
            // A null argument casts to null and returns without queuing any work.
            var localEventArgs = (PagingEventArgs)e;

            if (localEventArgs == null)
            {
                return;
            }
            // The paging type is read and applied to the display inside the call queued through
            // SafeBeginInvoke.
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                PagingEventArgs.PagingType paginType = localEventArgs.PagingTypeValue;
                m_CdpResultDisplay.PagingUpdate(paginType);
            }));
        }

        /// <summary>
        /// Runs both on flag changes and from Activate with a null sender; the sender is not used.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {

            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                // Sets marker visibility from the flag, then invalidates the display without its
                // child controls so the change is painted.
                this.m_CdpResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.m_CdpResultDisplay.Invalidate(false);
            }));

        }
    }
}
