/*
 * Specializes the Recall panel for this measurement. When the control is created outside design
 * mode, it picks the panel that Recall Sequence leads to: a FlexCapRecallSequencePanel for two
 * product families, and otherwise the base button's existing branch context. The click handler
 * then switches the parent container to that stored panel. The key setup also hides the trace
 * update key.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Parameters;
using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.HwEngines;
using Agilent.SA.Services.Data;
using Agilent.SA.SaveRecall;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Preferences;
using PropertyNotifications;
using Agilent.SA.Utils;



namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	[DesignerCategory("")]
	public class FlexCapRecallPanel : RecallPanel
	{

		/// <summary>
		/// Holds the panel opened by Recall Sequence; it is assigned only in OnCreateControl and
		/// stays null in design mode.
		/// </summary>
		private SoftPanel m_FlexCapRecallSequencePanel;

		public FlexCapRecallPanel()
		{

		}


		#region Methods

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (!DesignMode)
			{
				// Only these two product families get the FlexCap-specific sequence panel; it is
				// installed on the button too, so the button and the click handler use the same
				// panel.
				if ( (Agilent.SA.Utils.LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.PathWave_VNA_N52xBXX_E52xxBXX) ||
                    (Agilent.SA.Utils.LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.PathWave_Vector_V30XXASRE))
				{
					m_FlexCapRecallSequencePanel = new FlexCapRecallSequencePanel();
        			RecallSequenceButton.BranchContext = m_FlexCapRecallSequencePanel;
				}
				else
				{
					// Other families keep the base button's branch context, so the click handler
					// reuses the panel the base already configured.
					m_FlexCapRecallSequencePanel = RecallSequenceButton.BranchContext;
				}
			}
		}

		protected override void SetSoftKeys()
		{
			base.SetSoftKeys();

			// This runs after the base setup, so it overrides whatever visibility the base gave
			// the trace update key.
			TraceUpdateButton.Visible = false;
			TraceUpdateButton.Enabled = false;

		}

		/// <summary>
		/// Click event handler for Recall Sequence button.
		/// </summary>
		protected override void OnClickRecallSequence(object sender, EventArgs e)
		{

			SoftPanelContainer panelCont = ParentControl as SoftPanelContainer;
			// This relies on OnCreateControl having run first; before that the stored panel is
			// null.
			panelCont.SetContext(m_FlexCapRecallSequencePanel);
		}
		#endregion
	}
}
