using System;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// EmiSelectLimitsPanelInfo creates/retains the SoftPanel information used to select
	/// the limit line to import.
	/// </summary>
	/// <remarks>
	/// It creates the base SoftPanel (iterating thru soft keys on creation).
	/// It defined the actions performed when one of the self created key are processed.
	/// </remarks>
	public class EmiSelectLimitsPanelInfo : SoftPanelInfo
	{
		#region DataMembers
		protected IOneOfNSelectionSoftKeyInfo m_limit1;
		protected IOneOfNSelectionSoftKeyInfo m_limit2;
		protected IOneOfNSelectionSoftKeyInfo m_limit3;
		protected IOneOfNSelectionSoftKeyInfo m_limit4;
		protected IOneOfNSelectionSoftKeyInfo m_limit5;
		protected IOneOfNSelectionSoftKeyInfo m_limit6;
		#endregion

		#region Constructor
		public EmiSelectLimitsPanelInfo(IDataDictionary data) : base(data)
		{
			HelpContext = 3483;

			InitializePanel();
			// Keys are created first so BindData can place them in the list; reversing these calls
			// would bind null keys.
			BindData();
		}
		#endregion
		
		#region Panel Initialization
        
		/// <summary>
		/// Adds the soft keys to the panel and initialize their properties
		/// </summary>
		private void InitializePanel()
		{
            #region Limit Line 1
            // ButtonData values Limit1 to Limit6 are what gets written to the bound parameter;
            // they must stay unique and belong to enumEmiLimitLines.
            m_limit1 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 1));
            m_limit1.ButtonData = enumEmiLimitLines.Limit1;
            m_limit1.Click = new EventHandler(OnClick);
            m_limit1.Position = 0;
			#endregion

            #region Limit Line 2
            m_limit2 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 2));
            m_limit2.ButtonData = enumEmiLimitLines.Limit2;
            m_limit2.Click = new EventHandler(OnClick);
            m_limit2.Position = 1;
			#endregion

            #region Limit Line 3
            m_limit3 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 3));
            m_limit3.ButtonData = enumEmiLimitLines.Limit3;
            m_limit3.Click = new EventHandler(OnClick);
            m_limit3.Position = 2;
			#endregion

            #region Limit Line 4
            m_limit4 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 4));
            m_limit4.ButtonData = enumEmiLimitLines.Limit4;
            m_limit4.Click = new EventHandler(OnClick);
            m_limit4.Position = 3;
			#endregion

            #region Limit Line 5
            m_limit5 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 5));
            m_limit5.ButtonData = enumEmiLimitLines.Limit5;
            m_limit5.Click = new EventHandler(OnClick);
            m_limit5.Position = 4;
			#endregion

            #region Limit Line 6
            m_limit6 = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextLabel, string.Format(SoftpanelResources.LimitFormat, 6));
            m_limit6.ButtonData = enumEmiLimitLines.Limit6;
            m_limit6.Click = new EventHandler(OnClick);
            m_limit6.Position = 5;
			#endregion

            Name = "ImportLimitLinesPanel";
			Title = SoftpanelResources.Limit;
		}

		/// <summary>
		/// Binds the soft keys to the datum they display and modify
		/// </summary>
		private void BindData()
		{
			// One exclusive list covers all six keys and is bound to "Emi Import Selected Limit",
			// the same parameter the import limit panel reads for its branch label.
			this.OneOfNInfoListCollection.Add(new OneOfNInfoList(m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6)
			{
                BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Limit")
			});
		}
		#endregion

		#region Action

		// Event expected when one of self managed key is triggered.
		private void OnClick(object sender, EventArgs e)
		{
			// Returning right after a selection lets the parent panel refresh its label on
			// reactivation.
			Previous();
		}
		#endregion
	}
}
