/*
 * Drives the metrics quadrant of the quad view, a RhoCdma1xevQuadMetrics display filled from
 * scalar parameters in the shared dictionary. The constructor builds the display in
 * InitializeComponent and then binds the parameters. OnResultsUpdated copies every value into the
 * display and formats the slot and peak code-domain-error labels. It then loads a six-entry
 * pass/fail vector and refreshes the display. Separately, the DirtyMarker flag is wired through
 * the event manager: its handler sets the display's marker visibility on the UI thread, and
 * Activate applies the current value once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Remoting;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;


namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevMetricsControl : ResultControl
    {
        #region Memeber variable

        /// <summary>
        /// Exactly this many pass/fail entries are copied. Any list shorter than this is treated as
        /// having no result.
        /// </summary>
        private const int FAIL_VECTOR_LENGTH = 6;

        IBooleanParameter m_dirtyMarkerFlag;

        IIntParameter m_slotNumber;
        IDoubleParameter m_measOffset;
        IDoubleParameter m_Rho;
        IDoubleParameter m_RmsEvm;
        IDoubleParameter m_PeakEvm;
        IDoubleParameter m_PeakPeakCDE;
        IIntParameter m_PeakPeakCDELength;
        IIntParameter m_PeakPeakCDEIndex;
        IIntParameter m_PeakPeakCDEAxis;
        IDoubleParameter m_MagError;
        IDoubleParameter m_PhaseError;
        IFrequencyParameter m_FreqError;
        IDoubleParameter m_IQOffset;
        IDoubleParameter m_PilotOffset;
        IIntParameter m_ActiveChNum;
        IListParameter m_PassFail;
       
        RhoCdma1xevQuadMetrics m_RhoCdma1xevResultDisplay;

        IDataDictionary _data;

        /// <summary>
        /// One buffer reused on every update; the same array instance is handed to the display each
        /// time, so its contents are overwritten in place.
        /// </summary>
        private double[] m_FailVector = new double[FAIL_VECTOR_LENGTH];

        #endregion

        #region Constructor and Initializer

        public RhoCdma1xevMetricsControl(IDataDictionary data)
            : base(data)
        {
            // Get parameters from dictionary exposed from Task
            _data = data;
            // Must run before the assignment to DefaultMetrics below, because
            // m_RhoCdma1xevResultDisplay is created there.
            InitializeComponent();
                      
            m_slotNumber = _data.SafeGet<IIntParameter>("FIRST_SLOT_INDEX");
            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");
            m_Rho = _data.SafeGet<IDoubleParameter>("MEASOFFSET_RHO");
            m_RmsEvm = _data.SafeGet<IDoubleParameter>("MEASOFFSET_RMSEVM");
            m_PeakEvm = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PEAKEVM");
            m_PeakPeakCDE = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PEAK_CDE");
            m_PeakPeakCDELength = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_LEVEL");
            m_PeakPeakCDEIndex = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_INDEX");
            m_PeakPeakCDEAxis = _data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_IQPART");
            m_MagError = _data.SafeGet<IDoubleParameter>("MEASOFFSET_MAG_ERROR");
            m_PhaseError = _data.SafeGet<IDoubleParameter>("MEASOFFSET_PHASE_ERROR");
            m_FreqError = _data.SafeGet<IFrequencyParameter>("MEASOFFSET_FREQ_ERROR");
            // Fetched as a relative-amplitude parameter but stored in an IDoubleParameter field,
            // so only its double Value is read.
            m_IQOffset = _data.SafeGet<IRelativeAmplitudeParameter>("MEASOFFSET_IQ_OFFSET");
            m_ActiveChNum = _data.SafeGet<IIntParameter>("MEASOFFSET_NUM_OF_ACTIVE_CHANNELS");
            m_PilotOffset = _data.SafeGet<IDoubleParameter>("MEASOFFSET_TIME_OFFSET");
            m_PassFail = _data.SafeGet<IListParameter>("RLRHO_PASS_FAIL_MEASOFFSET");
           
            m_dirtyMarkerFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            
            this.DefaultMetrics = m_RhoCdma1xevResultDisplay;
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // The registration is paired with the Remove in UnInitializeEvents so the handler is
            // dropped when events are torn down.
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            this.EventConnectionManager.Remove(m_dirtyMarkerFlag);
        }

        protected override void Activate()
        {
            base.Activate();
            // Applies the current flag value right away rather than waiting for the next change
            // event.
            OnDirtyMarkerFlag_ValueChanged(null, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.m_RhoCdma1xevResultDisplay = new RhoCdma1xevQuadMetrics(_data);
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // RhoCdma1xevQuadMetrics
            // 
            this.m_RhoCdma1xevResultDisplay.AnnotationOn = true;
            this.m_RhoCdma1xevResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_RhoCdma1xevResultDisplay.CausesValidation = false;
            this.m_RhoCdma1xevResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RhoCdma1xevResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_RhoCdma1xevResultDisplay.Name = "m_RhoCdma1xevResultDisplay";
            this.m_RhoCdma1xevResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_RhoCdma1xevResultDisplay.TabIndex = 1;
            // 
            // RhoCdma1xevMetricsControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_RhoCdma1xevResultDisplay);
            this.Name = "RhoCdma1xevMetricsControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RhoCdma1xevResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #region Update Metrics and Event handlers

        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public void OnResultsUpdated()
        {
            // The slot label combines the slot index with a value derived from the measurement
            // offset; see SetSlot.
            m_RhoCdma1xevResultDisplay.AvgSlot = SetSlot();
            m_RhoCdma1xevResultDisplay.Rho = m_Rho.Value;
            m_RhoCdma1xevResultDisplay.RmsEvm = m_RmsEvm.Value;
            m_RhoCdma1xevResultDisplay.PeakEvm = m_PeakEvm.Value;
            m_RhoCdma1xevResultDisplay.PeakCDE = m_PeakPeakCDE.Value;
            m_RhoCdma1xevResultDisplay.RmsMagError = m_MagError.Value;
            m_RhoCdma1xevResultDisplay.RmsPhaseError = m_PhaseError.Value;
            m_RhoCdma1xevResultDisplay.FreqError = m_FreqError.Value;
            m_RhoCdma1xevResultDisplay.IQOffset = m_IQOffset.Value;
            m_RhoCdma1xevResultDisplay.PilotOffset = m_PilotOffset.Value;
            m_RhoCdma1xevResultDisplay.ActiveChNum = m_ActiveChNum.Value;

            // The code level, code index and I/Q axis are read separately and merged into one
            // label such as W16(5): I.
            int cdeLevel = m_PeakPeakCDELength.Value;
            int cdeIndex = m_PeakPeakCDEIndex.Value;
            int axis = m_PeakPeakCDEAxis.Value;
            m_RhoCdma1xevResultDisplay.PeakCDELocation = SetCodeChannelPos(cdeIndex, cdeLevel, axis);

            // Length is tested first, so an empty list never reaches the [0] index. If there are
            // fewer than six entries, or if the first entry is NaN, all six flags are set to 1.
            if (m_PassFail.Value.Length < FAIL_VECTOR_LENGTH || double.IsNaN((double)m_PassFail.Value[0]))
            {

                for (int val = 0; val < FAIL_VECTOR_LENGTH; val++)
                {
                    m_FailVector[val] = 1;
                }
            }
            else
            {
                for (int indx = 0; indx < FAIL_VECTOR_LENGTH; indx++)
                {
                    // Only the first six entries are copied; any further entries in the list are
                    // ignored.
                    m_FailVector[indx] = (double)m_PassFail.Value[indx];
                }
            }
            m_RhoCdma1xevResultDisplay.PassFail = m_FailVector;

            // Called once, after every property is set, so the display redraws with a complete set
            // of values.
            m_RhoCdma1xevResultDisplay.Refresh();

        }

        /// <summary>
        /// Doubles the offset, truncates toward zero and adds 1. For example, offset 1.5 gives 3 +
        /// 1 = 4 and offset 0.75 gives 1 + 1 = 2. With slot 2 and offset 1.5 the label is "Slot# 2
        /// (4H)"; a negative slot prints "---" in place of the number.
        /// </summary>
        private string SetSlot()
        {

            

            int slot = m_slotNumber.Value;
            int slotIndexForDisplay = (int)(m_measOffset.Value * 2) + 1;

            string s = "";

            if (slot < 0)
            {
                s = "Slot# " + "---" + "  (" + slotIndexForDisplay.ToString() + "H)";
            }
            else
            {
                s = "Slot# " + (slot).ToString() + "  (" + slotIndexForDisplay.ToString() + "H)";
            }
            
            return s;
        }

        /// <summary>
        /// int.MinValue marks a missing level or code, and each missing part prints as "---". For
        /// example, level 4, code 5 and axis 0 give "W16(5): I". A missing code gives "W16(---)I",
        /// with no colon or space before the axis. Any axis other than 0 or 1 prints "---".
        /// </summary>
        private string SetCodeChannelPos(int code, int level, int axis)
        {

            string str = "W";
            int d = 0;
            if (level != int.MinValue)
            {
                // The level is used as a power of two, so level 4 prints W16. Math.Pow returns a
                // double, which is cast back to int.
                d = (int)Math.Pow(2, level);
                str += d.ToString("F0");
            }
            else
            {
                str += "---";
            }
            str += "(";
            if (code != int.MinValue)
            {
                // An int formatted with F0 prints as a plain integer with no decimal places.
                str += code.ToString("F0");
                str += "): ";
            }
            else
            {
                str += "---"; 
                str += ")";
            }

            if (axis == 0)
            {
                str += "I";
            }
            else if (axis == 1)
            {
                str += "Q";
            }
            else
            {
                str += "---";
            }
            
                
            return str;

        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The change is posted through SafeBeginInvoke so the display is only touched on the
            // control's UI thread. Invalidate(false) repaints the display without invalidating its
            // child controls.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_RhoCdma1xevResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_RhoCdma1xevResultDisplay.Invalidate(false);
            });
        }

        #endregion
    }
}
