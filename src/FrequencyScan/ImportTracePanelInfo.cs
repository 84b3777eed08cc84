/*
 * Builds the trace sub-panel reached from the import panel's Trace key. Keys for traces 1 to 3
 * form a one-of-N group bound to the import selected-trace parameter. Clicking any of them returns
 * to the previous panel, where UpdateSelectedParameter shows the chosen number on the Trace key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class ImportTracePanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_trace1;
        protected IOneOfNSelectionSoftKeyInfo m_trace2;
        protected IOneOfNSelectionSoftKeyInfo m_trace3;
        public ImportTracePanelInfo(IDataDictionary data) : base(data)
        {
            Name = "ImportTracePanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Trace;
            HelpContext = 32019;

            // Trace 1
            m_trace1 = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Trace + " 1");
            ((IOneOfNSelectionInfo)m_trace1).ButtonData = TraceWOAll.Trace1;
            ((ISoftKeyInfo)m_trace1).Position = 0;
            ((ISoftKeyInfo)m_trace1).Click = OnClick;


            // Trace 2
            m_trace2 = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Trace + " 2");
            ((IOneOfNSelectionInfo)m_trace2).ButtonData = TraceWOAll.Trace2;
            ((ISoftKeyInfo)m_trace2).Position = 1;
            ((ISoftKeyInfo)m_trace2).Click = OnClick;

            // Trace 3
            m_trace3 = AddOneOfnSelectionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Trace + " 3");
            ((IOneOfNSelectionInfo)m_trace3).ButtonData = TraceWOAll.Trace3;
            ((ISoftKeyInfo)m_trace3).Position = 2;
            ((ISoftKeyInfo)m_trace3).Click= OnClick;

            // This is the same parameter that FreqScanImportDataPanelInfo reads both for its
            // supplemental text and for the trace index it passes on import.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(m_trace1, m_trace2, m_trace3);
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanImportSelectedTrace);
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }


        /// <summary>
        /// Going back straight away means one press both selects the trace and closes this
        /// sub-panel.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
