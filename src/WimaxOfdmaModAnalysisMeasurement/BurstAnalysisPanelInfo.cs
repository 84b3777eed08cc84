/*
 * Builds the Burst Analysis panel of three branch keys, each opening its own sub-panel: burst map,
 * single burst and uniform zone. After InitializeComponent creates the keys, the constructor tags
 * each with a BurstAnalysisMethod value and groups them into a one-of-N list bound to the
 * SetupBurstAnalysisMethod parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon.Presentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.SetupParameters;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	internal class BurstAnalysisPanelInfo : SoftPanelInfo
	{
        private IOneOfNSelectionBranchSoftKeyInfo m_BurstMapBranchButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_singleBurstSelectionBranchButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_UniformZoneBranchButton;
        
		public BurstAnalysisPanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeComponent();

			// Setup the burst analysis method buttons ###############################################################
			m_BurstMapBranchButton.ButtonData = BurstAnalysisMethod.BurstMap;
			m_singleBurstSelectionBranchButton.ButtonData = BurstAnalysisMethod.SingleBurst;
			m_UniformZoneBranchButton.ButtonData = BurstAnalysisMethod.UniformZone;

			// Grouping the keys in one list bound to a single enum parameter makes them a one-of-N
			// set, and each key's ButtonData is the enum value it stands for.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.Add(m_BurstMapBranchButton);
			oneOfNInfoList.Add(m_singleBurstSelectionBranchButton);
			oneOfNInfoList.Add(m_UniformZoneBranchButton);
			oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupBurstAnalysisMethod");
			OneOfNInfoListCollection.Add(oneOfNInfoList);
			// End: Setup the burst analysis method buttons #########################################################
		}

		private void InitializeComponent()
		{
			// Setup of the burst map button.
			m_BurstMapBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_BurstMapBranchButton);
			m_BurstMapBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OneLabel;
			m_BurstMapBranchButton.HelpContext = 20381;
			m_BurstMapBranchButton.LabelText1 = "Burst Map";
			m_BurstMapBranchButton.Name = "m_BurstMapBranchButton";
			m_BurstMapBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(BurstMapPanelInfo));

			// Setup of the single burst selection button
			m_singleBurstSelectionBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_singleBurstSelectionBranchButton);
			m_singleBurstSelectionBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OneLabelSupplemental;
			m_singleBurstSelectionBranchButton.HelpContext = 20382;
			m_singleBurstSelectionBranchButton.LabelText1 = "Single Burst";
			m_singleBurstSelectionBranchButton.Name = "m_singleBurstSelectionBranchButton";
			m_singleBurstSelectionBranchButton.SupplementalText = "(Manual)";
			m_singleBurstSelectionBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(SingleBurstPanelInfo));

			// Setup of the uniform zone button
			m_UniformZoneBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_UniformZoneBranchButton);
			m_UniformZoneBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OneLabelSupplemental;
			m_UniformZoneBranchButton.HelpContext = 20293;
			m_UniformZoneBranchButton.LabelText1 = "Uniform Zone";
			m_UniformZoneBranchButton.Name = "m_UniformZoneBranchButton";
			m_UniformZoneBranchButton.SupplementalText = "(Manual)";
			m_UniformZoneBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(UniformZonePanelInfo));

			// Add the controls to BurstAnalysisPanel
			Add(m_BurstMapBranchButton);
			Add(m_singleBurstSelectionBranchButton);
			Add(m_UniformZoneBranchButton);

			// Set the properties for the panel
			HelpContext = 20293;
			Name = "BurstAnalysisPanel";
			Title = "Burst Analysis";
		}
	}
}
