/*
 * Builds the trace-selection panel used by the export-data panel, with keys Trace 1, Trace 2,
 * Trace 3 and All at positions 0 to 3. The four keys form a one-of-N group bound to
 * SCHExportSelectedTrace, so the choice lands in the parameter that the export-data panel reads.
 * Any click returns to the previous panel.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.StripChart
{
    public class StripChartExportTracePanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_trace1, m_trace2, m_trace3, m_all;

        public StripChartExportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ExportTracePanel";
            Title = SoftpanelResources.Trace;
            HelpContext = 32032;

            m_trace1 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Trace + " 1");
            // ButtonData values are SCHTraceWAll members; the export-data panel casts the bound
            // parameter to this type and turns it into an int export index.
            m_trace1.ButtonData = SCHTraceWAll.One;
            m_trace1.Position = 0;
            m_trace1.Click = OnClick;

            m_trace2 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Trace + " 2");
            m_trace2.ButtonData = SCHTraceWAll.Two;
            m_trace2.Position = 1;
            m_trace2.Click = OnClick;

            m_trace3 = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.Trace + " 3");
            m_trace3.ButtonData = SCHTraceWAll.Three;
            m_trace3.Position = 2;
            m_trace3.Click = OnClick;

            // All takes the fourth slot and the SCHTraceWAll.All value, which the export-data
            // panel labels "All".
            m_all = AddOneOfnSelectionKey(ImmediateActionStyle.Blue, SoftpanelResources.All);
            m_all.ButtonData = SCHTraceWAll.All;
            m_all.Position = 3;
            m_all.Click = OnClick;

            //Register OneOfNSelectionSoftKeyInfo objects into a collection and bind them to a data object.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2, m_trace3, m_all });
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHExportSelectedTrace);
            OneOfNInfoListCollection.Add(list);
        }

        private void OnClick(object sender, System.EventArgs e)
        {
            // Every key shares this handler, so picking a trace goes straight back.
            Previous();
        }
    }
}
