/*
 * Shows per-slot modulation metrics as a ResultControl that hosts one metrics display child, fills
 * it from named parameters in the shared data dictionary, and formats those values into labels and
 * numbers. The constructor builds the child with placeholder values and then resolves every
 * parameter handle once. OnResultsUpdated later reads the current values, turns channel type, slot
 * state, modulation scheme, power unit, slot number and code-channel positions into display form,
 * and refreshes the child. A dirty-marker flag is watched through the events registered in
 * InitializeEvents and is applied once more on Activate to toggle the child's marker. Dispose
 * releases the child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;

using Agilent.SA.Utils;
using Agilent.Sa.Colors;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Vsa;
using Agilent.Sa.Vsa;
using Agilent.SA.VsaSpectrogram;
using Agilent.SA.Vsa.Bindings;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// A result view wrapping a single RhoCdma1xev1SlotMetrics child that fills its area. The child
    /// is also handed to the base as DefaultMetrics and exposed through the internal property at
    /// the end.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xev1SlotMetricsControl : ResultControl
    {
        // holds the reference to the metrics display
        private RhoCdma1xev1SlotMetrics m_RhoCdma1xevResultDisplay;

        // DataObject references (Keysight.SA.Data.dll)
        IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// Parameter handles resolved once in SetParentMeas and read on each OnResultsUpdated. Each
        /// Level, Index and Axis triple is combined into one location string per code channel.
        /// </summary>
        IIntParameter m_TimeSlot;
        IIntParameter m_MeasOffset;
        IEnumParameter m_MeasCh;
        IEnumParameter m_MacPosition;
        IDoubleParameter m_Rho;
        IDoubleParameter m_RmsEVM;
        IDoubleParameter m_PeakEVM;
        IDoubleParameter m_PeakCDE;
        IIntParameter m_PeakCDELength;
        IIntParameter m_PeakCDEIndex;
        IIntParameter m_PeakCDEAxis;
        IDoubleParameter m_RmsMagError;
        IDoubleParameter m_RmsPhaseError;
        IFrequencyParameter m_RmsFreqError;
        IRelativeAmplitudeParameter m_RmsIqOffset;
        IIntParameter m_NumChPilot;
        IIntParameter m_NumChMac;
        IIntParameter m_NumChData;
        IDoubleParameter m_PilotOffset;
        IBooleanParameter m_SlotType;
        IIntParameter m_ModFormat;
        IIntParameter m_PreambleLength;
        IIntParameter m_MACIndex;
        IDoubleParameter m_MaxMACInactiveChPower;
        IIntParameter m_MaxMACInactCodeLevel;
        IIntParameter m_MaxMACInactCodeIndex;
        IIntParameter m_MaxMACInactAxis;
        IDoubleParameter m_MaxDataActiveChPower;
        IIntParameter m_MaxDataActCodeLevel;
        IIntParameter m_MaxDataActCodeIndex;
        IIntParameter m_MaxDataActAxis;
        IDoubleParameter m_MinDataActiveChPower;
        IIntParameter m_MinDataActCodeLevel;
        IIntParameter m_MinDataActCodeIndex;
        IIntParameter m_MinDataActAxis;
        /// <summary>
        /// The same dictionary passed to the base, kept so InitializeComponent, SetParentMeas and
        /// OnResultsUpdated can build the child and look up parameters.
        /// </summary>
        IDataDictionary _data;


        public RhoCdma1xev1SlotMetricsControl(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            // _data must be stored before InitializeComponent, which constructs the child display
            // from it. DefaultMetrics is assigned last because the child only exists after
            // InitializeComponent.
            _data = data;
            InitializeComponent();
            SetParentMeas();
            DefaultMetrics = m_RhoCdma1xevResultDisplay;
        }

        private void SetParentMeas()
        {
            // Each handle is fetched by its exact key string, spaces included. OnResultsUpdated
            // reads these handles' Value directly and does no lookup of its own for them.
            m_TimeSlot = _data.SafeGet<IIntParameter>(" FirstSlotNum ");
            m_MeasOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_MeasCh = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
            m_MacPosition = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_MacPosition");
            m_Rho = _data.SafeGet < IDoubleParameter>(" SlotRho_disp ");
            m_RmsEVM = _data.SafeGet<IDoubleParameter>(" SlotEvmRms_disp ");
            m_PeakEVM = _data.SafeGet<IDoubleParameter>(" SlotEvmPeak_disp ");
            m_PeakCDE = _data.SafeGet<IDoubleParameter>(" SlotPkCDE_disp ");
            m_PeakCDELength = _data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_disp ");
            m_PeakCDEIndex = _data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_disp ");
            m_PeakCDEAxis = _data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_disp ");
            m_RmsMagError = _data.SafeGet<IDoubleParameter>(" SlotMagError_disp ");
            m_RmsPhaseError = _data.SafeGet<IDoubleParameter>(" SlotPhaseError_disp ");
            m_RmsFreqError = _data.SafeGet<IFrequencyParameter>(" SlotFrequencyError_disp ");
            m_RmsIqOffset = _data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_disp ");
            m_NumChPilot = _data.SafeGet<IIntParameter>(" SlotNumActiveCh_pilot ");
            m_NumChMac = _data.SafeGet<IIntParameter>(" SlotNumActiveCh_MAC ");
            m_NumChData = _data.SafeGet<IIntParameter>(" SlotNumActiveCh_data ");
            m_PilotOffset = _data.SafeGet<IDoubleParameter>(" SlotTimeOffset_disp ");
            m_SlotType = _data.SafeGet<IBooleanParameter>("SlotActiveState");
            m_ModFormat = _data.SafeGet<IIntParameter>(" SlotModScheme_data ");
            m_PreambleLength = _data.SafeGet<IIntParameter>(" SlotPreambleLength ");
            m_MACIndex = _data.SafeGet<IIntParameter>(" SlotPreambleIndex ");
            m_MaxMACInactiveChPower = _data.SafeGet<IDoubleParameter>(" SlotMaxMacInactivePower ");
            m_MaxMACInactCodeLevel = _data.SafeGet<IIntParameter>(" SlotMaxMacInactiveLevel ");
            m_MaxMACInactCodeIndex = _data.SafeGet<IIntParameter>(" SlotMaxMacInactiveIndex ");
            m_MaxMACInactAxis = _data.SafeGet<IIntParameter>(" SlotMaxMacInactiveAxis ");
            m_MaxDataActiveChPower = _data.SafeGet<IDoubleParameter>(" SlotMaxDataActivePower ");
            m_MaxDataActCodeLevel = _data.SafeGet<IIntParameter>(" SlotMaxDataActiveLevel ");
            m_MaxDataActCodeIndex = _data.SafeGet<IIntParameter>(" SlotMaxDataActiveIndex ");
            m_MaxDataActAxis = _data.SafeGet<IIntParameter>(" SlotMaxDataActiveAxis ");
            m_MinDataActiveChPower = _data.SafeGet<IDoubleParameter>(" SlotMinDataActivePower ");
            m_MinDataActCodeLevel = _data.SafeGet<IIntParameter>(" SlotMinDataActiveLevel ");
            m_MinDataActCodeIndex = _data.SafeGet<IIntParameter>(" SlotMinDataActiveIndex ");
            m_MinDataActAxis = _data.SafeGet<IIntParameter>(" SlotMinDataActiveAxis ");
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }


        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Subscribes to DirtyMarker changes through the base's connection manager;
            // UnInitializeEvents removes the same subscription.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        /// <summary>
        /// Calling the handler directly after base.Activate syncs the marker's visibility with the
        /// flag's current value, even if the flag has not changed and so raises no event.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            // do one-time force of event
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // if we got disposed, dispose all our children
            if (disposing)
            {
                // The child is disposed and the field cleared only on explicit disposal; the null
                // check stops a second Dispose from touching it again.
                if (m_RhoCdma1xevResultDisplay != null)
                {
                    m_RhoCdma1xevResultDisplay.Dispose();
                    m_RhoCdma1xevResultDisplay = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. The placeholders set here (NegativeInfinity for measured doubles,
        /// -1 for counts, empty text for labels) stay on the child until the first OnResultsUpdated
        /// overwrites them. The final SetChildIndex calls leave _border at index 0, in front of the
        /// display in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new Agilent.SA.Measurements.RhoCdma1xev.RhoCdma1xev1SlotMetrics(_data);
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
            this.m_RhoCdma1xevResultDisplay.MeasChType = "";
            this.m_RhoCdma1xevResultDisplay.SlotType = "";
            this.m_RhoCdma1xevResultDisplay.ModFormat = "";
            this.m_RhoCdma1xevResultDisplay.Rho = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.RmsEVM = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.PeakEVM = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.PeakCDE.Value = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.RmsMagError = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.RmsPhaseError = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.RmsFreqError = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.RmsIqOffset = double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.PilotOffset = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.NumChPilot = -1;
            this.m_RhoCdma1xevResultDisplay.NumChMac = -1;
            this.m_RhoCdma1xevResultDisplay.NumChData = -1;
            this.m_RhoCdma1xevResultDisplay.PreambleLength = -1;
            this.m_RhoCdma1xevResultDisplay.MACIndex = -1;
            this.m_RhoCdma1xevResultDisplay.MaxMACInactiveChPower.Value = Double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.MaxDataActiveChPower.Value = double.NegativeInfinity;
            this.m_RhoCdma1xevResultDisplay.MinDataActiveChPower.Value = Double.NegativeInfinity;
            // 
            // RhoCdma1xev1SlotMetricsControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xev1SlotMetricsControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// called when our scpi has completed
        /// </summary>
        public void OnResultsUpdated()
        {
            // Maps the display channel selection to the label text, and for MAC also adds the
            // half-slot position. A MacPosition other than Full, FirstHalf or LastHalf leaves the
            // previous MeasChType text unchanged, and any unlisted channel value shows "---".
            switch ((DisplayChTypeEnum)m_MeasCh.Value)
            {
                case DisplayChTypeEnum.Pilot:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Pilot";
                    break;
                case DisplayChTypeEnum.MAC:
                    if ((Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.Full)
                    {
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(Full)";
                    }
                    else if ((Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.FirstHalf)
                    {
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(1st)";
                    }
                    else if ((Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value == Enum_RhoCdma1xev_Meas_MacPosition.LastHalf)
                    {
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(2nd)";
                    }
                    break;
                case DisplayChTypeEnum.Data:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Data";
                    break;
                case DisplayChTypeEnum.Preamble:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Preamble";
                    break;
                case DisplayChTypeEnum.Overall1:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Overall1";
                    break;
                case DisplayChTypeEnum.Overall2:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Overall2";
                    break;
                default:
                    m_RhoCdma1xevResultDisplay.MeasChType = "---";
                    break;
            }

            // A true SlotActiveState labels the slot Active; false labels it Idle.
            if ((bool)m_SlotType.Value == true)
            {
                m_RhoCdma1xevResultDisplay.SlotType = "Active";
            }
            else
            {
                m_RhoCdma1xevResultDisplay.SlotType = "Idle";
            }

            // Maps the integer modulation code from the results: 1 gives QPSK, 2 gives 8PSK, 3
            // gives 16QAM and 4 gives 64QAM; any other value shows "---".
            switch ((int)m_ModFormat.Value)
            {
                case 1:
                    m_RhoCdma1xevResultDisplay.ModFormat = "QPSK";
                    break;
                case 2:
                    m_RhoCdma1xevResultDisplay.ModFormat = "8PSK";
                    break;
                case 3:
                    m_RhoCdma1xevResultDisplay.ModFormat = "16QAM";
                    break;
                case 4:
                    m_RhoCdma1xevResultDisplay.ModFormat = "64QAM";
                    break;
                default:
                    m_RhoCdma1xevResultDisplay.ModFormat = "---";
                    break;
            }
            // Unit text shared by PeakCDE and the three channel-power readouts. It starts as mW,
            // and each independent check replaces it when Meas Type matches: AbsPowerDBM gives
            // dBm, AbsPowerDB gives dB, RawPower clears it, and any unmatched type keeps mW. Meas
            // Type is looked up on every call instead of being cached with the other handles.
            string rcdma1xevResultDisplayUnit = "mW";
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            if ((Enum_RhoCdma1xev_Meas_MeasType)measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsPower)
            {
                rcdma1xevResultDisplayUnit = "mW";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsPowerDBM)
            {
                rcdma1xevResultDisplayUnit = "dBm";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)measType.Value == Enum_RhoCdma1xev_Meas_MeasType.RawPower)
            {
                rcdma1xevResultDisplayUnit = "";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)measType.Value == Enum_RhoCdma1xev_Meas_MeasType.AbsPowerDB)
            {
                rcdma1xevResultDisplayUnit = "dB";
            }

            // The slot number is the first slot plus the measurement offset, wrapped into 0..15 by
            // Module. For example, 10 + 9 = 19 gives 3, while a negative sum yields int.MinValue.
            int SlotNumber = Module((int)m_TimeSlot.Value + (int)m_MeasOffset.Value, 16);
            m_RhoCdma1xevResultDisplay.TimeSlot = SlotNumber;
            m_RhoCdma1xevResultDisplay.PilotOffset = (double)m_PilotOffset.Value;
            m_RhoCdma1xevResultDisplay.Rho = (double)m_Rho.Value;
            m_RhoCdma1xevResultDisplay.RmsEVM = (double)m_RmsEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakEVM = (double)m_PeakEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakCDE.Value = (double)m_PeakCDE.Value;
            m_RhoCdma1xevResultDisplay.PeakCDE.Unit = rcdma1xevResultDisplayUnit;
            m_RhoCdma1xevResultDisplay.RmsMagError = (double)m_RmsMagError.Value;
            m_RhoCdma1xevResultDisplay.RmsPhaseError = (double)m_RmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.RmsFreqError = (double)m_RmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.RmsIqOffset = (double)m_RmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.NumChPilot = (int)m_NumChPilot.Value;
            m_RhoCdma1xevResultDisplay.NumChMac = (int)m_NumChMac.Value;
            m_RhoCdma1xevResultDisplay.NumChData = (int)m_NumChData.Value;
            m_RhoCdma1xevResultDisplay.PreambleLength = (int)m_PreambleLength.Value;
            m_RhoCdma1xevResultDisplay.MACIndex = (int)m_MACIndex.Value;
            m_RhoCdma1xevResultDisplay.MaxMACInactiveChPower.Value = (double)m_MaxMACInactiveChPower.Value;
            m_RhoCdma1xevResultDisplay.MaxMACInactiveChPower.Unit = rcdma1xevResultDisplayUnit;
            m_RhoCdma1xevResultDisplay.MaxDataActiveChPower.Value = (double)m_MaxDataActiveChPower.Value;
            m_RhoCdma1xevResultDisplay.MaxDataActiveChPower.Unit = rcdma1xevResultDisplayUnit;
            m_RhoCdma1xevResultDisplay.MinDataActiveChPower.Value = (double)m_MinDataActiveChPower.Value;
            m_RhoCdma1xevResultDisplay.MinDataActiveChPower.Unit = rcdma1xevResultDisplayUnit;

            // Each code-channel location is built from its level, index and axis. Mind the
            // argument order: the index goes into the parameter named code and the level into the
            // one named length.
            int code = (int)m_PeakCDELength.Value;
            int index = (int)m_PeakCDEIndex.Value;
            int axis = (int)m_PeakCDEAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakCDELocation = SetCodeChannelPos(index, code, axis);

            code = (int)m_MaxMACInactCodeLevel.Value;
            index = (int)m_MaxMACInactCodeIndex.Value;
            axis = (int)m_MaxMACInactAxis.Value;
            m_RhoCdma1xevResultDisplay.MaxMACInactChLocation = SetCodeChannelPos(index, code, axis);

            code = (int)m_MaxDataActCodeLevel.Value;
            index = (int)m_MaxDataActCodeIndex.Value;
            axis = (int)m_MaxDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.MaxDataActChLocation = SetCodeChannelPos(index, code, axis);

            code = (int)m_MinDataActCodeLevel.Value;
            index = (int)m_MinDataActCodeIndex.Value;
            axis = (int)m_MinDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.MinDataActChLocation = SetCodeChannelPos(index, code, axis);

            // Refresh comes after every property is set, so the forced repaint shows one
            // consistent set of results.
            m_RhoCdma1xevResultDisplay.Refresh();
        }
        /// <summary>
        /// Builds "W&lt;level&gt;(&lt;index&gt;): &lt;I|Q&gt;"; for example, index 5, level 4 and
        /// axis 1 give "W4(5): Q". int.MinValue in level or index prints "---" in its place. When
        /// the index is int.MinValue the ")" is kept but ": " is dropped, as in "W4(---)I", and an
        /// axis other than 0 or 1 prints "---".
        /// </summary>
        private string SetCodeChannelPos(int code, int length, int axis)
        {
            string result = "";
            result += "W";
            result += (length != int.MinValue) ? length.ToString("F0") : "---";
            result += "(";
            result += (code != int.MinValue) ? code.ToString("F0") + "): " : "---)";
            result += (axis == 0) ? "I" : (axis == 1) ? "Q" : "---";
            return result;
        }
        /// <summary>
        /// Gives the remainder of p by m through repeated subtraction, so the loop runs p/m times.
        /// A negative p returns int.MinValue instead, and that value is passed straight to
        /// TimeSlot.
        /// </summary>
        private int Module(int p, int m)
        {
            if (p < 0) return int.MinValue;
            while (p >= m) p -= m;
            return (p);
        }


        /// <summary>
        /// Applies the DirtyMarker flag to the child's marker visibility inside a delegate passed
        /// to ControlsHelper.SafeBeginInvoke, so the change goes through that helper rather than
        /// running inline. Invalidate(false) repaints the child without invalidating its own child
        /// controls. Activate calls this with a null sender, which the body never reads.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_RhoCdma1xevResultDisplay.Invalidate(false);
            });
        }

        /// <summary>
        /// Internal access to the hosted metrics display; it returns null once the control has been
        /// disposed.
        /// </summary>
        internal RhoCdma1xev1SlotMetrics RhoCdma1xev1SlotMetrics
        {
            get { return m_RhoCdma1xevResultDisplay; }
        }
    }

}
