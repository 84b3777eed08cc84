/*
 * Draws the chip power trace on a time-domain graph and overlays two vertical chip lines that mark
 * a measurement window. At construction the control reads the trace, scale and chip-window
 * parameters from the shared data dictionary, then builds the graph. On each result update it
 * copies the trace into a float buffer and auto-scales the Y axis if that is enabled. It then
 * pushes the buffer to trace 0 and moves the chip lines to match the offset and chip-count
 * parameters. A change to either chip parameter, or activation, moves the lines through a queued
 * UI call.
 */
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
    /// Summary description for ChipPowerControl.
    /// The main purpose of this class is to update the graph.
    /// </summary>
    [DesignerCategory("")]
    public class ChipPowerControl : ErrorResultControlBase
    {
        /// <summary>
        /// Chip Offset
        /// </summary>
        IIntParameter m_chipOffset;
        /// <summary>
        /// Chip Points
        /// </summary>
        IIntParameter m_chipPoints;

        /// <summary>
        /// Float copy of m_trace, reused across updates. It is reallocated only when the trace
        /// length changes, and UpdateResults rebuilds it if ReleaseResources has set it to null.
        /// </summary>
        SpannedArray<float> m_TraceFloat;
        private IDataDictionary _data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data"></param>
        public ChipPowerControl(IDataDictionary data) : base(data)
        {
            _data = data;
            base.Name = "Chip Power Control";
            
            this.InitializeParameters();

            this.InitializeTimeDomainGraph(NameStringErrorGraph.ChipPowerGraph, YUnitType.Linear);

        }


        /// <summary>
        /// Initialize Parameters
        /// </summary>
        private void InitializeParameters()
        {
            // Both chip window lines are shown from construction on. Their positions are set
            // later, by Activate or by the first result update.
            EvmTimeDomainGraph.LineVisible = true;
            
            
            //Parameters
            //Current Measurement Trace------
            m_trace = _data.SafeGet<IListParameter>(" ChipPowerTrace ");
            m_TraceFloat = new SpannedArray<float>(0);
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>("XScaleDivChipPower");
            m_xScaleRef = _data.SafeGet<IDoubleParameter>("XScaleRefChipPower");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosChipPower");
            m_xScaleAuto = _data.SafeGet<IBooleanParameter>("XScaleAutoChipPower");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivChipPower");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefChipPower");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosChipPower");
            m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoChipPower");
            m_yScaleAutoChangeable = _data.SafeGet<IBooleanParameter>("YScaleAutoChangeableChipPower");

            //Display Parameters
            //update the chip lines position and width, before the plot update, and refresh after.
            m_chipOffset = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            // Both chip lines come from these two values: the offset gives the first chip and the
            // chip count gives the window width. IQWaveformResultControl reads the same two keys,
            // so both graphs mark the same window.
            m_chipPoints = _data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");

        }

        /// <summary>
        /// Event Connection of Parameters and tore down in uninitialize
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            //update the chip lines position and width, before the plot update, and refresh after.
            EventConnectionManager.Add(m_chipOffset, ChipLinesValueChanged);    
            // A change to either parameter reruns the line placement. UnInitializeEvents removes
            // these handlers again.
            EventConnectionManager.Add(m_chipPoints, ChipLinesValueChanged); 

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
            base.Activate();
            //set the chip line position and width
            ChipLinesValueChanged(null, EventArgs.Empty);
        }
        #region Chip Lines Set

        /// <summary>
        /// Lines are placed inclusively: start at measOffset, stop at measOffset + measInterval -
        /// 1. For example, an offset of 10 with 64 chips puts the lines at chips 10 and 73. An
        /// interval of zero puts the stop line one chip before the start line.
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
            // The chip lines are placed after the trace update, so the final refresh draws the new
            // data and the window together.
            UpdateChipLines(m_chipOffset.Value, m_chipPoints.Value);
            EvmTimeDomainGraph.Refresh();
        }

        /// <summary>
        /// Releases resources for this control
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            m_TraceFloat = null;
        }

        //overriding with customisation for this control.
        protected override void UpdataYScale()
        {
            // Y auto-scaling runs only while YScaleAuto is on. Scale per division and reference
            // level are adjusted separately. Each is clamped to its parameter's MinValue..MaxValue
            // and written only when it differs from the current value.
            if (m_yScaleAuto.Value)
            {
                double traceMax, traceMin;
                double yRange = YAutoScalingUtilities.CalculateRange(m_trace, m_yScaleRefPos, out traceMin, out traceMax);
                // The low end of the trace range is floored at -100 for the reference check below.
                // For example, a computed minimum of -140 is treated as -100, while traceMax is
                // used as computed.
                traceMin = traceMin < -100 ? -100 : traceMin; // restrict the min value

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(yRange, m_yScaleDiv))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(yRange);
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        // The auto-changeable flag is cleared just before each automatic write to
                        // the division or reference, and only when such a write happens.
                        m_yScaleAutoChangeable.Value = false;
                        m_yScaleDiv.Value = newYScaleDiv;
                    }
                }
                // The reference check uses the division value just chosen above, so a change of
                // scale can also move the reference in the same pass.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_trace);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    if (m_yScaleRef.Value != newYScaleRef)
                    {
                        m_yScaleAutoChangeable.Value = false;
                        m_yScaleRef.Value = newYScaleRef;
                    }
                }
            }
        }



        /// <summary>
        /// Update the results
        /// </summary>
        private void UpdateResults()
        {
            
            int length = m_trace.Value.Length;

            // Fewer than two points, or a NaN first point, hides trace 0 and refreshes the graph.
            // It returns before the buffer or the Y scale are touched, so an empty list or a
            // single sample leaves the graph blank.
            if (length < 2 || Double.IsNaN((double)m_trace.Value[0]))
            {
                EvmTimeDomainGraph.Traces[0].On = false;
                EvmTimeDomainGraph.Refresh(RefreshType.All);
                return;
            }

            // The buffer is kept while its length matches the trace, so steady updates allocate
            // nothing.
            if (m_TraceFloat == null || m_TraceFloat.Length != length)
            {
                m_TraceFloat = new SpannedArray<float>(length);
            }

            for (int i = 0; i < length; i++)
            {
                // Each sample is cast to double and then narrowed to float for the graph buffer.
                m_TraceFloat[i] = (float)(double)m_trace.Value[i];
            }

            // Scaling runs after the copy and before the trace update, so the redraw uses the new
            // scale.
            UpdataYScale();


            EvmTimeDomainGraph.Traces[0].Update(0d, 1, m_TraceFloat, length, length);
            EvmTimeDomainGraph.Traces[0].On = true;

            EvmTimeDomainGraph.Refresh(RefreshType.All);

        }

        /// <summary>
        /// Chip Lines Value Changed
        /// </summary>
        public void ChipLinesValueChanged(object sender, EventArgs e)
        {
            // Line placement is queued through ControlsHelper.SafeBeginInvoke rather than run
            // inline. The chip parameters are therefore read when the queued call runs, not when
            // the event fired.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateChipLines(m_chipOffset.Value, m_chipPoints.Value);
            });
        }



    }
}
