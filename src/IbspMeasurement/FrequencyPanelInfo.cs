/*
 * Overrides the Bluetooth frequency panel's channel-number handler. The channel key shows a whole
 * channel number, or the nearest channel with a > or < mark when the value is fractional.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using Agilent.SA.Utils;
    
    using Agilent.SA.Measurements;
    using Agilent.SA.Application;
    using Agilent.SA.Measurements.BluetoothEnums;


    /// <summary>
    /// IbspMeas frequency panel.
    /// </summary>
    public class FrequencyPanelInfo : BtFrequencyPanelInfo
    {
        public FrequencyPanelInfo(IDataDictionary dd, IMeasurement meas)
            : base(dd, meas)
        {
        }

        /// <summary>
        /// Act on change of channel number.
        /// </summary>
        protected override void ChannelNumChanged(object sender, EventArgs e)
        {
            if (m_channelNumKey != null)
            {
                double chanNum = m_channelNum.Value;
                // Splits the value into its floor and fractional part: 5.0 shows 5, 5.3 shows > 5,
                // and 5.5 or 5.7 show < 6; for -2.3 the floor is -3 and the fraction 0.7, giving <
                // -2.
                int intChanNum = (int)Math.Floor(chanNum);

                // Created on demand, so SoftKey is not null when its text is set below.
                if (m_channelNumKey.SoftKey == null)
                {
                    m_channelNumKey.CreateSoftKey();
                }

                if (chanNum - intChanNum == 0)
                {
                    m_channelNumKey.SoftKey.DataText = intChanNum.ToString();
                }
                else if (chanNum - intChanNum < 0.5)
                {
                    m_channelNumKey.SoftKey.DataText = ("> " + intChanNum.ToString());
                }
                else
                {
                    m_channelNumKey.SoftKey.DataText = ("< " + (intChanNum + 1).ToString());
                }
                m_channelNumKey.SoftKey.Invalidate();
            }


        }
    }//class FrequencyPanelInfo
}
