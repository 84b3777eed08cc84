/*
 * Reuses the Bluetooth frequency panel for IBEM and overrides only the text shown on the channel
 * number key.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utilities;
using Agilent.SAPhysics;
using Agilent.SA.Application.ResourceCatalog;
using HelpStrings = Agilent.SA.Measurements.HelpStrings;
using SoftpanelResources = Agilent.SA.Measurements.SoftpanelResources;

namespace  Agilent.SA.Measurements.IbemMeasurement
{
	/// <summary>
	/// Summary description for FrequencyPanelInfo.
	/// </summary>
	public class FrequencyPanelInfo : BtFrequencyPanelInfo
	{
		public FrequencyPanelInfo(IDataDictionary dd, IMeasurement meas):base(dd, meas)
		{
		}

		/// <summary>
		/// A whole channel shows as is, and a fraction shows the nearest side. For example, 5 gives
		/// "5", 5.3 gives "&gt; 5", and 5.7 or 5.5 gives "&lt; 6".
		/// </summary>
		protected override void ChannelNumChanged(object sender, EventArgs e) 
		{
			if (m_channelNumKey != null)
			{
				double tempHold = (double)m_channelNum.Value;
				int holdFrequency = (int)System.Math.Floor(tempHold);
				if (m_channelNumKey.SoftKey == null)
				{
					// The soft key is created on demand so that DataText can be written.
					m_channelNumKey.CreateSoftKey();
				}

				if (tempHold - holdFrequency == 0)
				{
					m_channelNumKey.SoftKey.DataText = holdFrequency.ToString() ;
				}
				else if (tempHold - holdFrequency < 0.5)
				{
					m_channelNumKey.SoftKey.DataText = "> " + (holdFrequency).ToString();
				}
				else
				{
					m_channelNumKey.SoftKey.DataText = "< " + (holdFrequency + 1).ToString();
				}

				// Requests a redraw of the key so the new text appears.
				m_channelNumKey.SoftKey.Invalidate();
			   
			}
		}

	} // Class
} // namespace
