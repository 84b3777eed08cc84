/*
 * Builds the sub-panel that picks which of six limit lines the Frequency Scan export uses. The six
 * keys form one one-of-N group bound to the FreqScanExportSelectedLimit enum parameter, so
 * choosing a key stores its LimitLines value there. Each key's click handler then leaves the
 * panel.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Limit lines panel soft key info for Frequency Scan Limit Lines panel
	/// </summary>
	public class FreqScanExportLimitLinesPanelInfo : SoftPanelInfo
	{
		// member variables
		protected IOneOfNSelectionSoftKeyInfo m_limit1;
		protected IOneOfNSelectionSoftKeyInfo m_limit2;
		protected IOneOfNSelectionSoftKeyInfo m_limit3;
		protected IOneOfNSelectionSoftKeyInfo m_limit4;
		protected IOneOfNSelectionSoftKeyInfo m_limit5;
		protected IOneOfNSelectionSoftKeyInfo m_limit6;

		/// <summary>
		/// Early bound constructor.
		/// </summary>
		public FreqScanExportLimitLinesPanelInfo(IDataDictionary data)
			: base(data)
		{
			this.Name = "ExportLimitLinesPanel";
			this.Title = SoftpanelResources.Limit;
			this.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelLimitLine;

			// Each key's label suffix, ButtonData and Position step together; for example, the
			// Limit 4 key carries LimitLines.Line4 at Position 3, since Position is zero-based
			// while the label starts at 1.
			m_limit1 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 1");
			m_limit1.ButtonData = LimitLines.Line1;
			m_limit1.Position = 0;
			m_limit1.Click += new EventHandler(OnClick);

			m_limit2 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 2");
			m_limit2.ButtonData = LimitLines.Line2;
			m_limit2.Position = 1;
			m_limit2.Click += new EventHandler(OnClick);

			m_limit3 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 3");
			m_limit3.ButtonData = LimitLines.Line3;
			m_limit3.Position = 2;
			m_limit3.Click += new EventHandler(OnClick);

			m_limit4 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 4");
			m_limit4.ButtonData = LimitLines.Line4;
			m_limit4.Position = 3;
			m_limit4.Click += new EventHandler(OnClick);

			m_limit5 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 5");
			m_limit5.ButtonData = LimitLines.Line5;
			m_limit5.Position = 4;
			m_limit5.Click += new EventHandler(OnClick);

			m_limit6 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Limit + " 6");
			m_limit6.ButtonData = LimitLines.Line6;
			m_limit6.Position = 5;
			m_limit6.Click += new EventHandler(OnClick);

			// OneOfN Info Collection
			OneOfNInfoList oneofn = new OneOfNInfoList
				(m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6);
			// This is the same parameter that the export panel reads for its limit label and for
			// the index passed at Save As.
			oneofn.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanExportSelectedLimit);
			OneOfNInfoListCollection.Add(oneofn);
		}

		/// <summary>
		/// Pop back to the previous panel when a new item is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick(object sender, EventArgs e)
		{
			// Previous runs for any of the six keys and returns to the panel this one was opened
			// from.
			Previous();
		}
	}
}
