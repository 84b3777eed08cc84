/*
 * Specializes the span soft panel for channel power. It supplies its own help IDs and changes the
 * Full Span and Last Span keys so that neither sets a span wider than twice the current center
 * frequency. Both handlers read Span and Center Frequency from the shared data dictionary, and do
 * nothing if either lookup is not a frequency parameter.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpSpanPanelInfo : SpanPanelInfo
    {
        #region Constructor

        public ChpSpanPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {
        }

        #endregion

        #region Private Method

        protected override void AssignHelpID()
        {
            HelpContext = 6044;
            Span.HelpContext = 6015;
            FullSpan.HelpContext = 6000;
            LastSpan.HelpContext = 6001;
        }

        protected override void OnFullSpanClick(object sender, EventArgs e)
        {
            IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            IFrequencyParameter centFreq = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

            if (span != null && centFreq != null)
            {
                // The cap keeps center minus half the span at or above zero; for example, with a 1
                // GHz center and a 3.6 GHz span maximum the span becomes 2 GHz, while a 1.5 GHz
                // maximum is used as is.
                if (span.MaxValue > centFreq.Value * 2)
                {
                    span.Value = centFreq.Value * 2;
                }
                else
                {
                    span.Value = span.MaxValue;
                }
            }
        }
        protected override void OnLastSpanClick(object sender, EventArgs e)
        {
            IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            IFrequencyParameter centFreq = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

            if (span != null && centFreq != null)
            {
                // This is the same cap as in full span, applied to the previous span value.
                if (span.PreviousValue > centFreq.Value * 2)
                {
                    span.Value = centFreq.Value * 2;
                }
                else
                {
                    span.Value = span.PreviousValue;
                }
            }
        }

        #endregion
    }
}
