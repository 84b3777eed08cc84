/*
 * Sub-panel of six limit keys grouped on ApdExportSelectedLimit. Only Limit 1 carries ButtonData
 * (ApdLimitLines.One) and is left enabled. Limits 2–6 have no ButtonData and are set to Enabled
 * false. Any click returns to the previous panel.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd
{
	public class ExportLimitLinesPanelInfo : SoftPanelInfo
	{
		#region Members

        protected IOneOfNSelectionSoftKeyInfo m_limit1;
        protected IOneOfNSelectionSoftKeyInfo m_limit2;
        protected IOneOfNSelectionSoftKeyInfo m_limit3;
        protected IOneOfNSelectionSoftKeyInfo m_limit4;
        protected IOneOfNSelectionSoftKeyInfo m_limit5;
        protected IOneOfNSelectionSoftKeyInfo m_limit6;

		#endregion Members

		#region Constructors and Destructors

        public ExportLimitLinesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = ResourceCatalog.SoftpanelResources.Limit;
			HelpContext = 48116;

            // The only key with ButtonData, which is why the parent panel shows supplemental text
            // only for ApdLimitLines.One.
            m_limit1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 1");
            m_limit1.ButtonData = ApdLimitLines.One;
            m_limit1.Position = 0;
            m_limit1.Click = OnClick;
            m_limit2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 2");
            // UserEnabled is set true while Enabled is set false, so keys 2–6 are created
            // disabled; the same pattern repeats for each.
            m_limit2.UserEnabled = true;
            m_limit2.Enabled = false;
            m_limit2.Position = 1;
            m_limit2.Click = OnClick;
            m_limit3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 3");
            m_limit3.UserEnabled = true;
            m_limit3.Enabled = false;
            m_limit3.Position = 2;
            m_limit3.Click = OnClick;
            m_limit4 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 4");
            m_limit4.UserEnabled = true;
            m_limit4.Enabled = false;
            m_limit4.Position = 3;
            m_limit4.Click = OnClick;
            m_limit5 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 5");
            m_limit5.UserEnabled = true;
            m_limit5.Enabled = false;
            m_limit5.Position = 4;
            m_limit5.Click = OnClick;
            m_limit6 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, ResourceCatalog.SoftpanelResources.Limit + " 6");
            m_limit6.UserEnabled = true;
            m_limit6.Enabled = false;
            m_limit6.Position = 5;
            m_limit6.Click = OnClick;

            // Create LimitLines OneOfNInfoList
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6});
            // Save As in the parent passes item index 0 for limit lines whatever this parameter
            // holds.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdExportSelectedLimit);
            OneOfNInfoListCollection.Add(list);
		}

		#endregion Constructors and Destructors

        /// <summary>
        /// Click only navigates back to the calling panel.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
	}
}
