/*
 * Builds the import-data menu: a choice among component-carrier setup, trace register and masks,
 * an Open key that performs the import, and branches to the carrier and register submenus. On
 * activation, the current measurement's name decides which keys are enabled and which choice is
 * preselected through a bound int parameter. Two change handlers keep the keys' supplemental text
 * showing the chosen carrier and register. Open dispatches on the selected key to the save/recall
 * service or to the two format serializers, then returns to the previous panel.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdvCevm;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Serialize;
using Agilent.SA.UI.VSA.SoftPanels;

namespace Agilent.SA.Measurements.LteAdvCommon
{
	using LteAdvEvmMeasurement = Agilent.SA.Measurements.LteAdvEvm.LteAdvEvmMeasurement;
	[DesignerCategory("")]
	public class LteAdvImportDataPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_maskKey;

		private IImmediateActionSoftKeyInfo m_openKey;

		private IOneOfNSelectionBranchSoftKeyInfo m_importCCKey;

		private IOneOfNSelectionBranchSoftKeyInfo m_trace;

		private IIntParameter m_importRegNum;

		private IEnumParameter m_ImportComponentCarrier;

		private ApplicationView m_appView;

		private LteAdvParameterSetSerializer m_formatParameterSetSerializer;

		private LteAdvParameterSetSerializer m_formatParameterSetSerializerForEvm;

		private IIntParameter m_selectedDataType;

		/// <summary>
		/// Reads args[1] as the ApplicationView, args[2] as a LteAdvCevmMeasurement and args[3] as
		/// a LteAdvEvmMeasurement, keeping their two serializers for carrier setup recall.
		/// </summary>
		public LteAdvImportDataPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			base.Title = SoftpanelResources.ImportDataTitle;
			base.HelpContext = 2648;
			// Without a dictionary nothing is bound and no keys are built.
			if (dic != null)
			{
				if (args == null || args.Length < 1)
				{
					throw new ArgumentException();
				}
				m_appView = (ApplicationView)args[1];
				m_formatParameterSetSerializer = ((LteAdvCevmMeasurement)args[2]).FormatParameterSetSerializer;
				m_formatParameterSetSerializerForEvm = ((LteAdvEvmMeasurement)args[3]).FormatParameterSetSerializer;
				// BindData must run first, because InitializeSoftBtns reads
				// m_ImportComponentCarrier for the carrier key's supplemental text.
				BindData();
				InitializeSoftBtns();
				base.ActiveContext = (EventHandler)Delegate.Combine(base.ActiveContext, new EventHandler(OnActiveContext));
			}
		}

		private void BindData()
		{
			m_ImportComponentCarrier = _dataDictionary.SafeGet<IEnumParameter>("ImportComponentCarrier");
		}

		private void InitializeSoftBtns()
		{
			m_importCCKey = SoftKeyInfoFactory.CreateInstance(m_importCCKey);
			((IBranchSoftKeyInfo)m_importCCKey).ButtonStyle = BranchStyle.Spacer;
			((ISoftKeyInfo)m_importCCKey).KeyState = SoftKeyStates.None;
			((IBranchInfo)m_importCCKey).BranchContext = new SoftPanelActivationInfo(typeof(ImportCCPanelInfo));
			((ISoftKeyInfo)m_importCCKey).SetMultilineLabels(LteAdvResources.CCSetup);
			((IBranchSoftKeyInfo)m_importCCKey).SupplementalText = ((IParameter)m_ImportComponentCarrier).FormattedValue;
			((ISoftKeyInfo)m_importCCKey).HelpContext = 53001;
			((IOneOfNSelectionInfo)m_importCCKey).ButtonData = 1;
			Add((ISoftKeyInfo)m_importCCKey);
			m_trace = SoftKeyInfoFactory.CreateInstance(m_trace);
			((IBranchInfo)m_trace).BranchContext = new SoftPanelActivationInfo(typeof(ImportRegPanel));
			((IOneOfNSelectionInfo)m_trace).ButtonData = 0;
			((IBranchSoftKeyInfo)m_trace).ButtonStyle = BranchStyle.Spacer;
			((ISoftKeyInfo)m_trace).HelpContext = 30195;
			((IBranchSoftKeyInfo)m_trace).LabelText1 = SoftpanelResources.Trace;
			((IBranchSoftKeyInfo)m_trace).LabelText2 = "(to)";
			((ISoftKeyInfo)m_trace).UserEnabled = true;
			Add((ISoftKeyInfo)m_trace);
			// Blank keys pad the layout between the trace key and the mask key.
			AddBlankKey();
			AddBlankKey();
			m_maskKey = SoftKeyInfoFactory.CreateInstance(m_maskKey);
			((IOneOfNSelectionInfo)m_maskKey).ButtonData = 4;
			((IImmediateActionSoftKeyInfo)m_maskKey).ButtonStyle = ImmediateActionStyle.Spacer;
			((ISoftKeyInfo)m_maskKey).HelpContext = 53002;
			((IImmediateActionSoftKeyInfo)m_maskKey).LabelText1 = LteAdvResources.Masks;
			((ISoftKeyInfo)m_maskKey).UserEnabled = true;
			Add((ISoftKeyInfo)m_maskKey);
			((IOneOfNSelectionInfo)m_maskKey).ButtonData = 2;
			AddBlankKey();
			// Holds the ButtonData of the chosen key: 1 for carrier setup, 0 for trace, or the
			// mask key's value. The list binds to it, and OnActiveContext writes it.
			m_selectedDataType = new IntParameter();
			((INumericParameter<int>)m_selectedDataType).MaxValue = 5;
			((INumericParameter<int>)m_selectedDataType).MinValue = 0;
			((IParameter<int>)m_selectedDataType).Value = 0;
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_importCCKey);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_trace);
			oneOfNInfoList.Add((IOneOfNSelectionInfo)m_maskKey);
			oneOfNInfoList.BindParameter = (IParameter)m_selectedDataType;
			base.OneOfNInfoListCollection.Add(oneOfNInfoList);
			m_openKey = AddImmediateActionKey(ImmediateActionStyle.Spacer, SoftpanelResources.OpenDots);
			((ISoftKeyInfo)m_openKey).HelpContext = 2654;
			((ISoftKeyInfo)m_openKey).Click = OnOpenClick;
			// The register number comes from the application view's dictionary, not from this
			// panel's. The handler is called once by hand so the trace key shows "Data n" before
			// any change event.
			m_importRegNum = m_appView.DataDictionary.SafeGet<IIntParameter>(NameStringApp.ImportRegNum);
			OnImportRegNumChanged(m_importRegNum, EventArgs.Empty);
			// ImportRegPanel is registered with the app panel provider only when absent, so
			// building this panel again adds no duplicate.
			if (!m_appView.PanelBase.AppPanelProvider.Contains(typeof(ImportRegPanel)))
			{
				m_appView.PanelBase.AppPanelProvider.Add(new ImportRegPanel(m_appView));
			}
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			((IDataObject)m_ImportComponentCarrier).AfterValueChanged += OnImportComponentChanged;
			((IDataObject)m_importRegNum).AfterValueChanged += OnImportRegNumChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			((IDataObject)m_ImportComponentCarrier).AfterValueChanged -= OnImportComponentChanged;
			((IDataObject)m_importRegNum).AfterValueChanged -= OnImportRegNumChanged;
		}

		private void OnImportRegNumChanged(object sender, EventArgs e)
		{
			((IBranchSoftKeyInfo)m_trace).SupplementalText = "Data " + ((IParameter)(IIntParameter)sender).FormattedValue;
		}

		private void OnImportComponentChanged(object sender, EventArgs e)
		{
			((IBranchSoftKeyInfo)m_importCCKey).SupplementalText = ((IParameter)(IEnumParameter)sender).FormattedValue;
		}

		/// <summary>
		/// Sets key states from the current measurement name. ACP, SEM and SPUR enable only masks
		/// and preselect the mask key. CEVM and PVT enable only carrier setup. Modulation Analysis
		/// enables carrier setup and also shows and enables the trace key. Any other name disables
		/// all three. Open is enabled whenever masks or carrier setup are. The local visible drives
		/// the mask key's Enabled, and enabled2 drives both Enabled and Visible on the trace key.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
			bool enabled = false;
			bool visible = false;
			bool enabled2 = false;
			switch (m_appView.Application.CurrentMeasurement.Name)
			{
			case "ACP":
			case "SEM":
			case "SPUR":
				enabled = false;
				visible = true;
				((IParameter<int>)m_selectedDataType).Value = (int)((IOneOfNSelectionInfo)m_maskKey).ButtonData;
				break;
			case "CEVM":
				enabled = true;
				visible = false;
				((IParameter<int>)m_selectedDataType).Value = (int)((IOneOfNSelectionInfo)m_importCCKey).ButtonData;
				break;
			case "Modulation Analysis":
				enabled = true;
				enabled2 = true;
				visible = false;
				((IParameter<int>)m_selectedDataType).Value = (int)((IOneOfNSelectionInfo)m_importCCKey).ButtonData;
				break;
			case "PVT":
				enabled = true;
				enabled2 = false;
				visible = false;
				((IParameter<int>)m_selectedDataType).Value = (int)((IOneOfNSelectionInfo)m_importCCKey).ButtonData;
				break;
			// The default case leaves m_selectedDataType as it was.
			default:
				visible = false;
				enabled = false;
				break;
			}
			((ISoftKeyInfo)m_importCCKey).Enabled = enabled;
			((ISoftKeyInfo)m_trace).Enabled = enabled2;
			((ISoftKeyInfo)m_trace).Visible = enabled2;
			((ISoftKeyInfo)m_maskKey).Enabled = visible;
			((ISoftKeyInfo)m_openKey).Enabled = (visible || enabled);
		}

		private void OnOpenClick(object sender, EventArgs e)
		{
			// While AppHelpProvider.State is set the click does nothing, not even navigating back.
			if (!AppHelpProvider.State)
			{
				ISaveRecallService service = InstrumentServiceProvider.GetService<ISaveRecallService>();
				// Keys are checked in the order trace, carrier setup, masks, and the first
				// selected one wins. If none is selected, only Previous runs.
				if (((ISoftKeyInfo)m_trace).SelectedKeyState)
				{
					// The register number is passed less one. For example, register 1 is passed as
					// 0.
					service.ImportDataFromFile(DataContainerType.Register, ((IParameter<int>)m_importRegNum).Value - 1);
				}
				else if (((ISoftKeyInfo)m_importCCKey).SelectedKeyState)
				{
					// carrNum is the enum converted to int, and value is the configured number of
					// component carriers. Both are passed to each serializer.
					int carrNum = Convert.ToInt32(((IDataObject)m_ImportComponentCarrier).Value, CultureInfo.InvariantCulture);
					int value = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers")).Value;
					bool recallProfile = true;
					m_formatParameterSetSerializer.SetConfiguration();
					recallProfile = m_formatParameterSetSerializer.RecallComponentCarriersSetupFile(value, carrNum, null, canRecallProfile: true);
					// The EVM serializer recalls only when the CEVM recall returns true. It is
					// given the CEVM recall's LastFilePath with canRecallProfile false.
					if (recallProfile)
					{
						m_formatParameterSetSerializerForEvm.SetConfiguration();
						m_formatParameterSetSerializerForEvm.RecallComponentCarriersSetupFile(value, carrNum, m_formatParameterSetSerializer.LastFilePath, canRecallProfile: false);
					}
				}
				else if (((ISoftKeyInfo)m_maskKey).SelectedKeyState)
				{
					string presetMaskFile = "masks";
					service.RecallPresetMaskFile(presetMaskFile);
				}
				Previous();
			}
		}
	}
}
