/*
 * A result control that shows the scalar IQ-error results of one code channel as text. The text
 * sits in a hosted metrics panel that fills the control and is exposed as DefaultMetrics and
 * IqErrMetrics. InitializeParameters must run before any update; it looks up the radio-device and
 * result-type settings and the scalar result parameters. On each trace-data update the control
 * writes the channel, symbol-rate and modulation text, the symbol and slot count, six values to
 * two decimals and the tau value, then repaints; a "ScalarResults" refresh only repaints.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using System.Drawing;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    [DesignerCategory("")]
    public class IqErrorMetrics : ResultControl
    {
        private Agilent.SA.Graph.IqErrorMetrics m_iqErrorMetrics;

        // Designer Constructor
        public IqErrorMetrics()
        {
            // InitializeComponent creates the panel, so it must run before the panel is assigned
            // as DefaultMetrics.
            InitializeComponent();

            DefaultMetrics = m_iqErrorMetrics;
        }

        public Agilent.SA.Graph.IqErrorMetrics IqErrMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel docks to fill the 440 by 280 control. The later SetChildIndex call moves the
        /// border to index 0, the front of the z-order, so the border is drawn over the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_iqErrorMetrics = new Agilent.SA.Graph.IqErrorMetrics();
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
            // 
            // IqErrorMetrics
            // 
            this.Controls.Add(this.m_iqErrorMetrics);
            this.Name = "IqErrorMetrics";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        public void InitializeParameters(Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            m_data = data;

            InitializeParameterObjects();
            InitializeResultObjects();
        }

        private void InitializeParameterObjects()
        {
            // The device is read through the indexer with a direct cast rather than through
            // SafeGet.
            m_deviceSelection = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
        }

        private void InitializeResultObjects()
        {
            m_sresSymbolEvmRms = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmRms);
            m_sresSymbolEvmPeak = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmPeak);
            m_sresSymbolMagError = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolMagError);
            m_sresSymbolPhaseError = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolPhaseError);
            m_sresTotalPowerByChip = m_data.SafeGet<IDoubleParameter>(NameStrings.SresTotalPowerByChip);
            m_sresAvgChannelPower = m_data.SafeGet<IDoubleParameter>(NameStrings.SresAvgChannelPower);
            m_sresTDpch = m_data.SafeGet<IIntParameter>(NameStrings.SresTDpch);
            m_sresModScheme = m_data.SafeGet<IIntParameter>(NameStrings.SresModScheme);
            m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
            m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
            m_sresMeasInterval = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);

        }

        #region Base implementation
        /// <summary>
        /// Only a BTS selection counts as base; this decides the form of the modulation text and
        /// whether tau is shown.
        /// </summary>
        private bool IsBase()
        {
            if (m_deviceSelection.Value == (RadioDevice)RadioDevice.BTS)
            {
                return true;
            }
            return false;
        }

        private void SetUnit()
        {
            // A relative result type shows channel power in dBc; any other type shows dBm.
            if ((MeasResultsType)m_measType.Value == MeasResultsType.REL)
            {
                m_iqErrorMetrics.ValueChannelPower.Unit = UnitString.DBC;
            }
            else
            {
                m_iqErrorMetrics.ValueChannelPower.Unit = UnitString.DBM;
            }
        }

        /// <summary>
        /// Besides returning the symbol and slot text, this writes the code-channel text into
        /// ValueCode.
        /// </summary>
        private string GetSymbolSlotText()
        {
            int codeLevel = (int)m_sresCodeLevel.Value;
            int codeNumber = (int)m_sresCodeNumber.Value;

            string modString;
            if (IsBase())
            {
                modString = CalculateUtil.GetModSchemeInString((int)m_sresModScheme.Value);
            }
            else
            {
                modString = CalculateUtil.GetModSchemeIQInString((int)m_sresModScheme.Value);
            }

            string code = WcdmaCommonUtil.GenChannelInfoText(codeLevel, codeNumber);

            int symbolRateInt = WcdmaDemodCommon.GetSymbolRate(codeLevel);

            // Integer division truncates, so 7500 would read as 7; the next line writes "7.5" for
            // that rate, while 15000 gives "15".
            int symbolRateKsps = symbolRateInt / 1000;

            string symbolRate = symbolRateInt == SymbolRate.SR_7500 ? "7.5" : symbolRateKsps.ToString(); // Deal with the special spec case of 7.5Ksps.
            string codeInfo = code + " " + symbolRate + "ksps" + " " + modString;
            WcdmaCommonUtil.SetTextDisplayString(m_iqErrorMetrics.ValueCode, codeInfo);

            int slots = (int)m_sresMeasInterval.Value;

            int sympolsPerSlot = WcdmaCommonUtil.GetNumberOfSymbolPerSlot(symbolRateInt);
            // With 15 slots and 10 symbols per slot the text is "150 symbs (15 slots)".
            int symbol = slots * sympolsPerSlot;
            string symbolSlot = symbol.ToString() + " symbs " + "(" + slots.ToString() + " slots)";

            return symbolSlot;
        }
        #endregion

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                string symbolSlot = GetSymbolSlotText();

                WcdmaCommonUtil.SetTextDisplayString(m_iqErrorMetrics.ValueSymbsAndSlot, symbolSlot);

                SetUnit();

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmRms, m_sresSymbolEvmRms.Value, "F2");

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmPeak, m_sresSymbolEvmPeak.Value, "F2");

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueMagError, m_sresSymbolMagError.Value, "F2");

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValuePhaseError, m_sresSymbolPhaseError.Value, "F2");

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueTotalPower, m_sresTotalPowerByChip.Value, "F2");

                WcdmaCommonUtil.SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueChannelPower, m_sresAvgChannelPower.Value, "F2");

                // Tau is shown for base devices only; other devices show "---".
                if (IsBase())
                {
                    WcdmaCommonUtil.SetTextDisplayIntValue(m_iqErrorMetrics.ValueTau, m_sresTDpch.Value);
                }
                else
                {
                    WcdmaCommonUtil.SetTextDisplayString(m_iqErrorMetrics.ValueTau, "---");
                }
                
                m_iqErrorMetrics.Invalidate(false);
            });
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = (RefreshEventArgs)e;

            string refreshType = rea.RefreshType;
            // Only "ScalarResults" repaints; new values are written only by OnTraceDataUpdate.
            if (refreshType == "ScalarResults")
            {
                m_iqErrorMetrics.Invalidate(false);
            }
        }


        //Private Members
        private IContainer components;

        /// <summary>
        /// Set by InitializeParameters; every parameter field below is looked up from it.
        /// </summary>
        private IDataDictionary m_data;

        private IEnumParameter<RadioDevice> m_deviceSelection;
        private IEnumParameter m_measType;

        /// <summary>
        /// Scalar results read again on each trace-data update.
        /// </summary>
        private IDoubleParameter m_sresSymbolEvmRms;
        private IDoubleParameter m_sresSymbolEvmPeak;
        private IDoubleParameter m_sresSymbolMagError;
        private IDoubleParameter m_sresSymbolPhaseError;
        private IDoubleParameter m_sresTotalPowerByChip;
        private IDoubleParameter m_sresAvgChannelPower;

        private IIntParameter m_sresTDpch;
        private IIntParameter m_sresModScheme;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        private IIntParameter m_sresMeasInterval;
    }
}
