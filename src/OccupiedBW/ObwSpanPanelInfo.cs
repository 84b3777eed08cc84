/*
 * Span panel for the occupied-bandwidth measurement. It sets its own help IDs and overrides the
 * Full Span and Last Span actions so the span never exceeds twice the center frequency.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.OccupiedBW
{

    /// <summary>
    /// This SpanPanelInfo class contains all softkey definitions for
    /// the Span menu for the ObwMeasurement measurement
    /// </summary>
    public class ObwSpanPanelInfo : SpanPanelInfo
    {
        #region Constructors

        /// <summary>
        /// Construct all SoftkeyInfos
        /// </summary>
        /// <param name="dictionary">Data Dictionary for ObwMeasurement</param>
        /// <param name="args">none</param>
        public ObwSpanPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {
        }
        #endregion

        protected override void AssignHelpID()
        {
            HelpContext = 6545;
            this.Span.HelpContext = 6500;
            this.FullSpan.HelpContext = 6501;
            LastSpan.HelpContext = 6502;
        }

        protected override void OnFullSpanClick(object sender, EventArgs e)
        {
            IFrequencyParameter spanParam = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            IFrequencyParameter cfParam = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

            // If either entry is missing or is not a frequency parameter, the click changes
            // nothing.
            if (spanParam != null && cfParam != null)
            {
                // The span becomes the smaller of its maximum and 2 × center, which keeps the
                // lower edge (center minus half the span) at or above 0 Hz. For example, a 1 GHz
                // center with a 3.6 GHz maximum gives a 2 GHz span.
                if (spanParam.MaxValue > ((cfParam.Value) * 2))
                {
                    spanParam.Value = cfParam.Value * 2;
                }
                else
                {
                    spanParam.Value = spanParam.MaxValue;
                }
            }
        }

        protected override void OnLastSpanClick(object sender, EventArgs e)
        {
            IFrequencyParameter spanParam = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            IFrequencyParameter cfParam = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

            if (spanParam != null && cfParam != null)
            {
                // Same cap applied to the previous span. With a 100 MHz center and a 500 MHz
                // previous span, the span is set to 200 MHz.
                if (spanParam.PreviousValue > ((cfParam.Value) * 2))
                {
                    spanParam.Value = cfParam.Value * 2;
                }
                else
                {
                    spanParam.Value = spanParam.PreviousValue;
                }
            }
        }

    }
}
