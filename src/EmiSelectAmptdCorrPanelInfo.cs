/*
 * Builds a menu of six one-of-N keys, Correction 1 through 6, bound to the "Emi Import Selected
 * Amptd Corr" enum parameter. Pressing a key sets that parameter and returns to the previous
 * panel. The five-argument constructor matches the arguments the import panel passes. It first
 * builds the same keys, then overrides the help topic. It also copies every later change of the
 * picked enum into an integer selection parameter, shifted up by one.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Panel for selecting corrections in emi
	/// </summary>
	public class AmptdCorrSelectPanelInfo : SoftPanelInfo
	{
		#region Constructor
		/// <summary>
		/// Default constructor creates an instance of the SoftPanel
		/// </summary>
		/// <param name="data">Data Dictionary</param>
		public AmptdCorrSelectPanelInfo(IDataDictionary data) : base(data)
		{
			// Each key's position is its correction number minus one, and its ButtonData is the
			// enum value it writes to the bound parameter.
			m_amptdCorr1 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 1));
			m_amptdCorr1.ButtonData = enumEmiAmptdCorr.Corr1;
			m_amptdCorr1.Click = new EventHandler(OnClick);
			m_amptdCorr1.Position = 0;

			m_amptdCorr2 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 2));
			m_amptdCorr2.ButtonData = enumEmiAmptdCorr.Corr2;
			m_amptdCorr2.Click = new EventHandler(OnClick);
			m_amptdCorr2.Position = 1;

			m_amptdCorr3 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 3));
			m_amptdCorr3.ButtonData = enumEmiAmptdCorr.Corr3;
			m_amptdCorr3.Click = new EventHandler(OnClick);
			m_amptdCorr3.Position = 2;

			m_amptdCorr4 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 4));
			m_amptdCorr4.ButtonData = enumEmiAmptdCorr.Corr4;
			m_amptdCorr4.Click += OnClick;
			m_amptdCorr4.Position = 3;

			m_amptdCorr5 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 5));
			m_amptdCorr5.ButtonData = enumEmiAmptdCorr.Corr5;
			m_amptdCorr5.Click = new EventHandler(OnClick);
			m_amptdCorr5.Position = 4;

			m_amptdCorr6 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.CorrectionFormat, 6));
			m_amptdCorr6.ButtonData = enumEmiAmptdCorr.Corr6;
			m_amptdCorr6.Click = new EventHandler(OnClick);
			m_amptdCorr6.Position = 5;

			Name = "AmptdCorrSelectPanelInfor";
            Title = SoftpanelResources.Correction;
            HelpContext = 2649;
			
			// Grouping the six keys in one list makes them mutually exclusive, so the highlighted
			// key follows the parameter's value.
			OneOfNInfoList list = new OneOfNInfoList(m_amptdCorr1, m_amptdCorr2, m_amptdCorr3, m_amptdCorr4, m_amptdCorr5, m_amptdCorr6);
			list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Amptd Corr");
			OneOfNInfoListCollection.Add(list);
		}
		/// <summary>
		/// The form the export and import menus open: their help topics, and the correction picked
		/// goes into their selection (correction 1 is 1).
		/// </summary>
		public AmptdCorrSelectPanelInfo(IDataDictionary data, IIntParameter selection, IIntParameter mapSelection, int helpContext, int keyHelpContext) : this(data)
		{
			// Replaces the 2649 help topic set by the chained constructor, which has already run.
			HelpContext = helpContext;
			IEnumParameter picked = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Amptd Corr");
			// Adds one to the enum's integer value, so an enum value of 2 stores 3. The handler
			// fires only on later changes, so selection is not set when the panel opens.
			picked.AfterValueChanged += (s, e) => selection.Value = (int)picked.Value + 1;
		}
		#endregion

		#region DataMembers
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr1;
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr2;
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr3;
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr4;
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr5;
		protected IOneOfNSelectionSoftKeyInfo m_amptdCorr6;
		#endregion


		#region EventHandlers
		// Event expected when one of self managed key is triggered.
		private void OnClick(object sender, EventArgs e)
		{
			// Writing the value is left to the bound list; this only returns to the previous
			// panel.
			Previous();
		}
		#endregion
	}
}
