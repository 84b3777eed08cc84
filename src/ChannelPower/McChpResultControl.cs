/*
 * Shows total channel power, integration bandwidth, PSD and, optionally, a list of per-carrier
 * powers in a docked MsrChpResultDisplay. The constructor passes the dictionary to the base class,
 * reads the common parameters adapter from it and builds the display. UpdateMetrics reads results
 * through the base class's _dataDictionary and leaves the screen untouched while the dirty marker
 * is set. PowerSummaryVisible is checked on each update to choose between rebuilding the
 * per-carrier rows and clearing them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;

namespace Agilent.SA.Measurements.ChannelPower
{
    using CCL = Keysight.Ccl.Api.UI;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.Controls;
    
    #region class McChpResultControl

    /// <summary>
    /// McChpResultControl class
    /// </summary>
    [DesignerCategory("")]
    public class McChpResultControl : ResultControl
    {
        #region Variable Declaration

        /// <summary>
        /// Created in InitializeComponent and exposed through ResultMetrics, which every update
        /// method uses.
        /// </summary>
        private Agilent.SA.Graph.ChannelPower.MsrChpResultDisplay m_ChpResultMetrics;

        /// <summary>
        /// Gives carrier count, on/off state, names and per-carrier integration bandwidth, all by
        /// zero-based index.
        /// </summary>
        private ICommonParametersAdapter _paramsAdapter;

        private System.ComponentModel.Container components;
        #endregion
        #region Constructor
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic"></param>
        public McChpResultControl(IDataDictionary dic)
            : base(dic)
        {
            // Uses the same dictionary key as the carrier info control, so both panels read one
            // adapter.
            _paramsAdapter = (ICommonParametersAdapter)dic.SafeGet("CommonParametersAdapterRef", true);

            // Must run before the next lines, since ResultMetrics stays null until
            // InitializeComponent creates the display.
            InitializeComponent();

            // Whether the per-carrier rows appear is set here first, and UpdateMetrics
            // reads the same flag again on every update.
            ResultMetrics.DisplayPowerPerCarrier = _paramsAdapter.PowerSummaryVisible;
            DefaultMetrics = ResultMetrics;
        }

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Agilent.SA.Graph.MsrChpResultDisplay.#ctor(System.Boolean)", Justification = "Microsoft assembly.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Drawing.Color.#ctor(System.Int32,System.Int32,System.Int32)", Justification = "Microsoft assembly.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Drawing.Color.#ctor(System.Int32,System.Int32,System.Int32)", Justification = "Microsoft assembly.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Drawing.Color.#ctor(System.Int32,System.Int32,System.Int32)", Justification = "Microsoft assembly.")]
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing explicitly and only if it exists.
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
        void InitializeComponent() 
        {
            this.m_ChpResultMetrics = new Agilent.SA.Graph.ChannelPower.MsrChpResultDisplay();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(776, 144);
            // 
            // m_ChpResultMetrics
            // 
            this.m_ChpResultMetrics.AnnotationOn = true;
            this.m_ChpResultMetrics.BackColor = System.Drawing.Color.Black;
            this.m_ChpResultMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ChpResultMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ChpResultMetrics.IntegBw = 0;
            this.m_ChpResultMetrics.IntegBwUnit = "Hz";
            this.m_ChpResultMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_ChpResultMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_ChpResultMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_ChpResultMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_ChpResultMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_ChpResultMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_ChpResultMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_ChpResultMetrics.Name = "m_ChpResultMetrics";
            this.m_ChpResultMetrics.PsdUnit = "/Hz";
            this.m_ChpResultMetrics.Size = new System.Drawing.Size(776, 144);
            this.m_ChpResultMetrics.TabIndex = 0;
            this.m_ChpResultMetrics.Theme = Agilent.SA.Types.Themes.Black;
            // 
            // McChpResultControl
            // 
            this.Controls.Add(this.m_ChpResultMetrics);
            this.Name = "McChpResultControl";
            this.Size = new System.Drawing.Size(776, 144);
            this.Controls.SetChildIndex(this.m_ChpResultMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Update metrics, if not dirty
        /// </summary>
        internal void UpdateMetrics()
        {
            // Both results are fetched before the dirty check, but they are only used when the
            // marker is clear.
            var channelPower = _dataDictionary.SafeGet<IDoubleParameter>("ChannelPowerResult");
            var psdResult = _dataDictionary.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");

            // While the dirty marker is true the method returns with nothing changed, so the
            // previous figures stay on screen.
            if (_dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker").Value == false)
            {
                ResultMetrics.ChannelPower.FormatedString = channelPower.FormattedValue;

                double integBw = _dataDictionary.SafeGet<IDoubleParameter>("Integ BW").Value;
                // The bandwidth is trimmed to four digits as text and parsed back with the
                // invariant culture, and the unit is stored separately.
                ResultMetrics.IntegBw = Convert.ToDouble(NumericStringFormatter.ToFourDigitsString(integBw), CultureInfo.InvariantCulture);
                ResultMetrics.IntegBwUnit = NumericStringFormatter.FreqUnitString(integBw);

                ResultMetrics.PowerSpectralDensity.FormatedString = psdResult.FormattedValue;

                // Only dBm/MHz gets "/MHz"; every other unit value falls back to "/Hz".
                if ((Types.PowerSpectralDensityUnit)(_dataDictionary.SafeGet<IEnumParameter>("PSD Unit").Value) == Types.PowerSpectralDensityUnit.dBm_MHz)
                {
                    ResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    ResultMetrics.PsdUnit = "/Hz";
                }

                //display per carrier
                ResultMetrics.DisplayPowerPerCarrier = _paramsAdapter.PowerSummaryVisible;
                // With the summary hidden, the rows are cleared so no stale per-carrier lines
                // remain.
                if (_paramsAdapter.PowerSummaryVisible)
                {
                    UpdateResultCarrierPowerTable();
                }
                else
                {
                    ResultMetrics.ChpFormat.Rows.Clear();
                    UpdateRadioFormatTable();
                }

                // Passing false repaints the display without forcing its child controls to
                // repaint.
                ResultMetrics.Invalidate(false);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Rows are always cleared first. If there are more carriers than power results, the method
        /// returns and leaves the table empty. Only carriers that are on get a row, so row
        /// positions need not match carrier indices. Power -20.5 with 3.84e6 Hz gives "-20.50 dBm /
        /// 3.84MHz" in the fourth column, with the first two columns left empty.
        /// </summary>
        private void UpdateResultCarrierPowerTable()
        {
            ResultMetrics.ChpFormat.Rows.Clear();

            SAListValue<float> carrPow = _dataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[(int)ChannelPowerResult.CarrierPower].Value;

            if (_paramsAdapter.NumOfCarriers.Value > carrPow.Length)
                return;

            for (int n = 0; n < _paramsAdapter.NumOfCarriers.Value; n++)
            {
                if (_paramsAdapter.CarrierState(n))
                {
                    string valString =
                        String.Format("{0:f2} dBm / {1:s}",
                                                    carrPow[n],
                                                    FormatIntegBwValueString(_paramsAdapter.CarrierChpIntegBw(n)));
                    ResultMetrics.ChpFormat.Rows.Add(string.Empty, string.Empty, _paramsAdapter.CarrierName(n), valString);
                }
            }
        }

        /// <summary>
        /// Format IntegBw String
        /// </summary>
        /// <param name="integBW">Integration bandwidth in Hz</param>
        /// <returns>formatSting</returns>
        private string FormatIntegBwValueString(double integBW)
        {
            string unitString = string.Empty;
            // The ranges are half-open: 999 gives "999.00Hz", 1500 gives "1.50kHz", 3.84e6 gives
            // "3.84MHz" and 2e9 gives "2.00GHz". Zero and negative values fall through to Hz.
            if (integBW >= 1000 && integBW < 1E6)
            {
                unitString = "kHz";
                integBW = integBW * .001;
            }
            else if (integBW >= 1E6 && integBW < 1E9)
            {
                unitString = "MHz";
                integBW = integBW * .000001;
            }
            else if (integBW >= 1E9)
            {
                unitString = "GHz";
                integBW = integBW * .000000001;
            }
            else
            {
                unitString = "Hz";
            }
            // The number and unit are joined with no space, and the number uses the current
            // culture's decimal separator.
            string valString =
                String.Format("{0:f2}{1:s}",
                                            integBW,
                                            unitString);
            return valString;
        }

        private void UpdateRadioFormatTable()
        {
        }
        #endregion

        #region Public Property

        /// <summary>
        /// The setter replaces only the field; the display added to Controls in InitializeComponent
        /// stays in place.
        /// </summary>
        public Agilent.SA.Graph.ChannelPower.MsrChpResultDisplay ResultMetrics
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

        #endregion
    } 
    #endregion
} 
