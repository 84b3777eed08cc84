/*
 * Builds a panel of three keys that chooses which trace an import goes into. The keys form a
 * one-of-N group bound to SCHImportSelectedTrace, so choosing one stores its SCHTraceWOAll value
 * there, and each press then returns to the previous panel. StripChartImportDataPanelInfo reads
 * that parameter for its Trace label and when Open is pressed.
 */
#region Using directives

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

#endregion
namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Import trace panel info class
    /// </summary>
    public class SCHImportTracePanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields
        /// <summary>
        /// Trace 1
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace1;

        /// <summary>
        /// Trace 2
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace2;

        /// <summary>
        /// Trace 3
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace3;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public SCHImportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ImportTracePanel";
            Title = SoftpanelResources.Trace;
            this.HelpContext = 32019;

            // Trace 1
            m_trace1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Trace + " 1");
            // ButtonData is the value written into SCHImportSelectedTrace when this key is chosen;
            // the import panel maps Trace1 to the label "1".
            m_trace1.ButtonData = SCHTraceWOAll.Trace1;
            m_trace1.HelpContext = 32019;
            m_trace1.Position = 0;
            m_trace1.Click += OnClick;

            // Trace 2
            m_trace2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Trace + " 2");
            m_trace2.ButtonData = SCHTraceWOAll.Trace2;
            m_trace2.HelpContext = 32019;
            m_trace2.Position = 1;
            m_trace2.Click += OnClick;

            // Trace 3
            m_trace3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.Trace + " 3");
            m_trace3.ButtonData = SCHTraceWOAll.Trace3;
            m_trace3.HelpContext = 32019;
            m_trace3.Position = 2;
            m_trace3.Click += OnClick;

            // One group for all three keys keeps exactly the bound parameter's value highlighted.
            OneOfNInfoList infoList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_trace1, m_trace2, m_trace3 });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHImportSelectedTrace);
            this.OneOfNInfoListCollection.Add(infoList);
        }
        #endregion

        #region Protected and Private Functions
        private void OnClick(object sender, System.EventArgs e)
        {
            // Going back right after a choice shows the import panel again, whose activation
            // handler then refreshes its Trace label from the parameter.
            Previous();
        }
        #endregion
    }
}
