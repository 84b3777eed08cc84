using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.Common.MemoryManager;
using Agilent.Common.UI.GridHelper;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.HardwareSettings;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Summary description for IQWaveformResultControl.
    /// The main purpose of this class is to update the graph.
    /// </summary>
    [DesignerCategory("")]
    public class IQWaveformResultControl : ErrorResultControlBase
    {
        /// <summary>
        /// Chip Offset
        /// </summary>
        IIntParameter m_chipOffset;
        /// <summary>
        /// Chip Points
        /// </summary>
        IIntParameter m_chipPoints;

        SpannedArray<float> m_ITraceFloat;
        SpannedArray<float> m_QTraceFloat;
        private IDataDictionary _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public IQWaveformResultControl(IDataDictionary data) : base(data)
        {
            _data = data;
            base.Name = "IQ Waveform Result Control";

            this.InitializeParameters();

            this.InitializeTimeDomainGraph(NameStringErrorGraph.IQWaveformGraph, YUnitType.LinearX4);
        }


        /// <summary>
        /// Initialize Parameters
        /// </summary>
        private void InitializeParameters()
        {
            // The start and stop chip lines are shown from construction on. Their positions come
            // from Activate or the first result update.
            EvmTimeDomainGraph.LineVisible = true;

            //Parameters
            //Current Measurement Trace------
            m_trace = _data.SafeGet<IListParameter>(" IqWaveformTrace ");
            m_ITraceFloat = new SpannedArray<float>(0);
            m_QTraceFloat = new SpannedArray<float>(0);
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>("XScaleDivIQWF");
            m_xScaleRef = _data.SafeGet<IDoubleParameter>("XScaleRefIQWF");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosIQWF");
            m_xScaleAuto = _data.SafeGet<IBooleanParameter>("XScaleAutoIQWF");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivIQWF");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefIQWF");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosIQWF");
            m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoIQWF");
            m_yScaleAutoChangeable = _data.SafeGet<IBooleanParameter>("YScaleAutoChangeableIQWF");

            //Display Parameters
            //update the chip lines position and width, before the plot update, and refresh after.
            m_chipOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            // These are the same keys that ChipPowerControl reads, so both graphs mark the same
            // chip window.
            m_chipPoints = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");

        }

        /// <summary>
        /// Event Connection of Parameters and tore down in uninitialize
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            //update the chip lines position and width, before the plot update, and refresh after.
            EventConnectionManager.Add(m_chipOffset, ChipLines_ValueChanged);    
            // A change to either parameter reruns the line placement. UnInitializeEvents removes
            // these handlers.
            EventConnectionManager.Add(m_chipPoints, ChipLines_ValueChanged); 

        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_chipOffset);
            EventConnectionManager.Remove(m_chipPoints);
        }


        /// <summary>
        /// on activate event
        /// </summary>
        protected override void Activate()
        {
            // After base activation, the lines are placed from the current parameter values. The
            // null sender passed below is never read.
            base.Activate();
            //set the chip line position and width
            ChipLines_ValueChanged(null, EventArgs.Empty);
        }
        #region Chip Lines Set

        /// <summary>
        /// Placement is inclusive: stop = offset + interval - 1. For example, an offset of 0 with
        /// 32 chips marks chips 0 and 31.
        /// </summary>
        private void UpdateChipLines(int measOffset, int measInterval)
        {
            EvmTimeDomainGraph.SlotStartChip = measOffset;
            EvmTimeDomainGraph.SlotStopChip = measOffset + measInterval - 1;
            Refresh();
        }

        #endregion

        /// <summary>
        /// OnResultsUpdated
        /// </summary>
        public override void OnResultsUpdated()
        {
            UpdateResults();
            // The lines are placed after the data update, so the final refresh shows both.
            UpdateChipLines(m_chipOffset.Value, m_chipPoints.Value);
            EvmTimeDomainGraph.Refresh();
        }

        /// <summary>
        /// Releases resources for this control
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            m_ITraceFloat = null;
            m_QTraceFloat = null;
        }


        /// <summary>
        /// Update the results
        /// </summary>
        private void UpdateResults()
        {
            
            int length = m_trace.Value.Length / 2;

            if (length < 2 || Double.IsNaN((double)m_trace.Value[0]))
            {
                EvmTimeDomainGraph.Traces[0].On = false;
                EvmTimeDomainGraph.Traces[1].On = false;
                EvmTimeDomainGraph.Refresh(RefreshType.All);
                return;
            }

            // Each buffer is reallocated on its own when it is null or its length differs from the
            // pair count.
            if (m_ITraceFloat == null || m_ITraceFloat.Length != length)
            {
                m_ITraceFloat = new SpannedArray<float>(length);
            }
            if (m_QTraceFloat == null || m_QTraceFloat.Length != length)
            {
                m_QTraceFloat = new SpannedArray<float>(length);
            }

            for (int i = 0; i < length; i++)
            {
                m_ITraceFloat[i] = (float)(double)m_trace.Value[2 * i];
                m_QTraceFloat[i] = (float)(double)m_trace.Value[2 * i + 1];
            }

            // UpdataYScale is not overridden in this class, so the inherited auto-scaling runs
            // here, before both traces are updated.
            UpdataYScale();

            EvmTimeDomainGraph.Traces[0].Update(0d, 1, m_ITraceFloat, length, length);
            EvmTimeDomainGraph.Traces[0].On = true;
            EvmTimeDomainGraph.Traces[1].Update(0d, 1, m_QTraceFloat, length, length);
            EvmTimeDomainGraph.Traces[1].On = true;

            EvmTimeDomainGraph.Refresh(RefreshType.All);

        }


        /// <summary>
        /// Chip Lines Value Changed
        /// </summary>
        public void ChipLines_ValueChanged(object sender, EventArgs e)
        {
            // Queued through ControlsHelper.SafeBeginInvoke, so the chip values are read when the
            // queued call runs.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateChipLines(m_chipOffset.Value, m_chipPoints.Value);
            });
        }



    }
}
