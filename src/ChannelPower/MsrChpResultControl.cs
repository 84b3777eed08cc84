/*
 * Shows the MSR channel power summary: total channel power, integration bandwidth, power spectral
 * density with its unit, and a table with one row per radio format in use. UpdateMetrics reads
 * these values from the shared data dictionary. Unless the result is marked dirty, it writes them
 * into the MsrChpResultDisplay child and then rebuilds the format table from the carrier list in
 * MsrEntireCarrierInfo. Each table row pairs a format's power from
 * MsrChpCompletePowerResultPerFormat with that format's channel bandwidth, scaled to Hz, kHz, MHz
 * or GHz.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.Forms;
using ComboBox = Xsa.Presentation.Forms.ComboBox;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class MsrChpResultControl : ResultControl
    {
        private MsrChpResultDisplay m_ChpResultMetrics;
        private System.ComponentModel.Container components;

        public MsrChpResultControl(IDataDictionary dic)
            : base(dic)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates m_ChpResultMetrics; before that call
            // the field is null.
            DefaultMetrics = m_ChpResultMetrics;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ChpResultMetrics = new MsrChpResultDisplay();
            this.SuspendLayout();
            // 
            // m_ChpResultMetrics
            // 
            this.m_ChpResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpResultMetrics.Name = "m_ChpResultMetrics";
            this.m_ChpResultMetrics.Size = new System.Drawing.Size(776, 144);
            this.m_ChpResultMetrics.TabIndex = 0;
            // 
            // MsrChpResultControl
            // 
            this.Controls.Add(this.m_ChpResultMetrics);
            this.Name = "MsrChpResultControl";
            this.Size = new System.Drawing.Size(776, 144);
            this.ResumeLayout(false);
        }

        #endregion

        internal void UpdateMetrics()
        {
            IDoubleParameter chpResult = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            IDoubleParameter powerSpecralDensityResult = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            bool dirty = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker").Value;
            // While DirtyMarker is set nothing is written, so the display keeps the values it
            // showed last.
            if (dirty)
            {
                return;
            }

            ResultMetrics.ChannelPower.FormatedString = chpResult.FormattedValue;
            double intBw = _dataDictionary.SafeGet<IDoubleParameter>("Integ BW").Value;
            // The bandwidth is formatted to four digits and parsed back to a double, and the unit
            // string is taken from the same raw value.
            ResultMetrics.IntegBw = Convert.ToDouble(NumericStringFormatter.ToFourDigitsString(intBw));
            ResultMetrics.IntegBwUnit = NumericStringFormatter.FreqUnitString(intBw);
            ResultMetrics.PowerSpectralDensity.FormatedString = powerSpecralDensityResult.FormattedValue;
            PowerSpectralDensityUnit currentPowerSpectralDensityUnit = (PowerSpectralDensityUnit)_dataDictionary.SafeGet<IEnumParameter>("PSD Unit").Value;
            // Any unit value other than PerMhz is shown as per Hz.
            if (currentPowerSpectralDensityUnit == PowerSpectralDensityUnit.PerMhz)
            {
                ResultMetrics.PsdUnit = "/MHz";
            }
            else
            {
                ResultMetrics.PsdUnit = "/Hz";
            }

            UpdateRadioFormatTable();
            ResultMetrics.Invalidate(false);
        }

        private void UpdateRadioFormatTable()
        {
            ResultMetrics.ChpFormat.Rows.Clear();
            Array radioFormats = Enum.GetValues(typeof(MsrRadioFormat));

            //   For the same radio formats, only one should be displayed.
            Dictionary<MsrRadioFormat, bool> isRadioFormatAdded = radioFormats.Cast<MsrRadioFormat>().ToDictionary(format => format, format => false);

            for (int i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
            {
                MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[i];
                MsrRadioFormat format = carrierInfo.RadioFormat;
                bool carrierMeasureOn = carrierInfo.MeasureOn;

                // Unmeasured carriers are skipped; for example, carriers with formats A, A, B
                // where only the first two are measured yield a single row, for A.
                if (!carrierMeasureOn)
                {
                    continue;
                }

                if (isRadioFormatAdded[format])
                {
                    continue;
                }

                isRadioFormatAdded[format] = true;
            }

            // Rows are added in enum order, not carrier order, after Rows.Clear above has removed
            // the previous table.
            foreach (MsrRadioFormat format in radioFormats)
            {
                AddChpFormatRow(isRadioFormatAdded, format);
            }
        }

        private void AddChpFormatRow(IDictionary<MsrRadioFormat, bool> isRadioFormatAdded, MsrRadioFormat format)
        {
            if (isRadioFormatAdded[format] == true)
            {
                string formatString = GetFormatString(format);
                string valueString = FormatFrequencyValueString(format);
                ResultMetrics.ChpFormat.Rows.Add(new object[] {formatString, valueString, string.Empty, string.Empty});
            }
        }

        private static string GetFormatString(MsrRadioFormat format)
        {
            string formatString = format == MsrRadioFormat.None ? "None" : format.GetGuiName();
            return formatString;
        }

        private string FormatFrequencyValueString(MsrRadioFormat radioFormat)
        {
            // The enum's integer value is the index into both the per-format power list and
            // ChannelBWPerFormat.
            int radioFormatIndex = Convert.ToInt32(radioFormat);
            const string freqValueFormat = "{0:f2} dBm / {1:f2}{2:s}";
            SAListValue<float> radioFormatResult = _dataDictionary.SafeGet<SAListParameter<float>>("MsrChpCompletePowerResultPerFormat").Value;
            // A format whose index lies beyond the power list gets an empty value cell instead of
            // an out-of-range read.
            if (radioFormatIndex >= radioFormatResult.Length)
            {
                return string.Empty;
            }

            double bwValue = MsrEntireCarrierInfo.ChannelBWPerFormat[Convert.ToInt32(radioFormat)];
            string frequencyUnit = string.Empty;

            // Picks the largest unit that keeps the value at or above 1; for example, 5e6 Hz
            // becomes 5 MHz, while anything below 1000, including negative values, stays in Hz.
            if (bwValue >= 1000 && bwValue < 1e+6)
            {
                frequencyUnit = "kHz";
                bwValue *= 0.001;
            }
            else if (bwValue >= 1e+6 && bwValue < 1e+9)
            {
                frequencyUnit = "MHz";
                bwValue *= 0.000001;
            }
            else if (bwValue >= 1e+9)
            {
                frequencyUnit = "GHz";
                bwValue *= 1e-9;
            }
            else
            {
                frequencyUnit = "Hz";
            }

            // With a power of -12.5 and a bandwidth of 5 MHz, this yields "-12.50 dBm / 5.00MHz",
            // with no space between the number and the unit.
            string outputfrequencyValueString = string.Format(freqValueFormat, radioFormatResult[radioFormatIndex], bwValue, frequencyUnit);
            return outputfrequencyValueString;
        }

        /// <summary>
        /// Exposes the display child that UpdateMetrics fills and that MsrChpViewContainer uses to
        /// toggle the dirty marker.
        /// </summary>
        public MsrChpResultDisplay ResultMetrics
        {
            get
            {
                return m_ChpResultMetrics;
            }

            set
            {
                m_ChpResultMetrics = value;
            }
        }
    }
}
