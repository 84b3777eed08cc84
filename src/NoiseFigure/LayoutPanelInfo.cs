/*
 * Builds the layout panel, which has an auto key and three one-of-N keys for graph, table and
 * meter. The three keys are grouped in a OneOfNInfoList bound to the layout enum parameter, and
 * each key is tagged with its enum value, so the key that is selected follows the parameter. The
 * meter key's help context depends on whether the strip chart view is enabled. It is set once in
 * the constructor and updated by a handler while events are connected.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Helpers;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
	// ------------------------------------------------------------------
	// LayoutPanel (initial PrefKeyCtrl in Layout branch)
	// ------------------------------------------------------------------
	public class LayoutPanelInfo : SoftPanelInfo
	{
		// ---------------------- Fields ------------------------------------
		// ------------------------------------------------------------------------
		#region Fields
		// panel specific declarations
		private IAutoSoftKeyInfo m_Auto;
		private IOneOfNSelectionSoftKeyInfo m_Graph;
		private IOneOfNSelectionSoftKeyInfo m_Table;
		private IOneOfNSelectionSoftKeyInfo m_Meter;

		private IBooleanParameter m_StripChartViewEnabled;
		#endregion Fields
		// ---------------------------- Construction ------------------------
		// ------------------------------------------------------------------------
		#region Construction
		public LayoutPanelInfo(IDataDictionary dd)
			: base(dd)
		{
			// 
			// Initialize the controls on the panel
			// 
			InitializeComponent();
			// This is read after InitializeComponent, because m_Meter must already exist before
			// its help context can be changed.
			m_StripChartViewEnabled = dd.SafeGet<IBooleanParameter>(NameStrings.StripChartViewEnabled);
			bool value = m_StripChartViewEnabled.Value;

			if (value)
			{
				m_Meter.HelpContext = 28008;
			}

			// The list groups graph, table and meter as one set, so only one of them is shown as
			// selected at a time.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Graph, m_Table, m_Meter });
			oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);
			this.OneOfNInfoListCollection.Add(oneOfNInfoList);


			// bind each button to its layout value
			m_Graph.ButtonData = NoiseFigureEnums.Layout.Graph;
			m_Table.ButtonData = NoiseFigureEnums.Layout.Table;
			m_Meter.ButtonData = NoiseFigureEnums.Layout.Meter;

			// 
			// LayoutPanelInfo 
			// 
			this.Name = "LayoutPanel";
			this.Title = SoftpanelResources.LayoutTitle;
			this.HelpContext = 27566;
		}

		#endregion Construction
		private void InitializeComponent()
		{
			m_Auto = SoftKeyInfoFactory.CreateInstance(m_Auto);
			m_Graph = SoftKeyInfoFactory.CreateInstance(m_Graph);
			m_Table = SoftKeyInfoFactory.CreateInstance(m_Table);
			m_Meter = SoftKeyInfoFactory.CreateInstance(m_Meter);

			// 
			// m_auto
			// 
			m_Auto.ButtonStyle = ImmediateActionStyle.Default;
			m_Auto.Enabled = true;
			m_Auto.HelpContext = 28004;
			m_Auto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_Auto.SetMultilineLabels(SoftpanelResources.Auto);
			m_Auto.Name = "_ifGainAuto";
			m_Auto.UserEnabled = false;
			m_Auto.Visible = true;
			m_Auto.Position = 0;
			m_Auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.LayoutAuto);
			m_Auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.Add(m_Auto);

			// 
			// m_Button1
			// 
			m_Graph.ButtonStyle = ImmediateActionStyle.Default;
			m_Graph.Enabled = true;
			m_Graph.HelpContext = 28005;
			m_Graph.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Indeterminate;
			m_Graph.SetMultilineLabels(SoftpanelResources.Graph);
			m_Graph.Name = "m_button1";
			m_Graph.Position = 1;
			m_Graph.UserEnabled = false;
			m_Graph.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_Graph.Visible = true;
			this.Add(m_Graph);

			// 
			// m_Button2
			// 
			m_Table.ButtonStyle = ImmediateActionStyle.Default;
			m_Table.Enabled = true;
			m_Table.HelpContext = 28006;
			m_Table.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_Table.SetMultilineLabels(SoftpanelResources.Table);
			m_Table.Name = "m_button2";
			m_Table.Position = 2;
			m_Table.UserEnabled = false;
			m_Table.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_Table.Visible = true;
			this.Add(m_Table);

			// 
			// m_Button3
			// 
			m_Meter.ButtonStyle = ImmediateActionStyle.Default;
			m_Meter.Enabled = true;
			m_Meter.HelpContext = 28007;
			m_Meter.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			m_Meter.SetMultilineLabels(SoftpanelResources.Meter);
			m_Meter.Name = "m_button3";
			m_Meter.Position = 3;
			m_Meter.UserEnabled = false;
			m_Meter.Visible = true;
			m_Meter.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this.Add(m_Meter);
		}
		// ------------------------------------------------------------------------
		#region Behavior

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Removing the handler with a new EventHandler instance in DisconnectEvents works,
			// because delegates are equal when they have the same target and method.
			m_StripChartViewEnabled.AfterValueChanged += new EventHandler(StripChartViewEnabledValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_StripChartViewEnabled.AfterValueChanged -= new EventHandler(StripChartViewEnabledValueChanged);
		}

		/// <summary>
		/// Sets the meter key's help context to 28008 while the strip chart is enabled and back to
		/// 28007 otherwise, matching the value it gets at construction.
		/// </summary>
		void StripChartViewEnabledValueChanged(object sender, EventArgs e)
		{
			if (m_StripChartViewEnabled.Value == true)
			{
				m_Meter.HelpContext = 28008;
			}
			else
			{
				m_Meter.HelpContext = 28007;
			}
		}
		#endregion Behavior
	};
}
