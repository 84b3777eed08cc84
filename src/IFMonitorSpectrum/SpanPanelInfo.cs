using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    /// <summary>A panel for the soft panel information of Span</summary>
    public class SpanPanelInfo : SoftPanelInfo
    {
        /// <summary>IActiveFunctionSoftKeyInfo </summary>
        protected IActiveFunctionSoftKeyInfo m_span;

        /// <summary>IImmediateActionSoftKeyInfo </summary>
        protected IImmediateActionSoftKeyInfo m_lastSpan;

        /// <summary>
        /// Constructor to create a SoftPanelInfo connect to the dataDictionary
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public SpanPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Set before InitializePanel, unlike the other panels, which set it inside their init
            // methods.
            HelpContext = 47618;

            InitializePanel();
        }

        /// <summary>
        /// private method to initialize the panel
        /// </summary>
        private void InitializePanel()
        {
            m_span = SoftKeyInfoFactory.CreateInstance(m_span);
            m_lastSpan = SoftKeyInfoFactory.CreateInstance(m_lastSpan);

            m_span.ButtonStyle = ActiveFunctionStyle.BaseActiveFunction;
            m_span.SetMultilineLabels(SoftpanelResources.Span);
            m_span.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            m_span.Position = 0;
            m_span.HelpContext = 47619;

            m_lastSpan.ButtonStyle = ImmediateActionStyle.BasicKnob;
            m_lastSpan.SetMultilineLabels(SoftpanelResources.LastSpan);
            // Plain assignment replaces any handler already attached, unlike the += used on other
            // panels.
            m_lastSpan.Click = new EventHandler(OnLastSpanClick);
            // Slot 4 leaves positions 1 to 3 empty on this panel.
            m_lastSpan.Position = 4;
            m_lastSpan.HelpContext = 47620;

            Add(m_span);
            Add(m_lastSpan);
            Title = SoftpanelResources.SpanTitle;
            Name = "SpanPanelInfo";

            if (m_span != null)
            {
                // Span gets numeric entry as soon as the panel opens.
                ActiveFunction = m_span;
            }
        }

        /// <summary>
        /// Method to handle the event for the m_lastSpan click
        /// </summary>
        /// <param name="sender">the object send the event</param>
        /// <param name="e">the args for the event</param>
        private void OnLastSpanClick(Object sender, EventArgs e)
        {
            IFrequencyParameter frequencyParamater = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
            if (frequencyParamater != null)
            {
                // Swaps back to the span before the last change; pressing again goes back and
                // forth, since that assignment makes the current value the new previous value.
                frequencyParamater.Value = frequencyParamater.PreviousValue;
            }
        }
    }
}
