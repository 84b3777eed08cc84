/*
 * Shows per-slot measurement results as text in a child result display. The constructor looks up
 * all parameters in the shared data dictionary once. OnResultsUpdated then copies their current
 * values into the display, picks a channel-type label, a peak CDE unit and a code-axis label, and
 * redraws. The display is built with zeroed values in InitializeComponent and becomes
 * DefaultMetrics. A DirtyMarker boolean parameter controls the visibility of the display's dirty
 * marker: its handler is wired in InitializeEvents, removed in UnInitializeEvents, and also called
 * once in Activate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Utils;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Infrastructure;
using Agilent.SA.Common.Presentation;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevResultMetrics1 : ResultControl
    {
        /// <summary>
        /// Shared dictionary from which every parameter below is fetched by key.
        /// </summary>
        IDataDictionary _data;

        //Local Refs for MOs
        IBooleanParameter m_dirtyMarkerFlag;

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

        private RhoCdma1xevResultDisplay1 m_RhoCdma1xevResultDisplay;

        /// <summary>
        /// Consructor
        /// </summary>
        public RhoCdma1xevResultMetrics1(IDataDictionary data)
            : base(data)
        {
            _data = data;
            // Runs before the lookups and before the DefaultMetrics assignment, so
            // m_RhoCdma1xevResultDisplay already exists when it is handed over.
            InitializeComponent();
            // Keys are passed exactly as written, surrounding spaces included.
            m_TimeSlot = _data.SafeGet<IIntParameter>(" FirstSlotNum ");
            m_MeasOffset = _data.SafeGet <IIntParameter>("RhoCdma1xev_Meas_Meas Offset");
            m_MeasCh = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
            m_MacPosition = _data.SafeGet <IEnumParameter>("RhoCdma1xev_Meas_MacPosition");

            m_Rho = _data.SafeGet<IDoubleParameter>(" SlotRho_disp ");
            m_RmsEVM = _data.SafeGet<IDoubleParameter>(" SlotEvmRms_disp ");
            m_PeakEVM = _data.SafeGet<IDoubleParameter>(" SlotEvmPeak_disp ");
            m_PeakCDE = _data.SafeGet<IDoubleParameter>(" SlotPkCDE_disp ");
            m_PeakCDELength = _data.SafeGet<IIntParameter>(" SlotPkCDECodeLevel_disp ");
            m_PeakCDEIndex = _data.SafeGet<IIntParameter>(" SlotPkCDECodeIndex_disp ");
            m_PeakCDEAxis = _data.SafeGet<IIntParameter>(" SlotPkCDECodeAxis_disp ");
            m_RmsMagError = _data.SafeGet<IDoubleParameter>(" SlotMagError_disp ");
            m_RmsPhaseError = _data.SafeGet<IDoubleParameter>(" SlotPhaseError_disp ");

            m_RmsFreqError = _data.SafeGet < IFrequencyParameter>(" SlotFrequencyError_disp ");
            m_RmsIqOffset = _data.SafeGet<IRelativeAmplitudeParameter>(" SlotIqOffset_disp ");
            m_NumChPilot = _data.SafeGet<IIntParameter>(" SlotNumActiveCh_pilot ");
            m_NumChMac = _data.SafeGet <IIntParameter>(" SlotNumActiveCh_MAC ");
            m_NumChData = _data.SafeGet<IIntParameter>(" SlotNumActiveCh_data ");
            m_PilotOffset = _data.SafeGet<IDoubleParameter>(" SlotTimeOffset_disp ");

            // Read in OnDirtyMarkerFlag_ValueChanged to show or hide the display's dirty marker.
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");

            DefaultMetrics = m_RhoCdma1xevResultDisplay;

        }

        /// <summary>
        /// Disposes component and children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The child display is disposed only on the disposing path and then nulled, so a
            // second call skips it.
            if (disposing)
            {
                // Dispose of children here.
                if (m_RhoCdma1xevResultDisplay != null)
                {
                    m_RhoCdma1xevResultDisplay.Dispose();
                    this.m_RhoCdma1xevResultDisplay = null;
                }
            }
            base.Dispose(disposing);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // Subscribes the handler to the DirtyMarker parameter; UnInitializeEvents removes it
            // by the same parameter.
            EventConnectionManager.Add((IParameter)m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            
            EventConnectionManager.Remove((IParameter)m_dirtyMarkerFlag);
        }

        protected override void Activate()
        {
            base.Activate();

            // Calls the handler directly, so the marker matches the current flag as soon as the
            // control activates, not only after the next change.
            this.OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Builds the child display to fill this 840x616 control, on black, with zeroed values and
        /// an empty channel label until the first OnResultsUpdated. The two SetChildIndex calls
        /// leave _border at index 0, in front of the display in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new RhoCdma1xevResultDisplay1(_data);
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
            this.m_RhoCdma1xevResultDisplay.Rho = 0.0;
            this.m_RhoCdma1xevResultDisplay.RmsEVM = 0.0;
            this.m_RhoCdma1xevResultDisplay.PeakEVM = 0.0;
            this.m_RhoCdma1xevResultDisplay.PeakCDE.Value = 0.0;
            this.m_RhoCdma1xevResultDisplay.RmsMagError = 0.0;
            this.m_RhoCdma1xevResultDisplay.RmsPhaseError = 0.0;
            this.m_RhoCdma1xevResultDisplay.RmsFreqError = 0.0;
            this.m_RhoCdma1xevResultDisplay.RmsIqOffset = 0.0;
            this.m_RhoCdma1xevResultDisplay.PilotOffset = 0.0;
            this.m_RhoCdma1xevResultDisplay.NumChPilot = 0.0;
            this.m_RhoCdma1xevResultDisplay.NumChMac = 0.0;
            this.m_RhoCdma1xevResultDisplay.NumChData = 0.0;

            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevResultMetrics1";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Event-handler form: it ignores its arguments and delegates to the parameterless
        /// overload.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public void OnResultsUpdated()
        {
            // The channel-type enum selects the label; for MAC the label also depends on
            // MacPosition, so MAC with FirstHalf shows "MAC(1st)".
            DisplayChTypeEnum enumValue = 0;
            enumValue = (DisplayChTypeEnum)m_MeasCh.Value;            
            switch (enumValue)
            {
                case DisplayChTypeEnum.Pilot:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Pilot";
                    break;
                case DisplayChTypeEnum.MAC:
                    {
                        // MacPosition values other than the three checked leave MeasChType
                        // unchanged.
                        Enum_RhoCdma1xev_Meas_MacPosition MacPosiEnum = (Enum_RhoCdma1xev_Meas_MacPosition)m_MacPosition.Value;
                        if (MacPosiEnum == Enum_RhoCdma1xev_Meas_MacPosition.Full)
                        {
                            m_RhoCdma1xevResultDisplay.MeasChType = "MAC(Full)";
                        }
                        else if (MacPosiEnum == Enum_RhoCdma1xev_Meas_MacPosition.FirstHalf)
                        {
                            m_RhoCdma1xevResultDisplay.MeasChType = "MAC(1st)";
                        }
                        else if (MacPosiEnum == Enum_RhoCdma1xev_Meas_MacPosition.LastHalf)
                        {
                            m_RhoCdma1xevResultDisplay.MeasChType = "MAC(2nd)";
                        }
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
                // Any channel-type value not listed shows "---".
                default:
                    m_RhoCdma1xevResultDisplay.MeasChType = "---";
                    break;
            }
            // Starts as "mW"; the following independent ifs override it, so pdB yields "dBm", rms
            // yields an empty unit, and mW yields "dB".
            string peakCdeUnit = "mW";
            // The measurement type is fetched on every update, not cached in the constructor.
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            if ((Enum_RhoCdma1xev_Meas_MeasType)(measType.Value) == Enum_RhoCdma1xev_Meas_MeasType.EVM)
            {
                peakCdeUnit = "mW";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)(measType.Value) == Enum_RhoCdma1xev_Meas_MeasType.pdB)
            {
                peakCdeUnit = "dBm";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)(measType.Value) == Enum_RhoCdma1xev_Meas_MeasType.rms)
            {
                peakCdeUnit = "";
            }
            if ((Enum_RhoCdma1xev_Meas_MeasType)(measType.Value) == Enum_RhoCdma1xev_Meas_MeasType.mW)
            {
                peakCdeUnit = "dB";
            }
            // The shown slot is first slot plus offset, reduced modulo 16 by Module; for example,
            // 14 + 5 = 19 gives 3.
            m_RhoCdma1xevResultDisplay.TimeSlot = Module(m_TimeSlot.Value + m_MeasOffset.Value, 16);
            m_RhoCdma1xevResultDisplay.PilotOffset = m_PilotOffset.Value;
            m_RhoCdma1xevResultDisplay.Rho = m_Rho.Value;
            m_RhoCdma1xevResultDisplay.RmsEVM = m_RmsEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakEVM = m_PeakEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakCDE.Value = m_PeakCDE.Value;
            m_RhoCdma1xevResultDisplay.PeakCDE.Unit = peakCdeUnit;
            m_RhoCdma1xevResultDisplay.RmsMagError = m_RmsMagError.Value;
            m_RhoCdma1xevResultDisplay.RmsPhaseError = m_RmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.RmsFreqError = m_RmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.RmsIqOffset = m_RmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.NumChPilot = m_NumChPilot.Value;
            m_RhoCdma1xevResultDisplay.NumChMac = m_NumChMac.Value;
            m_RhoCdma1xevResultDisplay.NumChData = m_NumChData.Value;

            // Axis 0 labels the peak CDE position "I", 1 labels it "Q", and any other value "---";
            // index and length are passed through unchanged.
            if (m_PeakCDEAxis.Value == 0)
            {
                m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "I");
            }
            else if (m_PeakCDEAxis.Value == 1)
            {
                m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "Q");
            }
            else
            {
                m_RhoCdma1xevResultDisplay.SetPeakCdePos(m_PeakCDEIndex.Value, m_PeakCDELength.Value, "---");
            }


            // Redraws once every value and label above has been set.
            m_RhoCdma1xevResultDisplay.Refresh();
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {

            // The update is queued through ControlsHelper.SafeBeginInvoke on this control, and it
            // reads the flag when it runs, not when the event fires.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(() =>
            {
                m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Passing false repaints the display without also invalidating its child controls.
                m_RhoCdma1xevResultDisplay.Invalidate(false);
            }));
        }
        
        /// <summary>
        /// Reduces p by repeated subtraction of m, so 35 with m = 16 gives 3. Negative p returns
        /// int.MinValue instead of a remainder. m must be positive, or the loop never ends for
        /// non-negative p.
        /// </summary>
        private int Module(int p, int m)
        {
            if (p < 0)
                return int.MinValue;
              
            while (p >= m)
                p -= m;

            return p;

        }
    }
}
