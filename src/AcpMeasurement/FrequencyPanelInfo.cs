/*
 * Overrides the channel number display of the Bluetooth frequency panel, so a non-integer channel
 * shows as the nearest integer with a direction marker.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// Holds all custom shared properties specific to BtFrequencyPanelInfo
    /// </summary>
    public class FrequencyPanelInfo : Agilent.SA.Measurements.BtFrequencyPanelInfo
    {
        public FrequencyPanelInfo(IDataDictionary dd, IMeasurement meas)
            : base(dd, meas)
        {
        }

        /// <summary>
        /// Splits the value at its floor. An exact integer shows plainly, a fraction below 0.5
        /// shows "&gt; n", and anything else shows "&lt; n+1". For 5.3 the floor is 5 and the text
        /// is "&gt; 5"; 5.7 gives "&lt; 6"; for -2.2 the floor is -3 and the fraction 0.8, so the
        /// text is "&lt; -2".
        /// </summary>
        protected override void ChannelNumChanged(object sender, EventArgs e)
        {
            if (m_channelNumKey != null)
            {
                double chanNum = m_channelNum.Value;
                int intValue = (int)Math.Floor(chanNum);  // Math.Floor rounds toward Negative infinity, so -2.2 => -3, -2.7 => -3
                if (m_channelNumKey.SoftKey == null)
                {
                    // Create the userlabel softkey if necessary
                    m_channelNumKey.CreateSoftKey();
                }

                if (chanNum - intValue == 0)
                {
                    m_channelNumKey.SoftKey.DataText = intValue.ToString();
                }
                else if (chanNum - intValue < 0.5)
                {
                    m_channelNumKey.SoftKey.DataText = "> " + intValue.ToString();
                }
                else
                {
                    m_channelNumKey.SoftKey.DataText = "< " + (intValue + 1).ToString();
                }
                // Redraws the softkey so the new data text appears.
                m_channelNumKey.SoftKey.Invalidate();
            }
        }
    }
}
