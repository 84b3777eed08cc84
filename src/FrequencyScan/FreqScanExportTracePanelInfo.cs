using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.FrameworkPresentation; 

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Trace panel soft key info for Frequency Scan Trace panel
	/// </summary>
	public class FreqScanExportTracePanelInfo : SoftPanelInfo
	{
		// member variables
		protected IOneOfNSelectionSoftKeyInfo m_trace1;
		/// <summary>
		/// These keys select which trace the Trace export key on the Export Data panel writes out.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo m_trace2;
		protected IOneOfNSelectionSoftKeyInfo m_trace3;
		/// <summary>
		/// This key is never created, so the one-of-N list below receives a null entry in its
		/// place.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo m_trace4;
		protected IOneOfNSelectionSoftKeyInfo m_all;

		/// <summary>
		/// Static, so the panel shares one view container across instances, and the last
		/// constructor given args decides it.
		/// </summary>
		private static FreqScanViewContainer m_vc;

		/// <summary>
		/// Early bound constructor.
		/// </summary>
		public FreqScanExportTracePanelInfo(IDataDictionary data, object[] args)
			: base(data)
		{
			// store the instance of Frequency scan view container
			m_vc = (FreqScanViewContainer)args[0];

			// Builds the trace keys and binds them to the selected-trace parameter.
			InitializeParameters();
		}

		/// <summary>
		/// Early bound constructor.
		/// </summary>
		public FreqScanExportTracePanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeParameters();
		}

		/// <summary>
		/// Initialize the menu key
		/// </summary>
		private void InitializeParameters()
		{
			this.Name = "ExportTracePanel";
			this.Title = SoftpanelResources.Trace;
			this.HelpContext = (int)IDs.ApplicationHelpMapId.ExportDataPanelTrace;

			m_trace1 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Trace + " 1");
			// ButtonData holds the value written to the selected-trace parameter, which the parent
			// panel shows as its label.
			m_trace1.ButtonData = TraceWAll.Trace1;
			m_trace1.Position = 0;
			m_trace1.Click += new EventHandler(OnClick);

			m_trace2 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Trace + " 2");
			m_trace2.ButtonData = TraceWAll.Trace2;
			m_trace2.Position = 1;
			m_trace2.Click += new EventHandler(OnClick);

			m_trace3 =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.Trace + " 3");
			m_trace3.ButtonData = TraceWAll.Trace3;
			m_trace3.Position = 2;
			m_trace3.Click += new EventHandler(OnClick);

			m_all =
				AddOneOfnSelectionKey(ImmediateActionStyle.Immediate, SoftpanelResources.All);
			m_all.ButtonData = TraceWAll.All;
			m_all.Position = 3;
			m_all.Click += new EventHandler(OnClick);

			// OneOfN Info Collection
			OneOfNInfoList oneofn = new OneOfNInfoList(m_trace1, m_trace2, m_trace3, m_trace4, m_all);
			oneofn.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FreqScanExportSelectedTrace);
			OneOfNInfoListCollection.Add(oneofn);
		}

		/// <summary>
		/// Pop back to the previous panel when a new item is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClick(object sender, EventArgs e)
		{
			// After any choice the menu steps back to Export Data, so one press both selects and
			// closes.
			Previous();
		}
	}
}
