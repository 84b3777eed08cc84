/*
 * Extends the common measurement bar with two cells: bold cell A1 shows the EMC standard, and cell
 * G0 shows the mechanical attenuation in dB. Both parameters are looked up when the data object is
 * initialized and kept current through value-changed events.
 */
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
	[DesignerCategory("")]
	public class MonitorSpectrumMeasBar : CommonMeasBar
	{
		private IEnumParameter m_emcStd;

		private IRelativeAmplitudeParameter m_atten;

		public MonitorSpectrumMeasBar(IMeasurement parentMeas, bool enableRadioStandard, bool useExtGainBitMs, bool chFreq, bool enableRadioDevice)
			: base(parentMeas, enableRadioStandard, useExtGainBitMs, chFreq, enableRadioDevice, showClearTrace: true)
		{
		}

		protected override void InitializeDataObject()
		{
			base.InitializeDataObject();
			// Either parameter may be missing. Event hookup and InitializeCells check for null,
			// but the attenuation handlers do not.
			m_emcStd = DataDictionary.SafeGet<IEnumParameter>(Names.EmcStandard);
			m_atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
		}

		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);
			if (m_emcStd != null)
			{
				eventConnectManager.Add(m_emcStd, OnEmcStandard_ValueChanged);
			}
			if (m_atten != null)
			{
				eventConnectManager.Add(m_atten, OnAtten_ValueChanged);
			}
		}

		protected override void InitializeCells()
		{
			base.InitializeCells();
			CellA1Style = FontStyle.Bold;
			if (m_emcStd != null)
			{
				// This first fill uses the enum's own text, while the change handler maps values
				// to fixed labels.
				CellA1 = m_emcStd.Value.ToString();
			}
		}

		protected override void OnIFGain_ValueChanged(object sender, EventArgs e)
		{
			base.OnIFGain_ValueChanged(sender, e);
			// Cell B3 is blanked after the base handler runs on each IF gain change.
			CellB3 = "";
		}

		protected override void AttenChanged(object sender, EventArgs e)
		{
			base.AttenChanged(sender, e);
			// Writes the same text as OnAtten_ValueChanged; for example, 10 gives "Atten: 10 dB".
			CellG0 = "Atten: " + m_atten.Value + " dB";
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		protected void OnEmcStandard_ValueChanged(object sender, EventArgs e)
		{
			EmcStandard emcStandard = (EmcStandard)m_emcStd.Value;
			// Values other than the three listed leave cell A1 unchanged.
			switch (emcStandard)
			{
			case EmcStandard.CISPR:
				CellA1 = "CISPR";
				break;
			case EmcStandard.MIL:
				CellA1 = "MIL";
				break;
			case EmcStandard.None:
				CellA1 = "";
				break;
			}
		}

		protected void OnAtten_ValueChanged(object sender, EventArgs e)
		{
			CellG0 = "Atten: " + m_atten.Value + " dB";
		}
	}
}
