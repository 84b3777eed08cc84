/*
 * Builds the Burst Map panel with one On/Off key bound to SetupUseDefinedBoostingLevel; its labels
 * and the panel title come from resources looked up by this type.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.SetupParameters;
using System.Resources;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public class BurstMapPanelInfo : SoftPanelInfo
	{
		#region BurstMapPanel
		private IRotarySoftKeyInfo m_UsedefinedBoostingLevelButton;
		#endregion BurstMapPanel

        public BurstMapPanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
            var rm = new ResourceManager(typeof(BurstMapPanelInfo));

			#region BurstMapPanel

			// Setup the Use defined boosting Level button
			m_UsedefinedBoostingLevelButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_UsedefinedBoostingLevelButton);
            m_UsedefinedBoostingLevelButton.LabelText1 = rm.GetString("m_UsedefinedBoostingLevelButton.LabelText1");
            m_UsedefinedBoostingLevelButton.LabelText2 = rm.GetString("m_UsedefinedBoostingLevelButton.LabelText2");
			m_UsedefinedBoostingLevelButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.TwoLabels;
			m_UsedefinedBoostingLevelButton.HelpContext = 20294;
			m_UsedefinedBoostingLevelButton.Name = "m_UsedefinedBoostingLevelButton";
			m_UsedefinedBoostingLevelButton.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SetupUseDefinedBoostingLevel");
			m_UsedefinedBoostingLevelButton.AddElement("On", "Off");
			// End: Setup of the Use defined boosting Level button.

			// Add the controls to BurstMapPanel
			Add(m_UsedefinedBoostingLevelButton);
			#endregion BurstMapPanel

			// Set the properties for the panel
			HelpContext = 20381;
			Name = "BurstMapPanelInfo";
            Title = rm.GetString("$this.Title");
		}
	}
}
