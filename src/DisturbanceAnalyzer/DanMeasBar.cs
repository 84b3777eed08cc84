/*
 * Shows disturbance analyzer settings as text in measurement-bar cells: EMC standard, frequency,
 * measurement time, run duration and attenuation. InitializeDataObject looks up the parameters by
 * name from the data dictionary. InitializeValueChangedEvents then subscribes handlers to those it
 * found, and each handler rewrites the cell for its parameter. InitializeCells reads the same
 * fields to write the starting text, so it and the event setup depend on InitializeDataObject
 * having run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;

using Keysight.SA.Data;
using Agilent.Vsa.DataLib.Interop;
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    internal class DanMeasBar : CommonMeasBar
    {
        // measurement parameters
        IEnumParameter m_emcStandard;
        IRelativeAmplitudeParameter m_atten;
        IBooleanParameter m_DisturbanceAnalyzerCont;
        ITimeParameter m_measTime;
        IFrequencyParameter m_freq;
        /// <summary>
        /// Hours, minutes and seconds together make up the Duration cell as HH:MM:SS.
        /// </summary>
        IIntParameter m_hours;
        IIntParameter m_minutes;
        IIntParameter m_seconds;

        public DanMeasBar(IMeasurement parentMeas, bool enableRadioStandard,
            bool useExtGainBitMs, bool chFreq, bool enableRadioDevice)
            : base(parentMeas, enableRadioStandard, useExtGainBitMs, chFreq, enableRadioDevice, true)
        {
            // Display String "Freq:"
            m_centerFreqText = "Freq: ";
        }

        protected override void InitializeDataObject()
        {
            // The base runs first, then each parameter is fetched by name; an `as` cast leaves its
            // field null if the entry has a different type.
            base.InitializeDataObject();
            m_emcStandard = DataDictionary[Names.EmcStandard] as IEnumParameter;
            m_atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Attenuation);
            m_DisturbanceAnalyzerCont = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DisturbanceAnalyzerCont);
            m_measTime = DataDictionary[NameStrings.MeasTime] as ITimeParameter;
            m_freq = DataDictionary[NameStrings.Frequency] as IFrequencyParameter;
            m_hours = DataDictionary[NameStrings.Hours] as IIntParameter;
            m_minutes = DataDictionary[NameStrings.Minutes] as IIntParameter;
            m_seconds = DataDictionary[NameStrings.Seconds] as IIntParameter;
        }

        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);
            // Each subscription is guarded by a null check, so a parameter that was not found gets
            // no handler. Hours, minutes and seconds share one handler because any of them changes
            // the same cell.
            if (m_emcStandard != null)
            {
                eventConnectManager.Add(m_emcStandard, OnEmcStandard_ValueChanged);
            }
            if (m_atten != null)
            {
                eventConnectManager.Add(m_atten, OnAtten_ValueChanged);
            }
            if (m_hours != null)
            {
                eventConnectManager.Add(m_hours, OnDuration_ValueChanged);
            }
            if (m_minutes != null)
            {
                eventConnectManager.Add(m_minutes, OnDuration_ValueChanged);
            }
            if (m_seconds != null)
            {
                eventConnectManager.Add(m_seconds, OnDuration_ValueChanged);
            }
            if (m_freq != null)
            {
                eventConnectManager.Add(m_freq, OnFrequency_ValueChanged);                
            }
        }

        protected override void InitializeCells()
        {
            base.InitializeCells();
            CellA1Style = FontStyle.Bold;
            CellA1 = m_emcStandard.Value.ToString();
            CellE0 = m_centerFreqText + m_freq.FormattedValue;
            CellE2Style = FontStyle.Bold;
            // No change handler is registered here for m_measTime, so in this class this cell is
            // written only during initialization.
            CellE2 = "Meas Time: " + m_measTime.ToString();
            CellF2Style = FontStyle.Bold;
            // D2 pads each part to at least two digits: 1 h, 5 min, 30 s gives "Duration:
            // 01:05:30", and 100 hours shows as "100".
            CellF2 = "Duration: " + m_hours.Value.ToString("D2") + ":" + m_minutes.Value.ToString("D2") + ":" + m_seconds.Value.ToString("D2");
        }

        protected override void OnIFGain_ValueChanged(object sender, EventArgs e)
        {
            base.OnIFGain_ValueChanged(sender, e);
            // After the base handler runs, cell B3 is blanked on every IF gain change.
            CellB3 = "";
        }
        protected override void AttenChanged(object sender, EventArgs e)
        {
            base.AttenChanged(sender, e);
            // Writes the same text as OnAtten_ValueChanged; an attenuation of 10 shows "Atten: 10
            // dB".
            CellG0 = "Atten: " + m_atten.Value.ToString() + " dB";
        }

        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            base.OnCenterFrequency_ValueChanged(sender, e);
            CellE0 = m_centerFreqText + m_freq.FormattedValue;
        }

        protected override void InputPortChanged(object sender, EventArgs e)
        {
            base.InputPortChanged(sender, e);
            // A change of input port also rewrites the frequency cell from m_freq.
            CellE0 = m_centerFreqText + m_freq.FormattedValue;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Set before base.OnPaint so the base drawing sees the current mode: continuous on
            // gives _showsingle false, continuous off gives true.
            _showsingle = !m_DisturbanceAnalyzerCont.Value;
            base.OnPaint(e);
        }

        protected void OnAtten_ValueChanged(object sender, EventArgs e)
        {
            CellG0 = "Atten: " + m_atten.Value.ToString() + " dB";
        }

        protected void OnEmcStandard_ValueChanged(object sender, EventArgs e)
        {
            // Maps the standard to a fixed label instead of the Value.ToString() used in
            // InitializeCells. The default case leaves CellA1 as it was.
            switch ((Agilent.SA.Types.EmcStandard)(m_emcStandard.Value))
            {
                case Agilent.SA.Types.EmcStandard.CISPR:
                    CellA1 = "CISPR";
                    break;
                case Agilent.SA.Types.EmcStandard.MIL:
                    CellA1 = "MIL";
                    break;
                case Agilent.SA.Types.EmcStandard.Custom:
                    // A Custom standard shows no label at all.
                    CellA1 = "";
                    break;
                default:
                    break;
            }
        }

        protected void OnDuration_ValueChanged(object sender, EventArgs e)
        {
            CellF2 = "Duration: " + m_hours.Value.ToString("D2") + ":" + m_minutes.Value.ToString("D2") + ":" + m_seconds.Value.ToString("D2");
        }

        protected void OnFrequency_ValueChanged(object sender, EventArgs e)
        {
            // Uses the same text format as InitializeCells, OnCenterFrequency_ValueChanged and
            // InputPortChanged, so the cell reads the same whichever path updated it.
            CellE0 = m_centerFreqText + m_freq.FormattedValue;
        }
    }
}
