/*
 * Builds the Custom Map panel with one branch key that opens an alpha editor panel for changing
 * the map name. The editor receives the MeasurementViewContainer found among the constructor
 * arguments.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using System.Resources;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public class CustomMapPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		private IBranchSoftKeyInfo m_changeMapNameBranchButton;

		#region Members
		private MeasurementViewContainer m_ParentView = null;
		#endregion Members

		public CustomMapPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
		{
            // Retrieve arguments
            for (int i = 0; i < args.Length; i++)
            {
                // If several arguments are containers the last one wins; if none is, m_ParentView
                // stays null and is passed to the editor as it is.
                if (args[i] is MeasurementViewContainer)
                {
                    m_ParentView = args[i] as MeasurementViewContainer;
                }
            }
			// This must run after the scan because the editor panel is created with m_ParentView.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
            var rm = new ResourceManager(typeof(CustomMapPanelInfo));
			m_changeMapNameBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_changeMapNameBranchButton);
			m_changeMapNameBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.TwoLabels;
			m_changeMapNameBranchButton.HelpContext = 20291;
            m_changeMapNameBranchButton.LabelText1 = rm.GetString("m_changeMapNameBranchButton.LabelText1");
            m_changeMapNameBranchButton.LabelText2 = rm.GetString("m_changeMapNameBranchButton.LabelText2");
			m_changeMapNameBranchButton.Name = "m_changeMapNameBranchButton";
			m_changeMapNameBranchButton.BranchContext = new SoftPanelActivationInfo(new AlphaEditorPanel(m_ParentView));
			// End: Setup of the change map name button.

			// Add the controls to the CustomMapPanel
			Add(m_changeMapNameBranchButton);

			// Set the properties for the panel
			HelpContext = 20380;
			Name = "CustomMapPanelInfo";
            Title = rm.GetString("$this.Title");
		}
	}
}
