/*
 * Sub-panel that picks the trace to export. Four one-of-N keys (Measured, Measured 2, Exceeded
 * Limit, All) carry ApdTraceWAll values and are grouped on ApdExportSelectedTrace, which the
 * parent panel shows on its trace key and uses as the export item index. Any click returns to the
 * previous panel.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
	public class ExportTracePanelInfo : SoftPanelInfo
	{
		#region Members

		protected IOneOfNSelectionSoftKeyInfo m_trace1;
		protected IOneOfNSelectionSoftKeyInfo m_trace2;
        protected IOneOfNSelectionSoftKeyInfo m_trace3;
        protected IOneOfNSelectionSoftKeyInfo m_all;

		#endregion Members

		#region Constructors and Destructors

		public ExportTracePanelInfo(IDataDictionary data) : base(data)
		{
            Title = ResourceCatalog.SoftpanelResources.Trace;
			HelpContext = 48115;

            m_trace1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Measured);
            m_trace1.ButtonData = ApdTraceWAll.Measured;
            m_trace1.Position = 0;
            m_trace1.Click = OnClick;
            m_trace2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Measured2);
            m_trace2.ButtonData = ApdTraceWAll.Measured2;
            m_trace2.Position = 1;
            m_trace2.Click = OnClick;
            m_trace3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.ExceededLimit);
            m_trace3.ButtonData = ApdTraceWAll.ExceededLimit;
            m_trace3.Position = 2;
            m_trace3.Click = OnClick;
            // All is a fourth ApdTraceWAll value alongside the three traces; the parent's Save As
            // passes it as the item index like the others.
            m_all = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.All);
            m_all.ButtonData = ApdTraceWAll.All;
            m_all.Position = 3;
            m_all.Click = OnClick;

            // Create Trace OneOfNInfoList
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_trace1, m_trace2, m_trace3, m_all});
            // Must be the same parameter the parent reads in UpdateSelectedParameter and
            // OnClickSaveAs.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdExportSelectedTrace);
            OneOfNInfoListCollection.Add(list);
		}

		#endregion Constructors and Destructors

        /// <summary>
        /// Navigation only; the pick is kept through the bound group.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
	}
}
