/*
 * Provides two soft panels for log plot traces. SelectTracePanelInfo is a one-of-N menu bound to
 * the selected trace parameter, and it rebinds that parameter on each change while its events are
 * connected. CopyExchangePanelInfo offers from and to trace menus for traces 1 to 3, each bound to
 * its own parameter. It also has two action keys that ask the log plot measurement to copy or
 * exchange traces.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Trace;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Dsp;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot
{
    class SelectTracePanelInfo : OneOfNSelectPanelInfo
    {
        IIntParameter _selectedTrace;

        public SelectTracePanelInfo(IDataDictionary data, object[] args)
            : base(data, 3, SoftpanelResources.SelectTraceTitle,
                        SoftpanelResources.Trace,
                        HelpStrings.LogPlotTraceSelect, null)
        {
            // The selected trace parameter is bound at construction, so the menu reflects the
            // current trace before any change event arrives.
            _selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            base.BindParameter(_selectedTrace);
        }

        protected override void ConnectEvents()
        {
            // The handler is subscribed here and removed in DisconnectEvents, so it stays attached
            // only while the panel's events are connected and is not added twice.
            _selectedTrace.AfterValueChanged += this.OnSelectedTraceChanged;
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            _selectedTrace.AfterValueChanged -= this.OnSelectedTraceChanged;
            base.DisconnectEvents();
        }

        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            // Rebinding the same parameter on each value change refreshes the base panel's
            // binding, keeping the shown choice in step with changes made elsewhere.
            base.BindParameter(_selectedTrace);
        }
    }

    class CopyExchangePanelInfo : SoftPanelInfo
    {
        protected IOneOfNMenuSoftKeyInfo m_fromTrace;
        protected IOneOfNMenuSoftKeyInfo m_toTrace;
        protected IImmediateActionSoftKeyInfo m_copyNow;
        protected IImmediateActionSoftKeyInfo m_exchangeNow;

        private LogPlotMeasurement _measLogPlot;

        public CopyExchangePanelInfo(IDataDictionary data, IMeasurement meas)
            : base(data, data, meas)
        {
            Name = "CopyExchangePanelInfo";
            Title = SoftpanelResources.CopyExchangeTitle;
            HelpContext = HelpStrings.LogPlotCopyExchange;

            // The as-cast leaves this null when the measurement is not a LogPlotMeasurement, and
            // both click handlers then do nothing.
            _measLogPlot = meas as LogPlotMeasurement;

            m_fromTrace = SoftKeyInfoFactory.CreateInstance(m_fromTrace);
            m_toTrace = SoftKeyInfoFactory.CreateInstance(m_toTrace);
            m_copyNow = SoftKeyInfoFactory.CreateInstance(m_copyNow);
            m_exchangeNow = SoftKeyInfoFactory.CreateInstance(m_exchangeNow);

            m_fromTrace.ButtonStyle = OneOfNBranchStyle.TermGrid;
            m_fromTrace.MenuTitle = SoftpanelResources.SelectTraceTitle;
            m_fromTrace.SetMultilineLabels(SoftpanelResources.FromTrace);
            // Each menu offers traces 1 to 3, with each label formatted from TraceFormat and the
            // trace number.
            m_fromTrace.Add(1, string.Format(SoftpanelResources.TraceFormat, 1), 19029);
            m_fromTrace.Add(2, string.Format(SoftpanelResources.TraceFormat, 2), 19029);
            m_fromTrace.Add(3, string.Format(SoftpanelResources.TraceFormat, 3), 19029);
            m_fromTrace.ApplyProperties();
            m_fromTrace.Param = _dataDictionary.SafeGet<IIntParameter>(NameStrings.FromTrace);
            m_fromTrace.HelpContext = 19029;
            // Besides its own FromTrace parameter, the from key carries the selected trace
            // parameter as its button data.
            m_fromTrace.ButtonData = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            Add(m_fromTrace);

            m_toTrace.ButtonStyle = OneOfNBranchStyle.TermGrid;
            m_toTrace.MenuTitle = SoftpanelResources.SelectTraceTitle;
            m_toTrace.SetMultilineLabels(SoftpanelResources.ToTrace);
            m_toTrace.Add(1, string.Format(SoftpanelResources.TraceFormat, 1), 19030);
            m_toTrace.Add(2, string.Format(SoftpanelResources.TraceFormat, 2), 19030);
            m_toTrace.Add(3, string.Format(SoftpanelResources.TraceFormat, 3), 19030);
            m_toTrace.ApplyProperties();
            m_toTrace.HelpContext = 19030;
            m_toTrace.Param = _dataDictionary.SafeGet<IIntParameter>(NameStrings.ToTrace);
            Add(m_toTrace);

            m_copyNow.ButtonStyle = ImmediateActionStyle.Normal;
            m_copyNow.SetMultilineLabels(SoftpanelResources.CopyNow);
            m_copyNow.KeyState = SoftKeyStates.Normal;
            m_copyNow.HelpContext = HelpStrings.LogPlotCopy;
            m_copyNow.Position = 2;
            m_copyNow.Click += this.CopyNowButtonClick;
            Add(m_copyNow);

            m_exchangeNow.SetMultilineLabels(SoftpanelResources.ExchangeNow);
            m_exchangeNow.KeyState = SoftKeyStates.Normal;
            m_exchangeNow.HelpContext = HelpStrings.LogPlotExchange;
            m_exchangeNow.Position = 3;
            m_exchangeNow.Click += this.ExchangeNowButtonClick;
            Add(m_exchangeNow);
        }

        /// <summary>
        /// The click only forwards to the measurement and passes no trace numbers itself.
        /// </summary>
        private void CopyNowButtonClick(object sender, EventArgs e)
        {
            if (_measLogPlot != null)
            {
                _measLogPlot.CopyTrace();
            }
        }

        private void ExchangeNowButtonClick(object sender, EventArgs e)
        {
            if (_measLogPlot != null)
            {
                _measLogPlot.ExchangeTrace();
            }
        }
    }
}
