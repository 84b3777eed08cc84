/*
 * Builds the PSD unit submenu, a pair of softkeys for picking dBm/Hz or dBm/MHz. The constructor
 * looks up the "PSD Unit" enum parameter and calls InitializePanel to create the two keys. It then
 * puts the keys in a one-of-N group bound to that parameter, so the chosen key and the parameter's
 * value stay in step through each key's ButtonData. Either key's click runs OnClick, which calls
 * Previous. The panel and both keys share help context 7049.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Types;

using Agilent.SA.Application.ResourceCatalog;

using AppCommonEnumLib = Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.Acpr
{
	/// <summary>
	/// Create the PSD Unit panel submenu. It extends the base panel info - SoftPanelInfo, which
	/// is an abstract class for creating panel infos.
	/// </summary>
	class PsdUnitPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Construct a PsdUnitPanelInfo object
		/// </summary>
		/// <param name="dic">The measurement's data dictionary</param>
		public PsdUnitPanelInfo(IDataDictionary dic)
			: base(dic)
		{
		    // Fetched with "as", so this is null if the entry is missing or has another parameter
		    // type; it is still assigned to the group as is.
		    IEnumParameter psdUnit = dic["PSD Unit"] as IEnumParameter;
			
			// create the panel's softkeys
			InitializePanel();

		    // The group is built only after InitializePanel because the two button fields are
		    // first assigned there; before that call both are still null.
		    OneOfNInfoList radioButtonGroup = new Application.OneOfNInfoList();
            radioButtonGroup.Add(m_dBmPerHzButton);
            radioButtonGroup.Add(m_dBmPerMHzButton);

            radioButtonGroup.BindParameter = psdUnit;
            this.OneOfNInfoListCollection.Add(radioButtonGroup);

            HelpContext = 7049;
            m_dBmPerHzButton.HelpContext = 7049;
            m_dBmPerMHzButton.HelpContext = 7049;
        }

		// create the panel's softkeys
        private void InitializePanel()
        {
            // dbmPerHz 
            m_dBmPerHzButton = SoftKeyInfoFactory.CreateInstance(m_dBmPerHzButton);
            // ButtonData is the PowerSpectralDensityUnit value this key stands for inside the
            // group bound to "PSD Unit".
            m_dBmPerHzButton.ButtonData = PowerSpectralDensityUnit.DbmPerHz;
            m_dBmPerHzButton.ButtonStyle = AppCommonEnumLib.ImmediateActionStyle.Normal;
            // Both keys share the single OnClick handler, so a click on either one runs the same
            // step.
            m_dBmPerHzButton.Click = new EventHandler(OnClick);
            m_dBmPerHzButton.Enabled = true;
            m_dBmPerHzButton.KeyState = AppCommonEnumLib.SoftKeyStates.Normal;
            m_dBmPerHzButton.SetMultilineLabels(SoftpanelResources.DbmPerHz);
            m_dBmPerHzButton.Name = "m_dBmPerHzButton";
            m_dBmPerHzButton.UserEnabled = true;
            m_dBmPerHzButton.Visible = true;

            // dbmPerMHz 
            m_dBmPerMHzButton = SoftKeyInfoFactory.CreateInstance(m_dBmPerMHzButton);
            m_dBmPerMHzButton.ButtonData = PowerSpectralDensityUnit.DbmPerMHz;
            m_dBmPerMHzButton.ButtonStyle = AppCommonEnumLib.ImmediateActionStyle.Normal;
            m_dBmPerMHzButton.Click = new EventHandler(OnClick);
            m_dBmPerMHzButton.Enabled = true;
            m_dBmPerMHzButton.KeyState = AppCommonEnumLib.SoftKeyStates.Normal;
            m_dBmPerMHzButton.SetMultilineLabels(SoftpanelResources.DbmPerMHz);
            m_dBmPerMHzButton.Name = "m_dBmPerMHzButton";
            m_dBmPerMHzButton.UserEnabled = true;
            m_dBmPerMHzButton.Visible = true;

            // Sockkey Panel
            Add(m_dBmPerHzButton);
            Add(m_dBmPerMHzButton);
            Name = "PsdUnitPanel";
            Title = SoftpanelResources.PsdUnitTitle;
        }

		// Event Handler
        private void OnClick(object sender, EventArgs e)
        {
            // Runs after either unit key is clicked and calls the base Previous method.
            Previous();
        }

	    /// <summary>
	    /// Both fields are assigned in InitializePanel and are null until then.
	    /// </summary>
	    private IOneOfNSelectionSoftKeyInfo m_dBmPerHzButton;
        private IOneOfNSelectionSoftKeyInfo m_dBmPerMHzButton;
    }
}
