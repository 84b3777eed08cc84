namespace Agilent.SA.Measurements.IdenPower
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Graph.Drawing;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.UI.VSA.Common;
    using Keysight.SA.Data;
    using System;
    using System.Resources;


    /// <summary>
    /// Half page height window contain swept spectrum, used when Spectrum display mode is on.
    /// </summary>
    class SpanPanel : Agilent.SA.UI.VSA.Common.SpanPanel
    {
        /// <summary>
        /// Initializes a new instance of the SpanPanel class.
        /// </summary>
        /// <param name="data">IvsaDataDictionary.</param>
        public SpanPanel(IDataDictionary data)
            : base(data)
        { }

        /// <summary>
        /// Hook any event handlers.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (_dataDictionary != null)
            {
                IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
                // The span default can change without any key press. This handler keeps the Full
                // Span label current.
                if (span != null)
                {
                    span.DefaultValueChanged += span_DefaultValueChanged;
                }
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (_dataDictionary != null)
            {
                IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
                // The null check lets disconnect proceed when the span parameter is absent.
                if (span != null)
                {
                    span.DefaultValueChanged -= span_DefaultValueChanged;
                }
            }
        }

        // The following event handler is needed because we modify the span paraeter outside of a
        // UI actuation in OnRadioModChanged.
        private void span_DefaultValueChanged(object sender, EventArgs args)
        {
            // The label shows the span's default value, not its current value, inside brackets.
            IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
            double value = span.DefaultValue;
            // UiUtils.FormatFreq() does the right formatting
            FullSpanKeyInfo.SupplementalText = string.Format("[{0}]", UiUtils.FormatFreq(value));
        }

    }
}
