/*
 * Builds the noise figure detector softpanel with five keys: a disabled detector key, a trace
 * selector, a branch to the data-type panel, a branch to the view/blank panel and an all-traces-on
 * action. The constructor reads the selected trace, both trace data types and the view/blank array
 * from the data dictionary, creates each key, then fills in the supplemental texts once. After
 * ConnectEvents, a change to the selected trace or to either data type refreshes both the
 * data-type and view/blank texts. A change to either view/blank entry refreshes only the
 * view/blank text. The selected trace decides which data type and which view/blank entry the keys
 * show.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.NoiseFigure
{
	// top level softkeys
	[Agilent.SA.Infrastructure.PublicAPI]
	public class TraceDetectorPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The key fields are created by the Init methods in the constructor, and the change
		/// handlers write to m_DataTypeKeyInfo and m_ViewBlank.
		/// </summary>
		private IRotarySoftKeyInfo              m_SelectedTraceKeyInfo;
		private IBranchSoftKeyInfo              m_DataTypeKeyInfo;
		private IBranchSoftKeyInfo              m_DetectorType;
		private IBranchSoftKeyInfo              m_ViewBlank;
		private IImmediateActionSoftKeyInfo     m_AllTracesOn;

		/// <summary>
		/// Holds the view/blank settings indexed per trace; this class subscribes only to entries 0
		/// and 1.
		/// </summary>
		private IEnumParameterArray             m_ViewBlankSelection;
		private IEnumParameter                  m_SelectedTrace;
		private IEnumParameter                  m_Trace1DataType;
		private IEnumParameter                  m_Trace2DataType;

		public TraceDetectorPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
			: base(dd)
		{
			// Initiate Parameters
			m_ViewBlankSelection    = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.ViewBlankSelection);
			m_SelectedTrace         = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
			m_Trace1DataType        = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
			m_Trace2DataType        = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);

			InitDetectorTypeKeyInfo();
			InitSelectedTraceKeyInfo();
			InitDataTypeKeyInfo();
			InitViewBlankKey();
			InitAllTracesOnKey();

			// Calls the change handler directly so the data-type and view/blank keys show current
			// values before events are connected. It must follow the Init calls because it writes
			// to keys they create.
			SelectedTraceOrTraceDataTypeValueChanged(this, EventArgs.Empty);

			this.Name = "Detector";
			this.Title = SoftpanelResources.DetectorTitle;
			this.HelpContext = (int)EnumHelpFileID.detector_Task;
		}

		protected void InitDetectorTypeKeyInfo()
		{
			m_DetectorType = SoftKeyInfoFactory.CreateInstance(m_DetectorType);
			m_DetectorType.ButtonStyle = BranchStyle.MultiLineLatched;
			// The detector key is visible but disabled, and it shows a fixed Average supplemental.
			m_DetectorType.Enabled = false;
			m_DetectorType.KeyState = SoftKeyStates.InitialState;
			
			m_DetectorType.SetMultilineLabels(SoftpanelResources.DetectorType);
			m_DetectorType.SetMultilineSupplemental(SoftpanelResources.Average);
			m_DetectorType.Name = "m_detectorType";
			m_DetectorType.Position = 6;
			m_DetectorType.UserEnabled = false;
			m_DetectorType.Visible = true;
			m_DetectorType.HelpContext = (int)EnumHelpFileID.detector_DetectorType_Task;

			Add(m_DetectorType);
		}

		private void InitSelectedTraceKeyInfo()
		{
			m_SelectedTraceKeyInfo = SoftKeyInfoFactory.CreateInstance(m_SelectedTraceKeyInfo);
			m_SelectedTraceKeyInfo.Name = "m_selectedTrace";
			m_SelectedTraceKeyInfo.ButtonStyle = RotaryStyle.MultiLine;
			m_SelectedTraceKeyInfo.Position = 0;
			m_SelectedTraceKeyInfo.SetMultilineLabels(SoftpanelResources.SelectTrace);

			m_SelectedTraceKeyInfo.UserEnabled = false;
			m_SelectedTraceKeyInfo.Visible = true;
			m_SelectedTraceKeyInfo.HelpContext = (int)EnumHelpFileID.detector_SelectTrace_Task;
			
			// The trace choices and the parameter binding are added only when the selected-trace
			// parameter was found. The key itself is added to the panel either way.
			if (m_SelectedTrace != null)
			{
				// Element labels "1" and "2" map to Trace1 and Trace2. The handlers below treat
				// Trace1 as one case and every other value as the second.
				m_SelectedTraceKeyInfo.AddElement("1", (NoiseFigureEnums.MarkerTraceEnum)NoiseFigureEnums.MarkerTraceEnum.Trace1);
				m_SelectedTraceKeyInfo.AddElement("2", (NoiseFigureEnums.MarkerTraceEnum)NoiseFigureEnums.MarkerTraceEnum.Trace2);
				
				m_SelectedTraceKeyInfo.SelectedEnumParameter = m_SelectedTrace;
			}
			IEnumParameter layoutParam = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);
			NoiseFigureEnums.Layout currentLayout = (NoiseFigureEnums.Layout)layoutParam.Value;
			// In the Geometry2 layout the same key is relabelled as a readout selector with its
			// own help topic; other layouts keep the trace label and help.
			if (currentLayout == NoiseFigureEnums.Layout.Geometry2)
			{
				m_SelectedTraceKeyInfo.SetMultilineLabels(SoftpanelResources.SelectReadout);
				m_SelectedTraceKeyInfo.HelpContext = (int)EnumHelpFileID.detector_SelectReadout_Task;
			}
			Add(m_SelectedTraceKeyInfo);
		}

		private void InitDataTypeKeyInfo()
		{
			m_DataTypeKeyInfo = SoftKeyInfoFactory.CreateInstance(m_DataTypeKeyInfo);
			m_DataTypeKeyInfo.Name = "DataTypeKeyInfo";
			m_DataTypeKeyInfo.ButtonStyle = BranchStyle.MultilineAutoClear;
			m_DataTypeKeyInfo.Position = 1;
			m_DataTypeKeyInfo.SetMultilineLabels(SoftpanelResources.DataResultType);
			// The constructor's later handler call replaces this supplemental with the selected
			// trace's formatted data type.
			m_DataTypeKeyInfo.SetMultilineSupplemental(SoftpanelResources.NoiseFigure);
			
			// Pressing the key opens DataPanelInfo.
			m_DataTypeKeyInfo.BranchContext = new SoftPanelActivationInfo(typeof(DataPanelInfo));
			m_DataTypeKeyInfo.HelpContext = (int)EnumHelpFileID.detector_DataTraceType_Task;
			Add(m_DataTypeKeyInfo);
		}

		private void InitAllTracesOnKey()
		{
			m_AllTracesOn = SoftKeyInfoFactory.CreateInstance(m_AllTracesOn) as IImmediateActionSoftKeyInfo;
			m_AllTracesOn.Name = "AllTracesOn";
			m_AllTracesOn.ButtonStyle = ImmediateActionStyle.LatchingWithCaution;
			m_AllTracesOn.Position = 4;
			m_AllTracesOn.SetMultilineLabels(SoftpanelResources.AllTracesOn);
			m_AllTracesOn.SetMultilineSupplemental(SoftpanelResources.UpdateOnDisplayOn);
			// A press runs AllTracesOnClick, which passes the data dictionary to
			// NoiseFigureFunctions.AllTracesOn.
			m_AllTracesOn.Click += new EventHandler(AllTracesOnClick);
			m_AllTracesOn.HelpContext = (int)EnumHelpFileID.detector_AllTracesOn_Task;
			Add(m_AllTracesOn);
		}

		private void InitViewBlankKey()
		{
			m_ViewBlank = SoftKeyInfoFactory.CreateInstance(m_ViewBlank);
			m_ViewBlank.Name = "ViewBlank";
			m_ViewBlank.ButtonStyle = BranchStyle.MultiLineLatched;
			m_ViewBlank.Position = 3;
			m_ViewBlank.SetMultilineLabels(SoftpanelResources.ViewBlank);
			// The initial text comes from the view/blank entry at GetSelectedTraceIndex. The
			// handler call in the constructor then rewrites it through SetMultilineSupplemental.
			m_ViewBlank.SupplementalText = m_ViewBlankSelection[NoiseFigureFunctions.GetSelectedTraceIndex(_dataDictionary)].Value.ToString();
			
			m_ViewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo));
			m_ViewBlank.HelpContext = (int)EnumHelpFileID.measview_ViewBlank_Task;
			Add(m_ViewBlank);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents ();
			// Both trace data-type parameters are watched, not only the selected one, so editing
			// either type refreshes the data-type key.
			m_SelectedTrace.AfterValueChanged             += new EventHandler(SelectedTraceOrTraceDataTypeValueChanged);
			m_Trace1DataType.AfterValueChanged            += new EventHandler (SelectedTraceOrTraceDataTypeValueChanged);
			m_Trace2DataType.AfterValueChanged            += new EventHandler(SelectedTraceOrTraceDataTypeValueChanged);
			m_ViewBlankSelection[0].AfterValueChanged     += new EventHandler(ViewBlankSelectionValueChanged);
			m_ViewBlankSelection[1].AfterValueChanged     += new EventHandler(ViewBlankSelectionValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents ();
			// Mirrors ConnectEvents one for one, and any handler added there needs a matching
			// removal here. Removing with a new delegate works because C# delegates compare by
			// target and method.
			m_SelectedTrace.AfterValueChanged             -= new EventHandler (SelectedTraceOrTraceDataTypeValueChanged);
			m_Trace1DataType.AfterValueChanged            -= new EventHandler (SelectedTraceOrTraceDataTypeValueChanged);
			m_Trace2DataType.AfterValueChanged            -= new EventHandler (SelectedTraceOrTraceDataTypeValueChanged);
			m_ViewBlankSelection[0].AfterValueChanged     -= new EventHandler (ViewBlankSelectionValueChanged);
			m_ViewBlankSelection[1].AfterValueChanged     -= new EventHandler (ViewBlankSelectionValueChanged);
		}

		private void SelectedTraceOrTraceDataTypeValueChanged(object sender, EventArgs e)
		{
			// Trace1 shows the first trace's data type; any other value shows the second.
			if ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Trace1)
			{
				m_DataTypeKeyInfo.SupplementalText = m_Trace1DataType.FormattedValue;
			}
			else
			{
				m_DataTypeKeyInfo.SupplementalText = m_Trace2DataType.FormattedValue;
			}
			// The selected trace also decides which view/blank entry applies, so that key is
			// refreshed as well.
			ViewBlankSelectionValueChanged(sender, e);
		}

		private void ViewBlankSelectionValueChanged(object sender, EventArgs e)
		{
			// Subtracting 1 turns the enum value into a zero-based array index, so a value of 2
			// reads entry 1.
			int index = (int)m_SelectedTrace.Value - 1;			
			m_ViewBlank.SetMultilineSupplemental(m_ViewBlankSelection[index].Value.ToString());
		}

		private void AllTracesOnClick(object sender, EventArgs e)
		{
			NoiseFigureFunctions.AllTracesOn(_dataDictionary);
		}
	}
}
