using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Measurements.WlanEvm;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    /// <summary>
    /// Wlan Numeric Results Mimo Metric.
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class WlanNumericResultsMimoMetric : ResultControl
    {
        private System.ComponentModel.IContainer components;
        private IMeasurement _ParentMeas;
        private EvmMaxAvgResultsMimo _channelSummaryResultsMimo;
        private IDataDictionary _data;
        private IEnumParameter _mimoType;
        private IEnumParameter _radioStd;
        private IBooleanParameter _dirtyMarker;

        private IBooleanParameter m_RmsEvmFailStatus;
        private IBooleanParameter m_IQOffsetFailStatus;
        private IBooleanParameter m_FreqErrPpmFailStatus;
        private IBooleanParameter m_SymClkErrFailStatus;

        private bool _isChannelResults = true;

        private IDoubleParameterArray _rmsEvmMaxChArray;
        private IDoubleParameterArray _rmsEvmAvgChArray;
        private IDoubleParameterArray _peakEvmMaxChArray;
        private IDoubleParameterArray _peakEvmAvgChArray;
        private IDoubleParameterArray _pilotEvmMaxChArray;
        private IDoubleParameterArray _pilotEvmAvgChArray;
        private IDoubleParameterArray _dataEvmMaxChArray;
        private IDoubleParameterArray _dataEvmAvgChArray;

        private IDoubleParameterArray _iqGainImbalanceMaxChArray;
        private IDoubleParameterArray _iqGainImbalanceAvgChArray;
        private IDoubleParameterArray _iqOffsetMaxChArray;
        private IDoubleParameterArray _iqOffsetAvgChArray;
        private IDoubleParameterArray _iqQuadrErrorMaxChArray;
        private IDoubleParameterArray _iqQuadrErrorAvgChArray;
        private ITimeParameterArray _iqTimingSkewMaxChArray;
        private ITimeParameterArray _iqTimingSkewAvgChArray;
        private IDoubleParameterArray _crossPwrMaxChArray;
        private IDoubleParameterArray _crossPwrAvgChArray;
        private IDoubleParameterArray _syncCorrMaxChArray;
        private IDoubleParameterArray _syncCorrAvgChArray;

        private IDoubleParameterArray _avgPwrMaxChArray;
        private IDoubleParameterArray _avgPwrAvgChArray;
        private IDoubleParameterArray _pkPwrMaxChArray;
        private IDoubleParameterArray _pkPwrAvgChArray;
        private IDoubleParameterArray _timeOffsetMaxChArray;
        private IDoubleParameterArray _timeOffsetAvgChArray;

        private bool _is2x2Two80;
        private bool _isSiso80;
        private bool _isWin2;
        private bool _is4x4Two80;
        private int strm_ch = 2;

        private IDoubleParameterArray _rmsEvmMaxStrmArray;
        private IDoubleParameterArray _rmsEvmAvgStrmArray;
        private IDoubleParameterArray _peakEvmMaxStrmArray;
        private IDoubleParameterArray _peakEvmAvgStrmArray;

        private IDoubleParameterArray _pilotEvmMaxStrmArray;
        private IDoubleParameterArray _pilotEvmAvgStrmArray;
        private IDoubleParameterArray _dataEvmMaxStrmArray;
        private IDoubleParameterArray _dataEvmAvgStrmArray;

        private IDoubleParameterArray _cpeMaxStrmArray;
        private IDoubleParameterArray _cpeAvgStrmArray;
        private IDoubleParameterArray _cpeDegreeMaxStrmArray;
        private IDoubleParameterArray _cpeDegreeAvgStrmArray;

        private IBooleanParameterArray _streamRmsEvmPassedArray;

        private IBooleanParameter m_Seg2RmsEvmFailStatus;
        private IBooleanParameter m_Seg2IQOffsetFailStatus;
        private IBooleanParameter m_Seg2FreqErrPpmFailStatus;
        private IBooleanParameter m_Seg2SymClkErrFailStatus;

        private IDoubleParameterArray _rmsEvmMaxChSeg2Array;
        private IDoubleParameterArray _rmsEvmAvgChSeg2Array;
        private IDoubleParameterArray _peakEvmMaxChSeg2Array;
        private IDoubleParameterArray _peakEvmAvgChSeg2Array;
        private IDoubleParameterArray _pilotEvmMaxChSeg2Array;
        private IDoubleParameterArray _pilotEvmAvgChSeg2Array;
        private IDoubleParameterArray _dataEvmMaxChSeg2Array;
        private IDoubleParameterArray _dataEvmAvgChSeg2Array;

        private IDoubleParameterArray _iqGainImbalanceMaxChSeg2Array;
        private IDoubleParameterArray _iqGainImbalanceAvgChSeg2Array;
        private IDoubleParameterArray _iqOffsetMaxChSeg2Array;
        private IDoubleParameterArray _iqOffsetAvgChSeg2Array;
        private IDoubleParameterArray _iqQuadrErrorMaxChSeg2Array;
        private IDoubleParameterArray _iqQuadrErrorAvgChSeg2Array;
        private ITimeParameterArray _iqTimingSkewMaxChSeg2Array;
        private ITimeParameterArray _iqTimingSkewAvgChSeg2Array;
        private IDoubleParameterArray _crossPwrMaxChSeg2Array;
        private IDoubleParameterArray _crossPwrAvgChSeg2Array;
        private IDoubleParameterArray _syncCorrMaxChSeg2Array;
        private IDoubleParameterArray _syncCorrAvgChSeg2Array;

        private IDoubleParameterArray _avgPwrMaxChSeg2Array;
        private IDoubleParameterArray _avgPwrAvgChSeg2Array;
        private IDoubleParameterArray _pkPwrMaxChSeg2Array;
        private IDoubleParameterArray _pkPwrAvgChSeg2Array;
        private IDoubleParameterArray _timeOffsetMaxChSeg2Array;
        private IDoubleParameterArray _timeOffsetAvgChSeg2Array;

        private IDoubleParameterArray _rmsEvmMaxStrmSeg2Array;
        private IDoubleParameterArray _rmsEvmAvgStrmSeg2Array;
        private IDoubleParameterArray _peakEvmMaxStrmSeg2Array;
        private IDoubleParameterArray _peakEvmAvgStrmSeg2Array;

        private IDoubleParameterArray _pilotEvmMaxStrmSeg2Array;
        private IDoubleParameterArray _pilotEvmAvgStrmSeg2Array;
        private IDoubleParameterArray _dataEvmMaxStrmSeg2Array;
        private IDoubleParameterArray _dataEvmAvgStrmSeg2Array;

        private IDoubleParameterArray _cpeMaxStrmSeg2Array;
        private IDoubleParameterArray _cpeAvgStrmSeg2Array;
        private IDoubleParameterArray _cpeDegreeMaxStrmSeg2Array;
        private IDoubleParameterArray _cpeDegreeAvgStrmSeg2Array;

        private IBooleanParameterArray _streamSeg2RmsEvmPassedArray;

        private IIntParameter _strmOut;

        /// <summary>
        /// Constructor.
        /// </summary>
        public WlanNumericResultsMimoMetric(IMeasurement parent, bool isChannelResults = true, bool isWin2 = false)
        {
            _ParentMeas = parent;
            _data = _ParentMeas.DataDictionary;

            _isChannelResults = isChannelResults;
            _isWin2 = isWin2;
            BindData();
            InitializeComponent();
            DefaultMetrics = _channelSummaryResultsMimo;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _channelSummaryResultsMimo =
                new EvmMaxAvgResultsMimo(4, false, false, _isWin2, false, false);
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Size = new System.Drawing.Size(1000, 616);
            //
            // _channelSummaryResultsMimo
            //
            this._channelSummaryResultsMimo.AnnotationOn = true;
            this._channelSummaryResultsMimo.BackColor = System.Drawing.SystemColors.ControlText;
            this._channelSummaryResultsMimo.CausesValidation = false;
            this._channelSummaryResultsMimo.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this._channelSummaryResultsMimo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._channelSummaryResultsMimo.Location = new System.Drawing.Point(0, 0);
            this._channelSummaryResultsMimo.MetricsAquaColor = System.Drawing.Color.Aqua;
            this._channelSummaryResultsMimo.MetricsBackColor = System.Drawing.Color.Black;
            this._channelSummaryResultsMimo.MetricsRedColor = System.Drawing.Color.Red;
            this._channelSummaryResultsMimo.MetricsTextColor = System.Drawing.Color.White;
            this._channelSummaryResultsMimo.MetricsWhiteColor = System.Drawing.Color.White;
            this._channelSummaryResultsMimo.MetricsYellowColor = System.Drawing.Color.Yellow;
            this._channelSummaryResultsMimo.Name = "_channelSummaryResultsMimo";
            this._channelSummaryResultsMimo.Size = new System.Drawing.Size(1000, 616);
            this._channelSummaryResultsMimo.TabIndex = 1;
            this._channelSummaryResultsMimo.Theme = Themes.Default;
            // 
            // WlanNumericResultsMimo
            // 
            this.Controls.Add(_channelSummaryResultsMimo);
            this.Name = "WlanNumericResultsMimo";
            this.Size = new System.Drawing.Size(1000, 616);
            this.Controls.SetChildIndex(this._channelSummaryResultsMimo, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #region ControlActivate/Inactivate
        /// <summary>
        /// When the measurement becomes visible again - update the display
        /// </summary>
        public void ControlActivate()
        {
            EventConnectionManager.Add(_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the measurement is no longer visible remove the dirty marker handling
        /// </summary>
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(_dirtyMarker);
        }
        #endregion

        #region ConvertPercentTodB/ComposeDisplayString
        private float ConvertPercentTodB(float fVal)
        {
            try
            {
                fVal = (float)(20 * Math.Log10(fVal / 100));
            }
            catch (Exception)
            {
                fVal = 0;
            }

            return fVal;
        }

        private string ComposeDisplayString(float fVal, bool toDb = false, string suffix = "")
        {
            string strVal = "";
            if (toDb)
            {
                strVal = ConvertPercentTodB(fVal).ToString();
            }
            else
            {
                strVal = fVal.ToString();
            }

            strVal += suffix.Trim().Length > 0 ? " " + suffix.Trim() : "";
            return strVal;
        }

        #endregion

        /// <summary>
        /// Bind to the data all at once.
        /// </summary>
        public void BindData()
        {
            _mimoType = _data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            _radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            _dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_RmsEvmFailStatus = _data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm
                .NameStrings.RmsEvmFailStatus);
            m_IQOffsetFailStatus = _data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm
                .NameStrings.IQOffsetFailStatus);
            m_FreqErrPpmFailStatus = _data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm
                .NameStrings.FreqErrorFailStatus);
            m_SymClkErrFailStatus = _data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm
                .NameStrings.ClockErrorFailStatus);

            _rmsEvmMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChArray);
            _rmsEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChArray);
            _peakEvmMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChArray);
            _peakEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChArray);
            _pilotEvmMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChArray);
            _pilotEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChArray);
            _dataEvmMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChArray);
            _dataEvmAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChArray);

            _iqGainImbalanceMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChArray);
            _iqGainImbalanceAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChArray);
            _iqOffsetMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChArray);
            _iqOffsetAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChArray);
            _iqQuadrErrorMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChArray);
            _iqQuadrErrorAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChArray);
            _iqTimingSkewMaxChArray = _data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChArray);
            _iqTimingSkewAvgChArray = _data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChArray);
            _crossPwrMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChArray);
            _crossPwrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChArray);
            _syncCorrMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChArray);
            _syncCorrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChArray);

            _avgPwrMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChArray);
            _avgPwrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChArray);
            _pkPwrMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChArray);
            _pkPwrAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChArray);
            _timeOffsetMaxChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetMaxChArray);
            _timeOffsetAvgChArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChArray);

            _rmsEvmMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxArray);
            _rmsEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgArray);
            _peakEvmMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxArray);
            _peakEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgArray);

            _pilotEvmMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxArray);
            _pilotEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgArray);
            _dataEvmMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxArray);
            _dataEvmAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgArray);

            _cpeMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxArray);
            _cpeAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgArray);
            _cpeDegreeMaxStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxArray);
            _cpeDegreeAvgStrmArray = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgArray);

            _streamRmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamRmsEvmPassedArray);

            m_Seg2RmsEvmFailStatus = _data.SafeGet<IBooleanParameter>(NameStrings.Seg2RmsEvmFailStatus);
            m_Seg2IQOffsetFailStatus = _data.SafeGet<IBooleanParameter>(NameStrings.Seg2IQOffsetFailStatus);
            m_Seg2FreqErrPpmFailStatus = _data.SafeGet<IBooleanParameter>(NameStrings.Seg2FreqErrorFailStatus);
            m_Seg2SymClkErrFailStatus = _data.SafeGet<IBooleanParameter>(NameStrings.Seg2ClockErrorFailStatus);

            _rmsEvmMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxChSeg2Array);
            _rmsEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgChSeg2Array);
            _peakEvmMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxChSeg2Array);
            _peakEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgChSeg2Array);
            _pilotEvmMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxChSeg2Array);
            _pilotEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgChSeg2Array);
            _dataEvmMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxChSeg2Array);
            _dataEvmAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgChSeg2Array);

            _iqGainImbalanceMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceMaxChSeg2Array);
            _iqGainImbalanceAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQGainImbalanceAvgChSeg2Array);
            _iqOffsetMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetMaxChSeg2Array);
            _iqOffsetAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQOffsetAvgChSeg2Array);
            _iqQuadrErrorMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorMaxChSeg2Array);
            _iqQuadrErrorAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.IQQuadrErrorAvgChSeg2Array);
            _iqTimingSkewMaxChSeg2Array = _data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChSeg2Array);
            _iqTimingSkewAvgChSeg2Array = _data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChSeg2Array);
            _crossPwrMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrMaxChSeg2Array);
            _crossPwrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CrossPwrAvgChSeg2Array);
            _syncCorrMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrMaxChSeg2Array);
            _syncCorrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.SyncCorrAvgChSeg2Array);

            _avgPwrMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChSeg2Array);
            _avgPwrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChSeg2Array);
            _pkPwrMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChSeg2Array);
            _pkPwrAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChSeg2Array);
            _timeOffsetMaxChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetMaxChSeg2Array);
            _timeOffsetAvgChSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.TimeOffsetAvgChSeg2Array);

            _rmsEvmMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxSeg2Array);
            _rmsEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgSeg2Array);
            _peakEvmMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxSeg2Array);
            _peakEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgSeg2Array);

            _pilotEvmMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxSeg2Array);
            _pilotEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgSeg2Array);
            _dataEvmMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxSeg2Array);
            _dataEvmAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgSeg2Array);

            _cpeMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxSeg2Array);
            _cpeAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgSeg2Array);
            _cpeDegreeMaxStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxSeg2Array);
            _cpeDegreeAvgStrmSeg2Array = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgSeg2Array);

            _streamSeg2RmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamSeg2RmsEvmPassedArray);

            _strmOut = _data[Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut] as IIntParameter;

            strm_ch = WlanEvmMimo.GetChannelStreamNumber(_mimoType);
        }

        /// <summary>
        /// DrawResults
        /// </summary>
        public void DrawResults()
        {
            this.BackColor = _channelSummaryResultsMimo.MetricsBackColor;

            BindData();

            int numMetrics = _channelSummaryResultsMimo.ChanColLabel.Length;
            for (int j = 0; j < numMetrics; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    _channelSummaryResultsMimo[j, i, false].Text = "";
                    _channelSummaryResultsMimo[j, i, true].Text = "";
                    _channelSummaryResultsMimo[j, i, true].ForeColor = Color.White;
                    _channelSummaryResultsMimo[j, i, false].ForeColor = Color.White;
                }
            }

            if (_isChannelResults == true)
            {
                if (Utilities.IsTwo80(_radioStd) == false)
                {
                    int index = 0;
                    if (_isWin2)
                    {
                        index = 4;
                    }

                    int STRMs_ch = strm_ch > 4 ? 4 : strm_ch;
                    for (int i = 0; i < STRMs_ch; i++)
                    {
                        _channelSummaryResultsMimo[0, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[1, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[2, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[3, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[4, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[5, i, true].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChArray)[i + index]);
                        _channelSummaryResultsMimo[6, i, true].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChArray)[i + index]);

                        _channelSummaryResultsMimo[7, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[8, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[9, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[10, i, true].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChArray)[i + index]);
                        _channelSummaryResultsMimo[11, i, true].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrMaxChArray, "", i + index)) : "---";
                        _channelSummaryResultsMimo[12, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrMaxChArray, "", i + index));

                        _channelSummaryResultsMimo[13, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChArray, "", i + index));
                        _channelSummaryResultsMimo[14, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChArray, "", i + index));


                        //Average
                        _channelSummaryResultsMimo[0, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[1, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[2, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[3, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[4, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[5, i, false].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChArray)[i + index]);
                        _channelSummaryResultsMimo[6, i, false].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChArray)[i + index]);

                        _channelSummaryResultsMimo[7, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[8, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[9, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[10, i, false].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChArray)[i + index]);
                        _channelSummaryResultsMimo[11, i, false].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrAvgChArray, "", i + index)) : "---";
                        _channelSummaryResultsMimo[12, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrAvgChArray, "", i + index));

                        _channelSummaryResultsMimo[13, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", i + index));
                        _channelSummaryResultsMimo[14, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", i + index));
                    }
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x280 || (WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x2)
                {
                    for (int i = 0; i < strm_ch; i++)
                    {
                        _channelSummaryResultsMimo[0, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxChArray, "", i));
                        _channelSummaryResultsMimo[1, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxChArray, "", i));
                        _channelSummaryResultsMimo[2, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxChArray, "", i));
                        _channelSummaryResultsMimo[3, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxChArray, "", i));
                        _channelSummaryResultsMimo[4, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrMaxChArray, "", i));
                        _channelSummaryResultsMimo[5, i, true].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChArray)[i]);
                        _channelSummaryResultsMimo[6, i, true].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChArray)[i]);

                        _channelSummaryResultsMimo[7, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceMaxChArray, "", i));
                        _channelSummaryResultsMimo[8, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetMaxChArray, "", i));
                        _channelSummaryResultsMimo[9, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorMaxChArray, "", i));
                        _channelSummaryResultsMimo[10, i, true].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChArray)[i]);
                        _channelSummaryResultsMimo[11, i, true].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrMaxChArray, "", i)) : "---";
                        _channelSummaryResultsMimo[12, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrMaxChArray, "", i));

                        _channelSummaryResultsMimo[13, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChArray, "", i));
                        _channelSummaryResultsMimo[14, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChArray, "", i));


                        //Average
                        _channelSummaryResultsMimo[0, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", i));
                        _channelSummaryResultsMimo[1, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", i));
                        _channelSummaryResultsMimo[2, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", i));
                        _channelSummaryResultsMimo[3, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", i));
                        _channelSummaryResultsMimo[4, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", i));
                        _channelSummaryResultsMimo[5, i, false].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChArray)[i]);
                        _channelSummaryResultsMimo[6, i, false].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChArray)[i]);

                        _channelSummaryResultsMimo[7, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceAvgChArray, "", i));
                        _channelSummaryResultsMimo[8, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetAvgChArray, "", i));
                        _channelSummaryResultsMimo[9, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorAvgChArray, "", i));
                        _channelSummaryResultsMimo[10, i, false].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChArray)[i]);
                        _channelSummaryResultsMimo[11, i, false].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrAvgChArray, "", i)) : "---";
                        _channelSummaryResultsMimo[12, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrAvgChArray, "", i));

                        _channelSummaryResultsMimo[13, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", i));
                        _channelSummaryResultsMimo[14, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", i));

                        _channelSummaryResultsMimo[0, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[1, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[2, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[3, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[4, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[5, i + 2, true].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChSeg2Array)[i]);
                        _channelSummaryResultsMimo[6, i + 2, true].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChSeg2Array)[i]);

                        _channelSummaryResultsMimo[7, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[8, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[9, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[10, i + 2, true].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChSeg2Array)[i]);
                        _channelSummaryResultsMimo[11, i + 2, true].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrMaxChSeg2Array, "", i)) : "---";
                        _channelSummaryResultsMimo[12, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrMaxChSeg2Array, "", i));

                        _channelSummaryResultsMimo[13, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChSeg2Array, "", i));
                        _channelSummaryResultsMimo[14, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChSeg2Array, "", i));


                        //Average
                        _channelSummaryResultsMimo[0, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[1, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[2, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[3, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[4, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[5, i + 2, false].Text =
                            ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChSeg2Array)[i]);
                        _channelSummaryResultsMimo[6, i + 2, false].Text =
                            ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChSeg2Array)[i]);

                        _channelSummaryResultsMimo[7, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[8, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[9, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[10, i + 2, false].Text =
                            ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChSeg2Array)[i]);
                        _channelSummaryResultsMimo[11, i + 2, false].Text =
                            _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrAvgChSeg2Array, "", i)) : "---";
                        _channelSummaryResultsMimo[12, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrAvgChSeg2Array, "", i));

                        _channelSummaryResultsMimo[13, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChSeg2Array, "", i));
                        _channelSummaryResultsMimo[14, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChSeg2Array, "", i));
                    }
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO4x4)
                {
                    if (!_isWin2)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            _channelSummaryResultsMimo[0, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxChArray, "", i));
                            _channelSummaryResultsMimo[1, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxChArray, "", i));
                            _channelSummaryResultsMimo[2, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxChArray, "", i));
                            _channelSummaryResultsMimo[3, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxChArray, "", i));
                            _channelSummaryResultsMimo[4, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrMaxChArray, "", i));
                            _channelSummaryResultsMimo[5, i, true].Text =
                                ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChArray)[i]);
                            _channelSummaryResultsMimo[6, i, true].Text =
                                ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChArray)[i]);

                            _channelSummaryResultsMimo[7, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceMaxChArray, "", i));
                            _channelSummaryResultsMimo[8, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetMaxChArray, "", i));
                            _channelSummaryResultsMimo[9, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorMaxChArray, "", i));
                            _channelSummaryResultsMimo[10, i, true].Text =
                                ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChArray)[i]);
                            _channelSummaryResultsMimo[11, i, true].Text =
                                _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrMaxChArray, "", i)) : "---";
                            _channelSummaryResultsMimo[12, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrMaxChArray, "", i));

                            _channelSummaryResultsMimo[13, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChArray, "", i));
                            _channelSummaryResultsMimo[14, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChArray, "", i));

                            //Avgerage
                            _channelSummaryResultsMimo[0, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChArray, "", i));
                            _channelSummaryResultsMimo[1, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChArray, "", i));
                            _channelSummaryResultsMimo[2, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChArray, "", i));
                            _channelSummaryResultsMimo[3, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChArray, "", i));
                            _channelSummaryResultsMimo[4, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChArray, "", i));
                            _channelSummaryResultsMimo[5, i, false].Text =
                                ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChArray)[i]);
                            _channelSummaryResultsMimo[6, i, false].Text =
                                ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChArray)[i]);
                            
                            _channelSummaryResultsMimo[7, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceAvgChArray, "", i));
                            _channelSummaryResultsMimo[8, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetAvgChArray, "", i));
                            _channelSummaryResultsMimo[9, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorAvgChArray, "", i));
                            _channelSummaryResultsMimo[10, i, false].Text =
                                ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChArray)[i]);
                            _channelSummaryResultsMimo[11, i, false].Text =
                                _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrAvgChArray, "", i)) : "---";
                            _channelSummaryResultsMimo[12, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrAvgChArray, "", i));

                            _channelSummaryResultsMimo[13, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray, "", i));
                            _channelSummaryResultsMimo[14, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray, "", i));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            _channelSummaryResultsMimo[0, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[1, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[2, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[3, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[4, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[5, i, true].Text =
                                ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmMaxChSeg2Array)[i]);
                            _channelSummaryResultsMimo[6, i, true].Text =
                                ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrMaxChSeg2Array)[i]);

                            _channelSummaryResultsMimo[7, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[8, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[9, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[10, i, true].Text =
                                ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewMaxChSeg2Array)[i]);
                            _channelSummaryResultsMimo[11,i, true].Text =
                                _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrMaxChSeg2Array, "", i)) : "---";
                            _channelSummaryResultsMimo[12, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrMaxChSeg2Array, "", i));

                            _channelSummaryResultsMimo[13, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChSeg2Array, "", i));
                            _channelSummaryResultsMimo[14, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChSeg2Array, "", i));

                            //Avgerage
                            _channelSummaryResultsMimo[0, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[1, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[2, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[3, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[4, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.FreqErrAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[5, i, false].Text =
                                ShowClockError(5, _data.SafeGet<IDoubleParameterArray>(NameStrings.FreqErrPpmAvgChSeg2Array)[i]);
                            _channelSummaryResultsMimo[6, i, false].Text =
                                ShowClockError(6, _data.SafeGet<IDoubleParameterArray>(NameStrings.SymClkErrAvgChSeg2Array)[i]);

                            _channelSummaryResultsMimo[7, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQGainImbalanceAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[8, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQOffsetAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[9, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.IQQuadrErrorAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[10, i, false].Text =
                                ShowTimingSkew(_data.SafeGet<ITimeParameterArray>(NameStrings.IQTimingSkewAvgChSeg2Array)[i]);
                            _channelSummaryResultsMimo[11,i, false].Text =
                                _strmOut.Value > 1 ? string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CrossPwrAvgChSeg2Array, "", i)) : "---";
                            _channelSummaryResultsMimo[12, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.SyncCorrAvgChSeg2Array, "", i));

                            _channelSummaryResultsMimo[13, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChSeg2Array, "", i));
                            _channelSummaryResultsMimo[14, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChSeg2Array, "", i));
                        }
                    }
                }
            }
            else 
            {
                if (Utilities.IsTwo80(_radioStd) == false)
                {
                    int index = 0;
                    if (_isWin2)
                    {
                        index = 4;
                    }

                    int STRMs_ch = strm_ch > 4 ? 4 : strm_ch;
                    for (int i = 0; i < STRMs_ch; i++)
                    {
                        _channelSummaryResultsMimo[0, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxArray, "", i + index));
                        _channelSummaryResultsMimo[1, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxArray, "", i + index));
                        _channelSummaryResultsMimo[2, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxArray, "", i + index));
                        _channelSummaryResultsMimo[3, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxArray, "", i + index));
                        _channelSummaryResultsMimo[4, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeMaxArray, "", i  + index));
                        _channelSummaryResultsMimo[5, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeMaxArray, "", i  + index));

                        //Average
                        _channelSummaryResultsMimo[0, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", i  + index));
                        _channelSummaryResultsMimo[1, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", i  + index));
                        _channelSummaryResultsMimo[2, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", i  + index));
                        _channelSummaryResultsMimo[3, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", i  + index));
                        _channelSummaryResultsMimo[4, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeAvgArray, "", i  + index));
                        _channelSummaryResultsMimo[5, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeAvgArray, "", i + index));
                    }
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x280 || (WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x2)
                {
                    for (int i = 0; i < strm_ch; i++)
                    {
                        _channelSummaryResultsMimo[0, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxArray, "", i));
                        _channelSummaryResultsMimo[1, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxArray, "", i));
                        _channelSummaryResultsMimo[2, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxArray, "", i));
                        _channelSummaryResultsMimo[3, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxArray, "", i));
                        _channelSummaryResultsMimo[4, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeMaxArray, "", i));
                        _channelSummaryResultsMimo[5, i, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeMaxArray, "", i));

                        //Average
                        _channelSummaryResultsMimo[0, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", i));
                        _channelSummaryResultsMimo[1, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", i));
                        _channelSummaryResultsMimo[2, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", i));
                        _channelSummaryResultsMimo[3, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", i));
                        _channelSummaryResultsMimo[4, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeAvgArray, "", i));
                        _channelSummaryResultsMimo[5, i, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeAvgArray, "", i));

                        _channelSummaryResultsMimo[0, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxSeg2Array, "", i));
                        _channelSummaryResultsMimo[1, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxSeg2Array, "", i));
                        _channelSummaryResultsMimo[2, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxSeg2Array, "", i));
                        _channelSummaryResultsMimo[3, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxSeg2Array, "", i));
                        _channelSummaryResultsMimo[4, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeMaxSeg2Array, "", i));
                        _channelSummaryResultsMimo[5, i + 2, true].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeMaxSeg2Array, "", i));

                        //Average
                        _channelSummaryResultsMimo[0, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgSeg2Array, "", i));
                        _channelSummaryResultsMimo[1, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgSeg2Array, "", i));
                        _channelSummaryResultsMimo[2, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgSeg2Array, "", i));
                        _channelSummaryResultsMimo[3, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgSeg2Array, "", i));
                        _channelSummaryResultsMimo[4, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeAvgSeg2Array, "", i));
                        _channelSummaryResultsMimo[5, i + 2, false].Text =
                            string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeAvgSeg2Array, "", i));
                    }
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO4x4)
                {
                    if (!_isWin2)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            _channelSummaryResultsMimo[0, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxArray, "", i));
                            _channelSummaryResultsMimo[1, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxArray, "", i));
                            _channelSummaryResultsMimo[2, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxArray, "", i));
                            _channelSummaryResultsMimo[3, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxArray, "", i));
                            _channelSummaryResultsMimo[4, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeMaxArray, "", i));
                            _channelSummaryResultsMimo[5, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeMaxArray, "", i));

                            //Avgerage
                            _channelSummaryResultsMimo[0, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray, "", i));
                            _channelSummaryResultsMimo[1, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray, "", i));
                            _channelSummaryResultsMimo[2, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray, "", i));
                            _channelSummaryResultsMimo[3, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray, "", i));
                            _channelSummaryResultsMimo[4, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeAvgArray, "", i));
                            _channelSummaryResultsMimo[5, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeAvgArray, "", i));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            _channelSummaryResultsMimo[0, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxSeg2Array, "", i));
                            _channelSummaryResultsMimo[1, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxSeg2Array, "", i));
                            _channelSummaryResultsMimo[2, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxSeg2Array, "", i));
                            _channelSummaryResultsMimo[3, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxSeg2Array, "", i));
                            _channelSummaryResultsMimo[4, i, true].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeMaxSeg2Array, "", i));

                            //Avgerage
                            _channelSummaryResultsMimo[0, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgSeg2Array, "", i));
                            _channelSummaryResultsMimo[1, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgSeg2Array, "", i));
                            _channelSummaryResultsMimo[2, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgSeg2Array, "", i));
                            _channelSummaryResultsMimo[3, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgSeg2Array, "", i));
                            _channelSummaryResultsMimo[4, i, false].Text =
                                string.Format("{0:S}", Utilities.GetFormattedValue(_data, NameStrings.CpeAvgSeg2Array, "", i));
                        }
                    }
                }
            }

            limitTest();
            //MIMO 80
            if (Utilities.IsTwo80(_radioStd))
            {
                if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x280)
                {
                    _is2x2Two80 = true;
                    _isSiso80 = false;
                    _is4x4Two80 = false;
                    _isWin2 = false;
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x2)
                {
                    _is2x2Two80 = false;
                    _isSiso80 = true;
                    _is4x4Two80 = false;
                    _isWin2 = false;
                }
                else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO4x4)
                {
                    _is2x2Two80 = false;
                    _isSiso80 = false;
                    _is4x4Two80 = true;
                }
            }
            else
            {
                _is2x2Two80 = false;
                _isSiso80 = false;
                _is4x4Two80 = false;
            }
            

            _channelSummaryResultsMimo.DrawResults(strm_ch, _isChannelResults, _is2x2Two80, _isSiso80, _isWin2,_is4x4Two80);
            Invalidate();
        }

        private string ShowClockError(int index, IDoubleParameter clockErr)
        {
            string strClockError = string.Empty;
            double clockErrFormat = Math.Abs(clockErr.Value);
            if (clockErrFormat < 1000)
            {
                double ppmer = clockErr.Value;
                if (clockErrFormat == 999)
                {
                    strClockError = ppmer.ToString("F1");
                }
                else
                {
                    strClockError = ppmer.ToString("F4");
                }
            }
            else if (clockErrFormat >= 1e3 && clockErrFormat < 1e6)
            {
                double ppmer = clockErr.Value / 1e3;
                strClockError = ppmer.ToString("F4");
                strClockError = strClockError + " k";
            }
            else if (clockErrFormat >= 1e6 && clockErrFormat < 1e9)
            {
                double ppmer = clockErr.Value / 1e6;
                strClockError = ppmer.ToString("F4");
                strClockError = strClockError + " M";
            }

            else if (clockErrFormat >= 1e9)
            {
                strClockError = (clockErr.Value / 1e9).ToString("F4");
                strClockError = strClockError + " G";
            }

            return strClockError;
        }

        private string ShowTimingSkew(ITimeParameter iqTimingSkew)
        {
            string strTimingSkew = string.Empty;
            double timeSkewFormat = Math.Abs(iqTimingSkew.Value);
            if (timeSkewFormat >= 1 && timeSkewFormat < 1e3)
            {
                double skew = iqTimingSkew.Value;
                if (timeSkewFormat == 999)
                {
                    strTimingSkew = skew.ToString("F1");
                }
                else
                {
                    strTimingSkew = skew.ToString("F2");
                }
            }
            else if (timeSkewFormat >= 1e-3 && timeSkewFormat < 1)
            {
                double skew = iqTimingSkew.Value * 1e3;
                strTimingSkew = skew.ToString("F2");
                strTimingSkew = strTimingSkew + " G";
            }
            else if (timeSkewFormat >= 1e-6 && timeSkewFormat < 1e-3)
            {
                double skew = iqTimingSkew.Value * 1e6;
                strTimingSkew = skew.ToString("F2");
                strTimingSkew = strTimingSkew + " M";
            }
            else if (timeSkewFormat >= 1e-9 && timeSkewFormat < 1e-6)
            {
                double skew = iqTimingSkew.Value * 1e9;
                strTimingSkew = skew.ToString("F2");
                strTimingSkew = strTimingSkew + " k";
            }
            else if (timeSkewFormat < 1e-9)
            {
                double skew = iqTimingSkew.Value * 1e12;
                strTimingSkew = skew.ToString("F2");
            }

            return strTimingSkew;
        }

        private void limitTest()
        {
            int index = 0;
            if (_isWin2)
            {
                index = 4;
            }

            int STRMs_ch = _strmOut.Value == 8 ? 4 : _strmOut.Value;
            if (_strmOut.Value <= 4 || (_strmOut.Value == 8 && _isWin2 == false))
            {
                for (int i = 0; i < STRMs_ch; i++)
                {
                    if (_isChannelResults == false)
                    {
                        if (_streamRmsEvmPassedArray[i].Value == false)
                        {
                            _channelSummaryResultsMimo[0, i, false].ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        if (m_IQOffsetFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[8, i, false].ForeColor = Color.Red;
                        }
                        if (m_FreqErrPpmFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[4, i, true].ForeColor = Color.Red;
                            _channelSummaryResultsMimo[5, i, true].ForeColor = Color.Red;
                        }
                        if (m_SymClkErrFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[6, i, true].ForeColor = Color.Red;
                        }
                    }
                }
            }
            else if (_strmOut.Value == 8 && _isWin2)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (_isChannelResults == false)
                    {
                        if (_streamRmsEvmPassedArray[i + index].Value == false)
                        {
                            _channelSummaryResultsMimo[0, i, false].ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        if (m_IQOffsetFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[8, i, false].ForeColor = Color.Red;
                        }
                        if (m_FreqErrPpmFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[4, i, true].ForeColor = Color.Red;
                            _channelSummaryResultsMimo[5, i, true].ForeColor = Color.Red;
                        }
                        if (m_SymClkErrFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[6, i, true].ForeColor = Color.Red;
                        }
                    }
                }
            }

            if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x280 || (WlanMimoType)_mimoType.Value == WlanMimoType.MIMO2x2)
            {
                index = 2;

                for (int i = 0; i < strm_ch; i++)
                {
                    if (_isChannelResults == false)
                    {
                        if (_streamSeg2RmsEvmPassedArray[i].Value == false)
                        {
                            _channelSummaryResultsMimo[0, i + index, false].ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        if (m_Seg2IQOffsetFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[8, i + index, false].ForeColor = Color.Red;
                        }
                        if (m_Seg2FreqErrPpmFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[4, i + index, true].ForeColor = Color.Red;
                            _channelSummaryResultsMimo[5, i + index, true].ForeColor = Color.Red;
                        }
                        if (m_Seg2SymClkErrFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[6, i + index, true].ForeColor = Color.Red;
                        }
                    }
                }
            }
            else if ((WlanMimoType)_mimoType.Value == WlanMimoType.MIMO4x4)
            {
                for (int i = 0; i < strm_ch; i++)
                {
                    if (_isChannelResults == false)
                    {
                        if (_streamSeg2RmsEvmPassedArray[i].Value == false)
                        {
                            _channelSummaryResultsMimo[0, i, false].ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        if (m_Seg2IQOffsetFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[8,i, false].ForeColor = Color.Red;
                        }
                        if (m_Seg2FreqErrPpmFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[4, i, true].ForeColor = Color.Red;
                            _channelSummaryResultsMimo[5, i, true].ForeColor = Color.Red;
                        }
                        if (m_Seg2SymClkErrFailStatus.Value == true)
                        {
                            _channelSummaryResultsMimo[6, i, true].ForeColor = Color.Red;
                        }
                    }
                }
            }
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate ()
            {
                var dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
                _channelSummaryResultsMimo.DirtyMarker.Visible = dirtyMarker.Value;
                _channelSummaryResultsMimo.Invalidate(false);
            });
        }
    }
}
