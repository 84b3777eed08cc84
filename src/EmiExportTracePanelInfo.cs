/*
 * Builds the export trace sub-panel. Trace 1, Trace 2, Trace 3 and All keys form one one-of-N
 * group bound to the "Emi Export Selected Trace" parameter. Pressing any key steps back to the
 * previous panel. The export data panel shows that parameter's value on its trace key and passes
 * it to Save As.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Linq;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Types;

    public class EmiExportTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// soft key to trace 1
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace1;
        /// <summary>
        /// soft key to trace 2
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace2;
        /// <summary>
        /// soft key to trace 3
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace3;
        /// <summary>
        /// soft key to all
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_all;

        /// <summary>
        /// InitializePanel creates the keys that BindData then groups, so the two calls must keep
        /// this order.
        /// </summary>
        public EmiExportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            HelpContext = 32032;

            InitializePanel();
            BindData();
        }

        /// <summary>
        /// add soft keys to the panel container
        /// </summary>
        private void InitializePanel()
        {
            // Each numbered key's label is the localized TraceFormat string filled with its
            // number. Its ButtonData is the matching enumEmiTraceWAll value.
            m_trace1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, string.Format(SoftpanelResources.TraceFormat, 1)); // "Trace 1",
            m_trace1.ButtonData = enumEmiTraceWAll.One;
            m_trace1.Click = new EventHandler(OnClick);
            m_trace1.Position = 0;

            m_trace2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, string.Format(SoftpanelResources.TraceFormat, 2)); //"Trace 2",
            m_trace2.ButtonData = enumEmiTraceWAll.Two;
            m_trace2.Click = new EventHandler(OnClick);
            m_trace2.Position = 1;

            m_trace3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, string.Format(SoftpanelResources.TraceFormat, 3)); // "Trace 3",
            m_trace3.ButtonData = enumEmiTraceWAll.Three;
            m_trace3.Click = new EventHandler(OnClick);
            m_trace3.Position = 2;

            // All uses its own label and the All enum value, which the export data panel shows as
            // multiline supplemental text.
            m_all = this.AddOneOfnSelectionKey(ImmediateActionStyle.Momentary, SoftpanelResources.All); // "All",
            m_all.ButtonData = enumEmiTraceWAll.All;
            m_all.Click = new EventHandler(OnClick);
            m_all.Position = 3;

            Name = "ExportTracePanel";
            Title = SoftpanelResources.TraceTitle; // ("Trace", 217, "Trace"),
        }

        /// <summary>
        /// bind data to the panel
        /// </summary>
        private void BindData()
        {
            // Binding the four keys to the selected-trace parameter keeps one trace choice at a
            // time.
            OneOfNInfoList OneOfNSel = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2, m_trace3, m_all });
            OneOfNSel.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Export Selected Trace");
            base.OneOfNInfoListCollection.Add(OneOfNSel);
        }

        /// <summary>
        /// All four keys share this handler, which only navigates back.
        /// </summary>
        void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
