namespace Agilent.SA.Measurements
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// LTE status bar that shows the nominal bandwidth in G2 and the link direction in F2.
    /// </summary>
    [DesignerCategory("")]
    public class LteMeasBar : CommonMeasBar
    {
        private IEnumParameter m_BandWidth;
        private IEnumParameter m_LinkDirection;
        
        private IContainer components;
        
         
        /// <summary>
        /// Initializes a new instance of the <see cref="LteMeasBar"/> class.
        /// </summary>
        /// <param name="meas">The measurement.</param>
        public LteMeasBar(IMeasurement meas) : base(meas, false, true, false, false)
        {
            this.InitializeComponent();
            this.InitializeLteMeasBar();

        }

        #region IMeasControl Members

        /// <summary>
        /// Initialize the data objects.
        /// </summary>
        private void InitializeLteMeasBar()
        {
            // The bandwidth is read from the preset-to-standard setting, not from a separate
            // bandwidth parameter.
            m_BandWidth = DataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            m_LinkDirection = DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                      
        }

        /// <summary>
        /// Initialize the value changed events for the data objects.
        /// </summary>
        /// <param name="eventConnectManager">The event connection manager to connect events with.</param>
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);
            if (m_BandWidth != null)
            {
                eventConnectManager.Add(m_BandWidth, OnLteBw_ValueChanged);
                // Both cells are painted once right after wiring, so they show the current values
                // before any change event.
                OnLteBw_ValueChanged(m_BandWidth, EventArgs.Empty);
            }          
            if (m_LinkDirection != null)
            {
                eventConnectManager.Add(m_LinkDirection, OnLteLinkType_valueChanged);
                OnLteLinkType_valueChanged(m_LinkDirection, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the LteBw object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnLteBw_ValueChanged(object sender, EventArgs e)
        {

            // The cast requires this parameter's values to map onto LteStandards. Unmapped values
            // produce an empty bandwidth.
            ControlsHelper.SafeBeginInvoke(this, delegate { CellG2 = NameStringMeasBarLte.Bw + getNominalBw((LteStandards)m_BandWidth.Value); });

        }

        /// <summary>
        /// Handles the ValueChanged event of the LteLinkDirection object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnLteLinkType_valueChanged(object sender, EventArgs e)
        {
           ControlsHelper.SafeBeginInvoke(this, delegate { CellF2 = NameStringMeasBarLte.Direction + m_LinkDirection.Value.ToString(); });
             
        }

        /// <summary>
        /// Provide Nomial Bandwidth string
        /// </summary>
        /// <param name="bwType">The LteStandards value</param>
        /// <returns>A nominal bandwidth string</returns>
        private string getNominalBw(LteStandards bwType)
        {
            string bwTypestring = "";
            switch (bwType)
            {
                case LteStandards.LTE14MHz:
                    bwTypestring = "1.4 MHz(6 RB)";
                    break;
                case LteStandards.LTE3MHz:
                    bwTypestring = "3 MHz(15 RB)";
                    break;
                case LteStandards.LTE5MHz:
                    bwTypestring = "5 MHz(25 RB)";
                    break;
                case LteStandards.LTE10MHz:
                    bwTypestring = "10 MHz(50 RB)";
                    break;
                case LteStandards.LTE15MHz:
                    bwTypestring = "15 MHz(75 RB)";
                    break;
                case LteStandards.LTE20MHz:
                    bwTypestring = "20 MHz(100 RB)";
                    break;
                case LteStandards.LTE200kHz:
                    bwTypestring = "200 kHz(1 RB)";
                    break;
                default:
                    bwTypestring = "";
                    break;
            }
            return bwTypestring;
        }

        /// <summary>
        /// Handles the ValueChanged event of the RadioDevice object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnRadioDevice_ValueChanged(object sender, EventArgs e)
        {
            // Update extgain.
            MethodInvoker minvk = delegate
            {
                UpdateG1();
            };
            ControlsHelper.SafeBeginInvoke(this, minvk);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">A flag indicating whether to release only unmanaged resources or both managed and unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {

                this.components.Dispose();

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }

    /// <summary>
    /// Label prefixes shared by the LTE bars.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringMeasBarLte
    {
        public static readonly string Bw = "BW: ";
        public static readonly string Direction = "Direction: ";
        public static readonly string NumberOfComponentCarrier = "Num CC(s): ";
        public static readonly string TimeSlot = "TimeSlot: ";
    }
}
