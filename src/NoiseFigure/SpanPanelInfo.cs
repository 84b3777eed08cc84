/*
 * Builds a panel with a single span active-function key. The key is bound to the span parameter
 * returned by NoiseFigureFunctions.GetCurrentSpan and is enabled only in the SPECIFIED frequency
 * mode. Handlers for changes to frequency mode and to "Context" redo that binding, so the key
 * keeps up with both.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Keysight.SA.Measurements.NoiseFigure;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class SpanPanelInfo : SoftPanelInfo
    {
        #region Initialization
        public SpanPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
        : base(dd)
        {
            // Both enum parameters are stored for the enable test and for the event subscriptions
            // below.
            m_FreqMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_FreqContext = dd.SafeGet<IEnumParameter>("Context");

            // The key has to exist before BindDynamicKeys sets its parameter and Enabled state.
            InitSpanKeyInfo();

            BindDynamicKeys();

            InitEvents();

            Name = "SpanPanel";
            Title = Application.ResourceCatalog.SoftpanelResources.SpanTitle;
            HelpContext = 27549;

            // The span key becomes the active function when the panel opens.
            ActiveFunction = m_SpanKeyInfo;

        }
        #endregion

        #region Private intialization functions
        private void InitSpanKeyInfo()
        {
            m_SpanKeyInfo = SoftKeyInfoFactory.CreateInstance(m_SpanKeyInfo);
            m_SpanKeyInfo.Name = "SpanKeyInfo";
            m_SpanKeyInfo.Position = 0;
            m_SpanKeyInfo.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Span);
            m_SpanKeyInfo.HelpContext = 27550;
            m_SpanKeyInfo.UserEnabled = true;
            Add(m_SpanKeyInfo);
        }

        private void BindDynamicKeys()
        {
            // The span parameter is fetched again on every call rather than cached, so after a
            // mode or context change the key binds to whatever GetCurrentSpan returns at that
            // moment.
            m_SpanKeyInfo.SelectedDataParameter = NoiseFigureFunctions.GetCurrentSpan(_dataDictionary);
            // For example, any mode other than SPECIFIED leaves the key disabled, though it stays
            // bound to the span parameter.
            m_SpanKeyInfo.Enabled = (NoiseFigureEnums.FreqMode)m_FreqMode.Value == NoiseFigureEnums.FreqMode.SPECIFIED;
        }

        private void InitEvents()
        {
            // Both handlers simply rerun BindDynamicKeys after the watched value changes.
            AddEventInfo(m_FreqMode, OnFreqModeValueChanged, "AfterValueChanged", true);
            AddEventInfo(m_FreqContext, OnFreqContextValueChanged, "AfterValueChanged", true);
        }
        #endregion

        #region Event Handlers
        private void OnFreqModeValueChanged(object sender, EventArgs args)
        {
            BindDynamicKeys();
        }

        private void OnFreqContextValueChanged(object sender, EventArgs args)
        {
            BindDynamicKeys();
        }
        #endregion

        private IActiveFunctionSoftKeyInfo m_SpanKeyInfo;
        private IEnumParameter m_FreqMode;
        private IEnumParameter m_FreqContext;
    }
}
