/*
 * Fills the cells of the LTE measurement bar from the measurement's parameters. BindData looks up
 * bandwidth, link direction, external gain, input port and baseband IQ input parameters. It
 * subscribes a handler to each one that exists and calls that handler once, so the cells show
 * current values at once. Each handler marshals its cell update to the UI thread through
 * ControlsHelper.SafeBeginInvoke. CellG2 shows the bandwidth and CellF2 the direction. CellG1
 * shows an external gain string from getUserGain, which is rebuilt whenever a gain, the direction,
 * the input port or the IQ input changes.
 */
namespace Agilent.SA.Measurements.VSA.Display
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using System.ComponentModel;

    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.UtilityCtrls;
    using Agilent.SA.UserPrefs;
    using Agilent.SA.Utils;

    [System.ComponentModel.DesignerCategory("")]
    public class LteVsaMeasBar : VsaMeasBar
    {
        #region DataMembers
        /// <summary>
        /// Cached in BindData. A parameter that is missing stays null, and its handler is neither
        /// registered nor called.
        /// </summary>
        private IEnumParameter m_BandWidth;
        private IEnumParameter m_LinkDirection;
        private IRelativeAmplitudeParameter m_extGainBts;
        private IRelativeAmplitudeParameter m_extGainMs;
        private IRelativeAmplitudeParameter m_bbiqExtIGain;
        private IRelativeAmplitudeParameter m_bbiqExtQGain;
        private System.ComponentModel.IContainer components;
        #endregion DataMembers

        #region Constructors
        /// <summary>
        /// ctors
        /// </summary>
        /// <param name="eventConnectionMgr"></param>
        public LteVsaMeasBar(Agilent.SA.Application.EventConnectionManager eventConnectionMgr)
            : base(eventConnectionMgr, false)
        {
            // Creates the components container that Dispose later releases.
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion
        #region BindData
        /// <summary>
        /// Bind it to the data set
        /// </summary>
        /// <param name="currMeas"></param>
        public override void BindData(Agilent.SA.Application.IMeasurement currMeas)
        {
            // Runs first because the lookups below read _data and the base handlers are overridden
            // further down.
            base.BindData(currMeas);

            // The second-row cells, bandwidth in G2 and direction in F2, are drawn bold.
            base.CellF2Style = FontStyle.Bold;
            base.CellG2Style = FontStyle.Bold;

            // Initialize data objects
            m_BandWidth = currMeas.DataDictionary.SafeGet<IEnumParameter>(NameString.DemodLteBw);
            m_LinkDirection = currMeas.DataDictionary.SafeGet<IEnumParameter>(NameString.DemodLteLinkType);
            m_extGainBts = currMeas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameString.ExtGainBtsDb);
            m_extGainMs = currMeas.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameString.ExtGainMsDb);
            // These two are read from _data with an as-cast, so a parameter of another type also
            // leaves the field null.
            m_bbiqExtIGain = _data[NameStringSharedMeasBarLte.BbiqExtIGain] as IRelativeAmplitudeParameter;
            m_bbiqExtQGain = _data[NameStringSharedMeasBarLte.BbiqExtQGain] as IRelativeAmplitudeParameter;

            m_inputPort = _data.SafeGet<IEnumParameter>(NameString.InputPort);
            m_bbiqInput = _data.SafeGet<IEnumParameter>(NameString.BbiqSignalInput);

            if (m_BandWidth != null)
            {
                _eventConnectionMgr.Add(m_BandWidth, new EventHandler(OnLteBw_ValueChanged));
                // Calling the handler right after subscribing fills the cell now instead of
                // waiting for the first value change.
                OnLteBw_ValueChanged(m_BandWidth, new EventArgs());
            }

            if (m_LinkDirection != null)
            {
                _eventConnectionMgr.Add(m_LinkDirection, new EventHandler(OnLteLinkType_valueChanged));
                OnLteLinkType_valueChanged(m_LinkDirection, new EventArgs());
            }

            // One delegate serves all four gain parameters, because any change rebuilds the whole
            // CellG1 string and ignores which parameter sent it.
            EventHandler extGainHandler = new EventHandler(OnLteExtGain_ValueChanged);

            if (m_extGainMs != null)
            {
                _eventConnectionMgr.Add(m_extGainMs, extGainHandler);
                OnLteExtGain_ValueChanged(m_extGainMs, new EventArgs());
            }

            if (m_extGainBts != null)
            {
                _eventConnectionMgr.Add(m_extGainBts, extGainHandler);
                OnLteExtGain_ValueChanged(m_extGainBts, new EventArgs());
            }

            if (m_bbiqExtIGain != null)
            {
                _eventConnectionMgr.Add(m_bbiqExtIGain, extGainHandler);
                OnLteExtGain_ValueChanged(m_bbiqExtIGain, new EventArgs());
            }

            if (m_bbiqExtQGain != null)
            {
                _eventConnectionMgr.Add(m_bbiqExtQGain, extGainHandler);
                OnLteExtGain_ValueChanged(m_bbiqExtQGain, new EventArgs());
            }

            if (this.m_inputPort != null)
            {
                _eventConnectionMgr.Add(m_inputPort, new EventHandler(this.InputPortChanged));
                InputPortChanged(m_inputPort, new EventArgs());
            }

            if (this.m_bbiqInput != null)
            {
                _eventConnectionMgr.Add(m_bbiqInput, new EventHandler(this.BbiqInputChanged));
                BbiqInputChanged(m_bbiqInput, new EventArgs());
            }

        }

        /// <summary>
        /// ValueChanged callback for Lte Bandwidth
        /// </summary>
        /// <param name="sender">Lte Bandwidth</param>
        /// <param name="e">EventArgs</param>
        private void OnLteBw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    // An unknown bandwidth gives an empty suffix, so the cell shows only the "BW:
                    // " prefix.
                    CellG2 = NameStringMeasBarLte.Bw + getNominalBw((LteBWType)m_BandWidth.Value);
                });
        }


        /// <summary>
        /// ValueChanged callback for Lte Link Type
        /// </summary>
        /// <param name="sender">Lte LinkDirection</param>
        /// <param name="e">EventArgs</param>
        private void OnLteLinkType_valueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    CellF2 = NameStringMeasBarLte.Direction + m_LinkDirection.Value.ToString();
                    // Also rebuilds the gain cell, because getUserGain picks the BTS or MS gain
                    // according to the link direction.
                    CellG1 = getUserGain();
                });
        }

        /// <summary>
        /// Callback for External gain changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLteExtGain_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate()
                {
                    CellG1 = getUserGain();

                });
        }

        /// <summary>
        /// Handle the value changed callback from InputPort
        /// </summary>
        /// <param name="sender">InputPort</param>
        /// <param name="e">EventArgs</param>
        protected override void InputPortChanged(object sender, EventArgs e)
        {
            // getUserGain branches on InputPort, so the gain cell is rebuilt after the base class
            // has handled the port change. The sender passed here is ignored by the handler.
            base.InputPortChanged(sender, e);

            // Need to reconsider user gain whenever input port is changed.
            OnLteExtGain_ValueChanged(m_extGainBts, new EventArgs());
        }

        /// <summary>
        /// Handle the value changed callback from BbiqSignalInput.
        /// </summary>
        /// <param name="sender">BbiqSignalInput</param>
        /// <param name="e">EventArgs</param>
        protected override void BbiqInputChanged(object sender, EventArgs e)
        {
            // The IQ gain text depends on which baseband input is selected, so the gain cell is
            // rebuilt after the base class update.
            base.BbiqInputChanged(sender, e);

            // Need to reconsider user gain whenever input source is changed.
            OnLteExtGain_ValueChanged(sender, new EventArgs());
        }

        /// <summary>
        /// Convert Band word to readable string
        /// </summary>
        /// <param name="bwType">Lte Bandwidth</param>
        /// <returns></returns>
        private string getNominalBw(LteBWType bwType)
        {

            string nominalBw = "";
            // Maps each LTE bandwidth to its label, including the resource block count. Unlisted
            // values give an empty string.
            switch (bwType)
            {
                case LteBWType.Bw1p4MHz:
                    nominalBw = "1.4 MHz(6 RB)";
                    break;
                case LteBWType.Bw3MHz:
                    nominalBw = "3 MHz(15 RB)";
                    break;
                case LteBWType.Bw5MHz:
                    nominalBw = "5 MHz(25 RB)";
                    break;
                case LteBWType.Bw10MHz:
                    nominalBw = "10 MHz(50 RB)";
                    break;
                case LteBWType.Bw15MHz:
                    nominalBw = "15 MHz(75 RB)";
                    break;
                case LteBWType.Bw20MHz:
                    nominalBw = "20 MHz(100 RB)";
                    break;
                default:
                    nominalBw = "";
                    break;
            }

            return nominalBw;
        }

        /// <summary>
        /// Get User Gain
        /// </summary>
        /// <returns></returns>
        private string getUserGain()
        {
            string strUserGain = "";

            // RF input uses the direction-specific external gain, and baseband IQ input uses the
            // I/Q gains. Non-zero gains are the only ones shown.
            if (InputPort != SignalInput.BbIq)
            {
                if (m_LinkDirection != null)
                {
                    // Downlink with a non-zero BTS gain shows that gain. Otherwise a non-zero MS
                    // gain is shown, so downlink with BTS = 0 and MS = 3 dB still shows the MS
                    // gain. With both at zero the string stays empty.
                    if ((LteLinkType)m_LinkDirection.Value == LteLinkType.Down &&
                        m_extGainBts.Value != 0)
                    {
                        strUserGain = NameStringMeasBar.ExtGain + m_extGainBts.FormattedValue;
                    }
                    else if (m_extGainMs.Value != 0)
                    {
                        strUserGain = NameStringMeasBar.ExtGain + m_extGainMs.FormattedValue;
                    }
                }
            }
            else
            {
                strUserGain = GetIQExtGainStringForMeasBar(m_bbiqExtIGain, m_bbiqExtQGain);
            }

            return strUserGain;
        }

        /// <summary>
        /// Virtual, so a derived bar can replace how the IQ gains are formatted.
        /// </summary>
        protected virtual string GetIQExtGainStringForMeasBar(IRelativeAmplitudeParameter iGain, IRelativeAmplitudeParameter qGain)
        {
            double iGainValue = iGain == null ? 0 : iGain.Value;
            double qGainValue = qGain == null ? 0 : qGain.Value;

            // Returns an empty string when both gains are zero, so the cell is blank rather than
            // showing "0 dB".
            if (iGainValue == 0 && qGainValue == 0)
                return "";

            StringBuilder result = new StringBuilder();

            result.Append(NameStringMeasBar.ExtGain);
            switch ((BbiqSignalInput)m_bbiqInput.Value)
            {
                case BbiqSignalInput.CommonIQ:
                case BbiqSignalInput.IAlongSeparateQ:
                    // A zero gain is written as the literal "0 dB" without reading FormattedValue,
                    // so a null parameter is never dereferenced once it gets here.
                    result.Append(iGainValue == 0 ? "0 dB" : iGain.FormattedValue);
                    break;
                case BbiqSignalInput.QAlongSeparateI:
                    result.Append(qGainValue == 0 ? "0 dB" : qGain.FormattedValue);
                    break;
                case BbiqSignalInput.SeparateIQ:
                default:
                    if (iGainValue == qGainValue)
                    {
                        result.Append(iGainValue == 0 ? "0 dB" : iGain.FormattedValue);
                    }
                    else
                    {
                        result.Append(iGainValue == 0 ? "0 dB" : iGain.FormattedValue);
                        result.Append(", ");
                        result.Append(qGainValue == 0 ? "0 dB" : qGain.FormattedValue);
                    }
                    break;
            }
            return result.ToString();
        }
        #endregion BindData

    }

    /// <summary>
    /// Label prefixes that the LTE bar puts before the values in its bandwidth and direction cells.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringMeasBarLte
    {
        public static readonly string Bw = "BW: ";
        public static readonly string Direction = "Direction: ";
    }
}
