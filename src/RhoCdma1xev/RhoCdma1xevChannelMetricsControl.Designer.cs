using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.Collections.Generic;
using System;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevChannelMetricsControl : Agilent.SA.Application.Controls.ResultControl
    {
        #region Private Data

        private RhoCdma1xevChannelMetrics m_RhoCdma1xevResultDisplay = null;

        // Parameters
        IBooleanParameter m_dirtyMarkerFlag = null;
        IEnumParameter m_MeasCh = null;
        IEnumParameter m_MacPosition = null;
        IDoubleParameter m_AvgRho = null;
        IDoubleParameter m_PeakRho = null;
        IDoubleParameter m_AvgRmsEVM = null;
        IDoubleParameter m_PeakRmsEVM = null;
        IDoubleParameter m_AvgPeakEVM = null;
        IDoubleParameter m_PeakPeakEVM = null;
        IDoubleParameter m_AvgPeakCDE = null;
        IIntParameter m_AvgPeakCDELength = null;
        IIntParameter m_AvgPeakCDEIndex = null;
        IIntParameter m_AvgPeakCDEAxis = null;
        IDoubleParameter m_PeakPeakCDE = null;
        IIntParameter m_PeakPeakCDELength = null;
        IIntParameter m_PeakPeakCDEIndex = null;
        IIntParameter m_PeakPeakCDEAxis = null;
        IDoubleParameter m_AvgRmsMagError = null;
        IDoubleParameter m_PeakRmsMagError = null;
        IDoubleParameter m_AvgRmsPhaseError = null;
        IDoubleParameter m_PeakRmsPhaseError = null;
        IDoubleParameter m_AvgRmsFreqError = null;
        IDoubleParameter m_PeakRmsFreqError = null;
        IDoubleParameter m_AvgRmsIqOffset = null;
        IDoubleParameter m_PeakRmsIqOffset = null;
        IDoubleParameter m_AvgPilotOffset = null;
        IDoubleParameter m_PeakPilotOffset = null;
        IDoubleParameter m_AvgMaxTimeError = null;
        IDoubleParameter m_PeakMaxTimeError = null;
        IDoubleParameter m_AvgMaxPhaseError = null;
        IDoubleParameter m_PeakMaxPhaseError = null;
        IDoubleParameter m_AvgMaxMACInactCh = null;
        IDoubleParameter m_PeakMaxMACInactCh = null;
        IIntParameter m_AvgMaxMACInactCodeLevel = null;
        IIntParameter m_AvgMaxMACInactCodeIndex = null;
        IIntParameter m_AvgMaxMACInactAxis = null;
        IIntParameter m_PeakMaxMACInactCodeLevel = null;
        IIntParameter m_PeakMaxMACInactCodeIndex = null;
        IIntParameter m_PeakMaxMACInactAxis = null;
        IDoubleParameter m_AvgMaxDataActCh = null;
        IDoubleParameter m_PeakMaxDataActCh = null;
        IIntParameter m_AvgMaxDataActCodeLevel = null;
        IIntParameter m_AvgMaxDataActCodeIndex = null;
        IIntParameter m_AvgMaxDataActAxis = null;
        IIntParameter m_PeakMaxDataActCodeLevel = null;
        IIntParameter m_PeakMaxDataActCodeIndex = null;
        IIntParameter m_PeakMaxDataActAxis = null;
        IDoubleParameter m_AvgMinDataActCh = null;
        IDoubleParameter m_PeakMinDataActCh = null;
        IIntParameter m_AvgMinDataActCodeLevel = null;
        IIntParameter m_AvgMinDataActCodeIndex = null;
        IIntParameter m_AvgMinDataActAxis = null;
        IIntParameter m_PeakMinDataActCodeLevel = null;
        IIntParameter m_PeakMinDataActCodeIndex = null;
        IIntParameter m_PeakMinDataActAxis = null;

        IListParameter m_PassFail = null;

        IDataDictionary _data;

        private double[] m_FailVector = new double[10];

        #endregion Private Data

        public RhoCdma1xevChannelMetricsControl(IDataDictionary data)
            : base(data)
        {
            _data = data;

            InitializeComponent();

            SetParentMeas();

            DefaultMetrics = m_RhoCdma1xevResultDisplay;
        }

        private void SetParentMeas()
        {
            m_MeasCh = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Diaplay Channel Type");
            m_MacPosition = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_MacPosition");

            m_AvgRho = _data.SafeGet<IDoubleParameter>(" AvgRho_disp ");
            m_PeakRho = _data.SafeGet<IDoubleParameter>(" PkHoldRho_disp ");
            m_AvgRmsEVM = _data.SafeGet<IDoubleParameter>(" AvgEvmRms_disp ");
            m_PeakRmsEVM = _data.SafeGet<IDoubleParameter>(" PkHoldEvmRms_disp ");
            m_AvgPeakEVM = _data.SafeGet<IDoubleParameter>(" AvgEvmPeak_disp ");
            m_PeakPeakEVM = _data.SafeGet<IDoubleParameter>(" PkHoldEvmPeak_disp ");
            m_AvgPeakCDE = _data.SafeGet<IDoubleParameter>(" AvgPkCDE_disp ");
            m_PeakPeakCDE = _data.SafeGet<IDoubleParameter>(" PkHoldPkCDE_disp ");
            m_AvgPeakCDELength = _data.SafeGet<IIntParameter>(" AvgPkCDECodeLevel_disp ");
            m_AvgPeakCDEIndex = _data.SafeGet<IIntParameter>(" AvgPkCDECodeIndex_disp ");
            m_AvgPeakCDEAxis = _data.SafeGet<IIntParameter>(" AvgPkCDECodeAxis_disp ");
            m_PeakPeakCDELength = _data.SafeGet<IIntParameter>(" PkHoldPkCDECodeLevel_disp ");
            m_PeakPeakCDEIndex = _data.SafeGet<IIntParameter>(" PkHoldPkCDECodeIndex_disp ");
            m_PeakPeakCDEAxis = _data.SafeGet<IIntParameter>(" PkHoldPkCDECodeAxis_disp ");
            m_AvgRmsMagError = _data.SafeGet<IDoubleParameter>(" AvgMagError_disp ");
            m_PeakRmsMagError = _data.SafeGet<IDoubleParameter>(" PkHoldMagError_disp ");
            m_AvgRmsPhaseError = _data.SafeGet<IDoubleParameter>(" AvgPhaseError_disp ");
            m_PeakRmsPhaseError = _data.SafeGet<IDoubleParameter>(" PkHoldPhaseError_disp ");
            m_AvgRmsFreqError = _data.SafeGet<IDoubleParameter>(" AvgFrequencyError_disp ");
            m_PeakRmsFreqError = _data.SafeGet<IDoubleParameter>(" PkHoldFrequencyError_disp ");
            m_AvgRmsIqOffset = _data.SafeGet<IDoubleParameter>(" AvgIqOffset_disp ");
            m_PeakRmsIqOffset = _data.SafeGet<IDoubleParameter>(" PkHoldIqOffset_disp ");
            m_AvgPilotOffset = _data.SafeGet<IDoubleParameter>(" AvgTimeOffset_disp ");
            m_PeakPilotOffset = _data.SafeGet<IDoubleParameter>(" PkHoldTimeOffset_disp ");
            m_AvgMaxTimeError = _data.SafeGet<IDoubleParameter>(" AvgMaxChTimingOffset_disp ");
            m_PeakMaxTimeError = _data.SafeGet<IDoubleParameter>(" PkHoldMaxChTimingOffset_disp ");
            m_AvgMaxPhaseError = _data.SafeGet<IDoubleParameter>(" AvgMaxChPhaseOffset_disp ");
            m_PeakMaxPhaseError = _data.SafeGet<IDoubleParameter>(" PkHoldMaxChPhaseOffset_disp ");

            m_AvgMaxMACInactCh = _data.SafeGet<IDoubleParameter>(" AvgMaxMacInactivePower ");

            m_PeakMaxMACInactCh = _data.SafeGet<IDoubleParameter>(" PkHoldMaxMacInactivePower ");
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

            m_PassFail = _data.SafeGet<IListParameter>(" PassFailTraceForDisplay ");
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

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

        protected override void Activate()
        {
            base.Activate();
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new RhoCdma1xevChannelMetrics(this._data);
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
            // 
            // RhoCdma1xevChannelMetricsControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevChannelMetricsControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #region UI Update methods

        /// <summary>
        /// This will be called from the Measurement when the results have been updated
        /// </summary>
        public void OnResultsUpdated()
        {
            switch ((int)m_MeasCh.Value)
            {
                case (int)DisplayChTypeEnum.Pilot:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Pilot";
                    break;
                case (int)DisplayChTypeEnum.MAC:
                    if ((int)m_MacPosition.Value == (int)Enum_RhoCdma1xev_Meas_MacPosition.EnumFullMAC)
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(Full)";
                    else if ((int)m_MacPosition.Value == (int)Enum_RhoCdma1xev_Meas_MacPosition.EnumMAC1)
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(1st)";
                    else if ((int)m_MacPosition.Value == (int)Enum_RhoCdma1xev_Meas_MacPosition.EnumMAC2)
                        m_RhoCdma1xevResultDisplay.MeasChType = "MAC(2nd)";
                    break;
                case (int)DisplayChTypeEnum.Data:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Data";
                    break;
                case (int)DisplayChTypeEnum.Preamble:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Preamble";
                    break;
                case (int)DisplayChTypeEnum.Overall1:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Overall1";
                    break;
                case (int)DisplayChTypeEnum.Overall2:
                    m_RhoCdma1xevResultDisplay.MeasChType = "Overall2";
                    break;
                default:
                    m_RhoCdma1xevResultDisplay.MeasChType = "---";
                    break;
            }

            string unit = "mW";
            IEnumParameter powerUnits = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            if ((int)powerUnits.Value == (int)Enum_RhoCdma1xev_Meas_MeasType.EnumPower_mW)
                unit = "mW";
            if ((int)powerUnits.Value == (int)Enum_RhoCdma1xev_Meas_MeasType.EnumPower_dBm)
                unit = "dBm";
            if ((int)powerUnits.Value == (int)Enum_RhoCdma1xev_Meas_MeasType.EnumVectorVolt)
                unit = "";
            if ((int)powerUnits.Value == (int)Enum_RhoCdma1xev_Meas_MeasType.EnumPower_dBc)
                unit = "dB";


            m_RhoCdma1xevResultDisplay.AvgRho = m_AvgRho.Value;
            m_RhoCdma1xevResultDisplay.PeakRho = m_PeakRho.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsEVM = m_AvgRmsEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsEVM = m_PeakRmsEVM.Value;
            m_RhoCdma1xevResultDisplay.AvgPeakEVM = m_AvgPeakEVM.Value;
            m_RhoCdma1xevResultDisplay.PeakPeakEVM = m_PeakPeakEVM.Value;

            m_RhoCdma1xevResultDisplay.AvgPeakCDE.Value = m_AvgPeakCDE.Value;
            m_RhoCdma1xevResultDisplay.AvgPeakCDE.Unit = unit;

            m_RhoCdma1xevResultDisplay.PeakPeakCDE.Value = m_PeakPeakCDE.Value;
            m_RhoCdma1xevResultDisplay.PeakPeakCDE.Unit = unit;

            m_RhoCdma1xevResultDisplay.AvgRmsMagError = m_AvgRmsMagError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsMagError = m_PeakRmsMagError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsPhaseError = m_AvgRmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsPhaseError = m_PeakRmsPhaseError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsFreqError = m_AvgRmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsFreqError = m_PeakRmsFreqError.Value;
            m_RhoCdma1xevResultDisplay.AvgRmsIqOffset = m_AvgRmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.PeakRmsIqOffset = m_PeakRmsIqOffset.Value;
            m_RhoCdma1xevResultDisplay.AvgPilotOffset = m_AvgPilotOffset.Value;
            m_RhoCdma1xevResultDisplay.PeakPilotOffset = m_PeakPilotOffset.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxTimeError = m_AvgMaxTimeError.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxTimeError = m_PeakMaxTimeError.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxPhaseError = m_AvgMaxPhaseError.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxPhaseError = m_PeakMaxPhaseError.Value;

            m_RhoCdma1xevResultDisplay.AvgMaxMACInactiveChPower.Value = m_AvgMaxMACInactCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxMACInactiveChPower.Unit = unit;
            m_RhoCdma1xevResultDisplay.PeakMaxMACInactiveChPower.Value = m_PeakMaxMACInactCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxMACInactiveChPower.Unit = unit;
            m_RhoCdma1xevResultDisplay.AvgMaxDataActiveChPower.Value = m_AvgMaxDataActCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxDataActiveChPower.Unit = unit;
            m_RhoCdma1xevResultDisplay.PeakMaxDataActiveChPower.Value = m_PeakMaxDataActCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxDataActiveChPower.Unit = unit;
            m_RhoCdma1xevResultDisplay.AvgMinDataActiveChPower.Value = m_AvgMinDataActCh.Value;
            m_RhoCdma1xevResultDisplay.AvgMinDataActiveChPower.Unit = unit;
            m_RhoCdma1xevResultDisplay.PeakMinDataActiveChPower.Value = m_PeakMinDataActCh.Value;
            m_RhoCdma1xevResultDisplay.PeakMinDataActiveChPower.Unit = unit;

            Int32 temp_level, temp_index, temp_axis;

            temp_level = m_AvgPeakCDELength.Value;
            temp_index = m_AvgPeakCDEIndex.Value;
            temp_axis = m_AvgPeakCDEAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgPeakCDELocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_PeakPeakCDELength.Value;
            temp_index = m_PeakPeakCDEIndex.Value;
            temp_axis = m_PeakPeakCDEAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakPeakCDELocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_AvgMaxMACInactCodeLevel.Value;
            temp_index = m_AvgMaxMACInactCodeIndex.Value;
            temp_axis = m_AvgMaxMACInactAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxMacInactChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_PeakMaxMACInactCodeLevel.Value;
            temp_index = m_PeakMaxMACInactCodeIndex.Value;
            temp_axis = m_PeakMaxMACInactAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxMacInactChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_AvgMaxDataActCodeLevel.Value;
            temp_index = m_AvgMaxDataActCodeIndex.Value;
            temp_axis = m_AvgMaxDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMaxDataActChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_PeakMaxDataActCodeLevel.Value;
            temp_index = m_PeakMaxDataActCodeIndex.Value;
            temp_axis = m_PeakMaxDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMaxDataActChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_AvgMinDataActCodeLevel.Value;
            temp_index = m_AvgMinDataActCodeIndex.Value;
            temp_axis = m_AvgMinDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.AvgMinDataActChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            temp_level = m_PeakMinDataActCodeLevel.Value;
            temp_index = m_PeakMinDataActCodeIndex.Value;
            temp_axis = m_PeakMinDataActAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakMinDataActChLocation = SetCodeChannelPos(temp_index, temp_level, temp_axis);

            //if m_passfail is too short then fill the fail vector with 1s, otherwise indexing it would throw
            if (m_PassFail.Value.Length < 10)
            {
                for (int i = 0; i < 10; i++)
                    m_FailVector[i] = 1.0;
            }
            else
            {
                for (int i = 0; i < 10; i++)
                    m_FailVector[i] = (double)m_PassFail.Value[i];
            }

            m_RhoCdma1xevResultDisplay.PassFail = this.m_FailVector;

            m_RhoCdma1xevResultDisplay.Refresh();
        }

        #endregion UI Update methods

        #region supported sublike functions
        private string SetCodeChannelPos(Int32 code, Int32 length, Int32 axis)
        {
            string str;
            str = "W";
            if (length != Int32.MinValue)
                str += length.ToString("F0");
            else
                str += "---";
            str += "(";
            if (code != Int32.MinValue)
            {
                str += code.ToString("F0");
                str += "): ";
            }
            else
            {
                str += "---";
                str += ")";
            }
            if (axis == 0)
                str += "I";
            else if (axis == 1)
                str += "Q";
            else
                str += "---";
            return str;
        }
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_RhoCdma1xevResultDisplay.Invalidate(false);
            });
        }
        private RhoCdma1xevChannelMetrics RhoCdma1xevChannelMetrics
        {
            get
            {
                return m_RhoCdma1xevResultDisplay;
            }
        }
        #endregion
    }

    #region Results

    public class XDeltaChangedEventArgs : EventArgs
    {
        public readonly double XDelta;
        public XDeltaChangedEventArgs(double x)
        {
            XDelta = x;
        }
    }

    #endregion
}
