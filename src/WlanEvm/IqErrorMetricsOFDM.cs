/*
 * Shows a grid of OFDM quality results (EVM, frequency error or CPE, clock error, IQ offset, gain
 * imbalance, quadrature error, burst power) read from a shared IDataDictionary, plus fail
 * indicators driven by boolean fail-status parameters. The constructor looks up its parameters
 * from the dictionary once. The caller must then call ControlActivate so that changes to the
 * DirtyMarker parameter update the marker indicator, and must call DrawResults whenever new
 * results are ready. DrawResults writes every text field and then runs limitTest to show failures.
 * In remote mode most IQ impairment rows and the fail marks are hidden, EVM and CPE are read for
 * one stream, and any stream index at or past the stream count shows "---".
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Core;
using Agilent.SAPhysics;

using Keysight.SA.Domain;
using Keysight.SA.Data.Proto;
using Agilent.SA.ObjectModel;
using Agilent.SA.Graph.UI.Windows.Visuals;



namespace Agilent.SA.Measurements.WlanEvm
{
    [System.ComponentModel.DesignerCategory("")]  // set designer category to empty string to hide  
    public class IqErrorMetricsOFDM : ResultControl
    {
        /// <summary>
        /// Child results view created in InitializeComponent; every value, colour and fail mark
        /// this control produces is written into its labels.
        /// </summary>
        private WLANQuadViewNumericResultsOFDM m_iqErrorMetrics; 
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by InitializeParameters; the constructor's lookups of DirtyMarker and the stream
        /// count depend on it already being assigned.
        /// </summary>
        private IDataDictionary m_data;
       
        /// <summary>
        /// Fail flags read on each limitTest call; in remote mode only the RMS EVM flag affects the
        /// display.
        /// </summary>
        private IBooleanParameter m_RmsEvmFailStatus;
        private IBooleanParameter m_FreqErrorFailStatus;
        private IBooleanParameter m_ClockErrorFailStatus;
        private IBooleanParameter m_IQOffsetFailStatus;

        //***Remote Variables
        private IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Stream-count parameter; its Value is the exclusive upper bound for the stream or channel
        /// index in remote mode, so an index equal to it already shows "---".
        /// </summary>
        private IIntParameter _strmOut;
        private bool _isRemote;
        private int _strmIndex;
        /// <summary>
        /// Selects which array element EVM and CPE are read from in remote mode, and is shown
        /// 1-based in the stream caption; it is separate from the strmOrChIndex argument of
        /// DrawResults, which picks the power channel and decides whether "---" is shown.
        /// </summary>
        public int _fixedStreamIndex;
        public int FixedStreamIndex
        {
            get { return (_fixedStreamIndex); }
            set { _fixedStreamIndex = value; }
        }



       /// <summary>
       /// Order matters: InitializeComponent must create m_iqErrorMetrics before the fail marks are
       /// hidden, and InitializeParameters must assign m_data before the DirtyMarker and
       /// stream-count lookups. _isRemote is fixed here for the control's lifetime.
       /// </summary>
       public IqErrorMetricsOFDM(IDataDictionary data, bool isRemote = false, int strmIndex = 0)
        {
            
            _isRemote = isRemote;
            _strmIndex = strmIndex;
            InitializeComponent();
            InitializeParameters(data);
            InitPassFailIndicator();
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            this.DefaultMetrics = m_iqErrorMetrics;
            _strmOut = m_data[NameStrings.OFDM11nStreamsOut] as IIntParameter;
            // Remote mode hides the clock, IQ offset, gain imbalance and quadrature rows and all
            // four fail marks; the remote branch of DrawResults never writes those fields and
            // reuses the clock label as a stream caption.
            if (_isRemote)
            {
                m_iqErrorMetrics.Avg_Clock.Visible = false;
                m_iqErrorMetrics.Max_Clock.Visible = false;
                m_iqErrorMetrics.IQ_Offset_Label.Visible = false;
                m_iqErrorMetrics.Avg_IQ_Offset.Visible = false;
                m_iqErrorMetrics.Max_IQ_Offset.Visible = false;
                m_iqErrorMetrics.IQ_Gain_label.Visible = false;
                m_iqErrorMetrics.Avg_Gain_Imb.Visible = false;
                m_iqErrorMetrics.Max_Gain_Imb.Visible = false;
                m_iqErrorMetrics.Quad_Label.Visible = false;
                m_iqErrorMetrics.Avg_Quad.Visible = false;
                m_iqErrorMetrics.Max_Quad.Visible = false;
                m_iqErrorMetrics.Fail_Max_Clock.Visible = false;
                m_iqErrorMetrics.Fail_Avg_EVM.Visible = false;
                m_iqErrorMetrics.Fail_Max_Freq.Visible = false;
                m_iqErrorMetrics.Fail_Avg_IQ_Offset.Visible = false;
                m_iqErrorMetrics.label_Max_IQ_Offset_dB.Visible = false;
                m_iqErrorMetrics.label_Avg_IQ_Offset_dB.Visible = false;
                m_iqErrorMetrics.label_Max_Quad_deg.Visible = false;
                m_iqErrorMetrics.label_Avg_Quad_deg.Visible = false;
                m_iqErrorMetrics.Max_Gain_Imb_dB.Visible = false;
                m_iqErrorMetrics.Avg_Gain_Imb_dB.Visible = false;
            }
        }

        /// <summary>
        /// Only the designer container is disposed explicitly; the results view is in Controls, and
        /// WinForms disposes child controls in the base call.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region "RMSIqMetrics"
        public WLANQuadViewNumericResultsOFDM IqErrMetrics
        {
            get { return m_iqErrorMetrics; }
        }


        /// <summary>
        /// Public and callable again, but a repeat call refreshes only the four fail-status
        /// parameters; the DirtyMarker and stream-count references captured in the constructor stay
        /// bound to the first dictionary.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            System.Diagnostics.Debug.Assert(data != null);

            m_data = data;

            m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
            m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
            m_ClockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ClockErrorFailStatus);
            m_IQOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);
        }

        /// <summary>
        /// Hides all four fail marks until the first limitTest decides which of them to show.
        /// </summary>
        private void InitPassFailIndicator()
        {
            m_iqErrorMetrics.Fail_Max_Clock.Visible = false;
            m_iqErrorMetrics.Fail_Avg_EVM.Visible = false;
            m_iqErrorMetrics.Fail_Max_Freq.Visible = false;
            m_iqErrorMetrics.Fail_Avg_IQ_Offset.Visible = false;
        }


        # region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorMetrics = new Agilent.SA.Graph.WLANQuadViewNumericResultsOFDM();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.BackColor = System.Drawing.Color.Black;
            
            this.m_iqErrorMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorMetrics.Name = "m_iqErrorMetrics";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorMetrics.TabIndex = 1;
            this.Controls.Add(this.m_iqErrorMetrics);
            // 
            // IqErrorMetrics
            // 
            this.Name = "IqErrorMetrics";
            this.Size = new System.Drawing.Size(440, 280);

            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// if this method is not called, the control will not have initialized its EventConnectionManager and will not update
        /// </summary>
        public void ControlActivate()
        {
            // The handler is invoked once right after subscribing so the marker matches the
            // current parameter value instead of waiting for the next change.
            this.EventConnectionManager.Add(m_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Removes the subscription added by ControlActivate; activating again afterwards
            // re-subscribes and refreshes the marker.
            this.EventConnectionManager.Remove(m_dirtyMarker);
        }
        

        /// <summary>
        /// strmOrChIndex is used only in remote mode, both here and by limitTest; the local branch
        /// reads each result with no index.
        /// </summary>
        public void DrawResults(int strmOrChIndex = 0)
        {

            if (!_isRemote)
            {
                // Each local value is formatted by Utilities.GetFormattedValue with the "Array"
                // argument and no index; the clock rows instead pass the double parameter to
                // ShowClockError.
                m_iqErrorMetrics.Avg_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array"));
                m_iqErrorMetrics.Max_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array"));
                m_iqErrorMetrics.Avg_Peak.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array"));
                m_iqErrorMetrics.Max_Peak.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array"));
                m_iqErrorMetrics.Avg_Pilot_Evm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmAvg, "Array"));
                m_iqErrorMetrics.Max_Pilot_Evm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmMax, "Array"));
                m_iqErrorMetrics.Avg_Data_Evm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmAvg, "Array"));
                m_iqErrorMetrics.Max_Data_Evm.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmMax, "Array"));
                m_iqErrorMetrics.Avg_Freq.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.FreqErrorAvgHz, "Array"));
                m_iqErrorMetrics.Max_Freq.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.FreqErrorMaxHz, "Array"));
                m_iqErrorMetrics.Avg_Clock.Text = Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorAvg));
                m_iqErrorMetrics.Max_Clock.Text = Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorMax));
                m_iqErrorMetrics.Avg_IQ_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetAvg, "Array"));
                m_iqErrorMetrics.Max_IQ_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetMax, "Array"));
                m_iqErrorMetrics.Avg_Gain_Imb.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceAvg, "Array"));
                m_iqErrorMetrics.Max_Gain_Imb.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.GainImbalanceMax, "Array"));
                m_iqErrorMetrics.Avg_Quad.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorAvg, "Array"));
                m_iqErrorMetrics.Max_Quad.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.QuadrErrorMax, "Array"));
                m_iqErrorMetrics.Max_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerMax, "Array"));
                m_iqErrorMetrics.Avg_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerAvg, "Array"));
                m_iqErrorMetrics.Max_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerMax, "Array"));
                m_iqErrorMetrics.Avg_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerAvg, "Array"));

            }
            else
            {
                //*** EVM
                m_iqErrorMetrics.Avg_EVM.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array", FixedStreamIndex));
                // Each row shows "---" when the gate index is out of range and otherwise reads
                // element FixedStreamIndex. For example, with a stream count of 2, strmOrChIndex 2
                // gives "---", while strmOrChIndex 1 reads element FixedStreamIndex, even if that
                // is 0.
                m_iqErrorMetrics.Max_EVM.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Avg_Peak.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Max_Peak.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Avg_Pilot_Evm.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmAvg, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Max_Pilot_Evm.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmMax, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Avg_Data_Evm.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmAvg, "Array", FixedStreamIndex));
                m_iqErrorMetrics.Max_Data_Evm.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmMax, "Array", FixedStreamIndex));
                // In remote mode the frequency row is relabelled to show CPE as a percentage. The
                // "---     %" placeholder together with the right alignment keeps the percent sign
                // in the same column as real values. These label changes are never reverted, which
                // matches _isRemote being fixed.
                m_iqErrorMetrics.Freq_label.Text = "CPE(rms):";
                m_iqErrorMetrics.Avg_Freq.Text = strmOrChIndex >= _strmOut.Value ? "---     %" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.CpeAvg, "Array", FixedStreamIndex)) + "   %";
                m_iqErrorMetrics.Avg_Freq.TextAlign = ContentAlignment.MiddleRight;
                m_iqErrorMetrics.Max_Freq.Text = strmOrChIndex >= _strmOut.Value ? "---     %" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.CpeMax, "Array", FixedStreamIndex)) + "   %";
                m_iqErrorMetrics.Max_Freq.TextAlign = ContentAlignment.MiddleRight;
                // The clock label becomes a green caption of the 1-based stream number, e.g.
                // FixedStreamIndex 0 gives "(Stream 1)".
                m_iqErrorMetrics.Clock_label.Text = "(Stream " + (FixedStreamIndex + 1).ToString() + ")";
                m_iqErrorMetrics.Clock_label.ForeColor = Color.Green;
                // Burst power rows are read per channel using strmOrChIndex itself, from separate
                // WlanEvmMimo channel arrays, with an empty string in place of "Array".
                m_iqErrorMetrics.Max_Avg_Power.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, WlanEvmMimo.NameStrings.AvgPwrMaxChArray, "",strmOrChIndex));
                m_iqErrorMetrics.Avg_Avg_Power.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, WlanEvmMimo.NameStrings.AvgPwrAvgChArray, "",strmOrChIndex));
                m_iqErrorMetrics.Max_Peak_Power.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, WlanEvmMimo.NameStrings.PkPwrMaxChArray, "", strmOrChIndex));
                m_iqErrorMetrics.Avg_Peak_Power.Text = strmOrChIndex >= _strmOut.Value ? "---" : string.Format("{0:S}", Utilities.GetFormattedValue(m_data, WlanEvmMimo.NameStrings.PkPwrAvgChArray, "", strmOrChIndex));

            }

            // limitTest runs after the texts are written so that colours apply to the new values;
            // Invalidate then schedules the repaint.
            limitTest(strmOrChIndex);
            this.Invalidate();
        }

        /// <summary>
        /// In local mode each fail flag shows or hides its red mark. In remote mode only RMS EVM is
        /// checked, and a failure is shown by colouring the value and its unit label instead of a
        /// mark.
        /// </summary>
        private void limitTest(int strmIndex = 0)
        {
            if (!m_RmsEvmFailStatus.Value)
            {
                m_iqErrorMetrics.Fail_Avg_EVM.Visible = false;
                // On a pass in remote mode the colours are reset to white, because a red colour
                // set by an earlier failing update would otherwise persist.
                if (_isRemote==true)
                {
                    m_iqErrorMetrics.Avg_EVM.ForeColor = System.Drawing.Color.White;
                    m_iqErrorMetrics.label_Avg_EVM_dB.ForeColor = System.Drawing.Color.White;
                }
            }
            else
            {
                if (_isRemote == false)
                {
                    m_iqErrorMetrics.Fail_Avg_EVM.Visible = true;
                    m_iqErrorMetrics.Fail_Avg_EVM.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    // A failure on an out-of-range stream stays white because that row only shows
                    // "---". For example, with a stream count of 1, strmIndex 1 stays white and
                    // strmIndex 0 turns red.
                    if (_strmOut.Value <= strmIndex)
                    {
                        m_iqErrorMetrics.Avg_EVM.ForeColor = System.Drawing.Color.White;
                        m_iqErrorMetrics.label_Avg_EVM_dB.ForeColor = System.Drawing.Color.White;
                    }
                    else //(_strmOut.Value > strmIndex)
                    {
                        m_iqErrorMetrics.Avg_EVM.ForeColor = System.Drawing.Color.Red;
                        m_iqErrorMetrics.label_Avg_EVM_dB.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }



            // The frequency, clock and IQ offset checks run only locally; in remote mode their
            // marks were hidden in the constructor and remain hidden.
            if (_isRemote == false)
            {
                if (!m_FreqErrorFailStatus.Value)
                {
                    m_iqErrorMetrics.Fail_Max_Freq.Visible = false;
                }
                else
                {
                    m_iqErrorMetrics.Fail_Max_Freq.Visible = true;
                    m_iqErrorMetrics.Fail_Max_Freq.ForeColor = System.Drawing.Color.Red;
                }

                if (!m_ClockErrorFailStatus.Value)
                {
                    m_iqErrorMetrics.Fail_Max_Clock.Visible = false;
                }
                else
                {
                    m_iqErrorMetrics.Fail_Max_Clock.Visible = true;
                    m_iqErrorMetrics.Fail_Max_Clock.ForeColor = System.Drawing.Color.Red;
                }

                if (!m_IQOffsetFailStatus.Value)
                {
                    m_iqErrorMetrics.Fail_Avg_IQ_Offset.Visible = false;
                }
                else
                {
                    m_iqErrorMetrics.Fail_Avg_IQ_Offset.Visible = true;
                    m_iqErrorMetrics.Fail_Avg_IQ_Offset.ForeColor = System.Drawing.Color.Red;
                }
            }
        }

        #endregion

        #region MarkerHandlers
        /// <summary>
        /// The update is queued through ControlsHelper.SafeBeginInvoke rather than run inline. The
        /// delegate re-reads DirtyMarker from the dictionary when it runs, and Invalidate(false)
        /// repaints the view without forcing its children to repaint.
        /// </summary>
        private void DirtyMarkerValueChanged(Object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_iqErrorMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                m_iqErrorMetrics.Invalidate(false);
            });
        }
        #endregion
    }
}
