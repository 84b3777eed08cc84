/*
 * Configures the multi-standard radio measurement bar's frequency cell. The constructor chooses
 * both the label text and the frequency parameter that the inherited bar displays. By default
 * these are the carrier reference frequency. Otherwise they are the center frequency, preferring a
 * "Center Frequency UI" entry when the data dictionary contains one.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    public class MsrMeasBar : CommonMeasBar
    {
        /// <summary>
        /// Defaults to showing the carrier reference frequency.
        /// </summary>
        public MsrMeasBar(IMeasurement parentMeas) : this(parentMeas, true)
        {
        }

        public MsrMeasBar(IMeasurement parentMeas, bool freqUseCarrierRef)
            : base(parentMeas, false, true, true)
        {
            IFrequencyParameter center;
            if (freqUseCarrierRef == true)
            {
                m_centerFreqText = "Carrier Ref Freq: ";
                center = DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            }
            else
            {
                m_centerFreqText = NameStringMeasBar.CenterFreq;
                // The UI entry takes precedence, and the plain "Center Frequency" parameter is
                // used only when it is absent.
                if (DataDictionary.Contains("Center Frequency UI"))
                    center = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
                else
                    center = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            // Assigned to the inherited field, so the base bar draws whichever parameter was
            // chosen above.
            m_centerFrequency = center;
        }
    }
}
