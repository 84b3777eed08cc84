/*
 * Shows scalar IQ error results as text fields in a metrics panel hosted by a ResultControl: EVM,
 * magnitude and phase error, total power ratio, channel power, and the channel code with its
 * symbol rate and modulation. After construction, InitializeParameters must be called to resolve
 * the parameter objects from the data dictionary. OnTraceDataUpdate then reads them on the UI
 * thread, formats each into a TextDisplay and invalidates the panel. Numeric results at or below
 * -999 show as "---", and OnRefresh repaints only for "ScalarResults".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using FrameworkGraph.Graph.BaseControls;
using MeasViewSettings;
using Agilent.SA.Physics;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.MAC.CalcResultsCdpCdma2k;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Summary description for IqError.
    /// </summary>
    [DesignerCategory("")]
    public class IqErrorMetrics : ResultControl
    {
        #region private values
        private Agilent.SA.Graph.IqErrorMetrics m_iqErrorMetrics;
        private IContainer components;
        private IDataDictionary m_data;
        private IEnumParameter<RadioDevice> m_deviceSelection;
        private IEnumParameter m_measType;
        private IDoubleParameter m_sresSymbolEvmRms;
        private IDoubleParameter m_sresSymbolEvmPeak;
        private IDoubleParameter m_sresSymbolMagError;
        private IDoubleParameter m_sresSymbolPhaseError;
        private IDoubleParameter m_sresTotalPowerByChip;
        private IDoubleParameter m_sresAvgChannelPower;
        private IIntParameter m_sresModScheme;
        private IIntParameter m_sresCodeLevel;
        private IIntParameter m_sresCodeNumber;
        #endregion

        #region initparamerter / init() / definision-propertys

        public IqErrorMetrics()
        {
            InitializeComponent();
            // m_iqErrorMetrics is only created inside InitializeComponent, so this assignment must
            // follow that call.
            DefaultMetrics = m_iqErrorMetrics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Agilent.SA.Graph.IqErrorMetrics IqErrMetrics
        {
            get { return m_iqErrorMetrics; }
        }

        /// <summary>
        /// Must be called before OnTraceDataUpdate runs, since that handler reads every field
        /// resolved here.
        /// </summary>
        public void InitializeParameters(IDataDictionary data)
        {
            m_data = data;
            InitializeParameterObjects();               // Make Measurement Parameters Available
            InitializeResultObjects();                  // Make Measurement Results Available
        }

        private void InitializeParameterObjects()
        {
            m_deviceSelection = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
        }

        /// <summary>
        /// Besides resolving the results, this hides the three panel fields that this measurement
        /// does not fill.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_sresSymbolEvmRms = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmRms);
            m_sresSymbolEvmPeak = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmPeak);
            m_sresSymbolMagError = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolMagError);
            m_sresSymbolPhaseError = m_data.SafeGet<IDoubleParameter>(NameStrings.SresSymbolPhaseError);
            m_sresTotalPowerByChip = m_data.SafeGet<IDoubleParameter>(NameStrings.SresTotalPowerByChip);
            m_sresAvgChannelPower = m_data.SafeGet<IDoubleParameter>(NameStrings.SresAvgChannelPower);

            // hide "LabelTDpch", "ValueTau", "ValueSymbsAndSlot"
            m_iqErrorMetrics.LabelTDpch.Visible = false;
            m_iqErrorMetrics.ValueTau.Visible = false;
            m_iqErrorMetrics.ValueSymbsAndSlot.Visible = false;

            m_sresModScheme = m_data.SafeGet<IIntParameter>(NameStrings.SresModScheme);
            m_sresCodeLevel = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
            m_sresCodeNumber = m_data.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
        }
        #endregion

        #region Component Designer generated code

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
        #endregion

        #region Metrics display
        private bool IsBase()
        {
            if (m_deviceSelection.Value == RadioDevice.BTS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The caller passes 2^codeLevel, so codeLevel 4 with code number 3 gives "W16(3)". A
        /// negative codeLevel gives a fraction that casts to 0, and like a negative index it yields
        /// "W-(-)".
        /// </summary>
        private string GenChannelInfoText(int codeLevel, int codeIndex)
        {
            string channelInfoStr;

            if (codeLevel > 0 && codeIndex >= 0)
            {
                // base, walsh(0:15), subrate
                channelInfoStr = "W" + codeLevel.ToString() + "(" + codeIndex.ToString() + ")";
            }
            else
            {
                channelInfoStr = "W-(-)";
            }

            return channelInfoStr;

        }

        /// <summary>
        /// The external format makes the control show the string exactly as given.
        /// </summary>
        private void SetTextDisplayString(TextDisplay tx, string text)
        {
            tx.UseExternalFormat = true;
            tx.FormatedString = text;
        }

        /// <summary>
        /// Values at or below -999, and NaN, since the comparison is then false, show as "---"
        /// instead of a number in the given format.
        /// </summary>
        private void SetTextDisplayDoubleValue(TextDisplay tx, double txValue, string format)
        {
            if (txValue > -999)
            {
                tx.UseExternalFormat = false;
                tx.FormatType = format;
                tx.Value = txValue;
            }
            else
            {
                tx.UseExternalFormat = true;
                tx.FormatedString = "---";
            }

        }

        /// <summary>
        /// ModQuality results are relative, so they read in dBc; every other type is labelled dBm.
        /// </summary>
        private string UnitDbStringByMeasType(MeasResultsType measType)
        {
            return (measType == MeasResultsType.ModQuality)
                            ? "dBc" : "dBm";
        }
        #endregion

        #region eventManagement

        /// <summary>
        /// Builds the code text from the channel code, the symbol rate and the modulation name,
        /// then writes the five numeric results and the channel power, and repaints once at the
        /// end.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(()=>
            {
            int codeLevel = m_sresCodeLevel.Value;
            int codeNumber = m_sresCodeNumber.Value;

            String modSchemeString = CalculateUtil.GetModSchemeInString(m_sresModScheme.Value);
            // chanComInfo
            String chanComInfo = GenChannelInfoText((int)System.Math.Pow(2, codeLevel), codeNumber);

            // Dividing by 1000 gives ksps, so 19200 becomes 19.2. The 7500 rate is written out
            // directly as "7.5".
            int symbRate = ProcCommon.GetSymbolRate(codeLevel);
            double symRate = symbRate / 1000.0;
            string symRateStr = (symbRate == 7500)
                                    ? "7.5" : Convert.ToString(symRate);

            string modCodeInfoStr = chanComInfo + " " + symRateStr + "ksps" + " " + modSchemeString;
            // code
            SetTextDisplayString(m_iqErrorMetrics.ValueCode, modCodeInfoStr);
            // Evm Rms
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmRms, m_sresSymbolEvmRms.Value, "F2");
            // Evm Peak
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueEvmPeak, m_sresSymbolEvmPeak.Value, "F2");
            // Mag Error
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueMagError, m_sresSymbolMagError.Value, "F2");
            // Phase Error
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValuePhaseError, m_sresSymbolPhaseError.Value, "F2");
            // Total Power Ratio
            SetTextDisplayDoubleValue(m_iqErrorMetrics.ValueTotalPower, m_sresTotalPowerByChip.Value, "F2");
            // Channel Power
            String channelPowerUnit;
            channelPowerUnit = UnitDbStringByMeasType((MeasResultsType)m_measType.Value);
            // Unlike the other values, channel power skips the -999 check, so it always shows a
            // number with two decimals.
            String avgChannelPower = m_sresAvgChannelPower.Value.ToString("F2");
            SetTextDisplayString(m_iqErrorMetrics.ValueChannelPower, avgChannelPower + " " + channelPowerUnit);

            m_iqErrorMetrics.Invalidate(false);
            }));
        }

        /// <summary>
        /// Unlike OnTraceDataUpdate, this runs on the caller's thread. The cast throws if e is not
        /// a RefreshEventArgs.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            Agilent.SA.EventConnection.RefreshEventArgs rea = (Agilent.SA.EventConnection.RefreshEventArgs)e;

            if (rea.RefreshType == "ScalarResults")
            {
                m_iqErrorMetrics.Invalidate(false);
            }
        }

        #endregion
    }
}
