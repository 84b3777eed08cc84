using System;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// EmiImportTracePanelInfo creates/retains the SoftPanel information used to select
	/// the trace to import.
	/// </summary>
	/// <remarks>
	/// It creates the base SoftPanel (iterating thru soft keys on creation).
	/// It defined the actions performed when one of the self created key are processed.
	/// </remarks>
	public class EmiImportTracePanelInfo : SoftPanelInfo
	{
		#region DataMembers
		protected IOneOfNSelectionSoftKeyInfo m_trace1;
		protected IOneOfNSelectionSoftKeyInfo m_trace2;
		protected IOneOfNSelectionSoftKeyInfo m_trace3;
		#endregion

		#region Constructor
		public EmiImportTracePanelInfo(IDataDictionary data) : base(data)
		{
			HelpContext = 3480;

			// Keys must exist before BindData groups them; swapping these calls would bind a list
			// of null keys.
			InitializePanel();
			BindData();
		}
		#endregion
		
		#region Panel Initialization
        
		/// <summary>
		/// Adds the soft keys to the panel and initialize their properties
		/// </summary>
		private void InitializePanel()
		{
			#region Emi Import Trace 1
			// Each key's ButtonData is the enum value written to the bound parameter when pressed,
			// so the three values must stay distinct and match the "Emi Import Selected Trace"
			// enum.
			m_trace1 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.TraceFormat, 1));
			m_trace1.ButtonData = enumEmiTraceWOAll.Trace1;
			m_trace1.Click += OnClick;
			m_trace1.Position = 0;
			#endregion

			#region Emi Import Trace 2
			m_trace2 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.TraceFormat, 2));
			m_trace2.ButtonData = enumEmiTraceWOAll.Trace2;
			m_trace2.Click += OnClick;
			m_trace2.Position = 1;
			#endregion

			#region Emi Import Trace 3
			m_trace3 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.TraceFormat, 3));
			m_trace3.ButtonData = enumEmiTraceWOAll.Trace3;
			m_trace3.Click += OnClick;
			m_trace3.Position = 2;
			#endregion

			Name = "ImportTracePanel";
			Title = SoftpanelResources.TraceTitle;
		}

		/// <summary>
		/// Binds the soft keys to the datum they display and modify
		/// </summary>
		private void BindData()
		{
			// Grouping the three keys in one OneOfNInfoList makes them mutually exclusive and
			// keeps the highlighted key in step with the parameter.
			this.OneOfNInfoListCollection.Add(new OneOfNInfoList(m_trace1, m_trace2, m_trace3)
			{
                BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Trace")
			});
		}
		#endregion

		#region Action

		// Event expected when one of self managed key is triggered.
		private void OnClick(object sender, EventArgs e)
		{
			// Returns to the calling panel as soon as a trace is chosen, so the selection acts as
			// a one-shot pick.
			Previous();
		}
		#endregion
	}
}
