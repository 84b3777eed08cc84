/*
 * Builds the bandwidth soft-key panel: four Auto/Man keys for resolution bandwidth, video
 * bandwidth, the VBW/RBW ratio and the Span/RBW ratio, plus a hidden branch key that opens the
 * filter type panel. AddKeys creates and labels the keys. BindParameters then attaches each
 * Auto/Man key to a value parameter and a boolean auto parameter, both fetched by name from the
 * data dictionary. The constructor runs these in that order because binding sets properties on the
 * key objects, and it then makes the resolution bandwidth key the active function so that key is
 * selected when the panel opens.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ProgressiveAdaptation;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Xsa.Measurement.Core;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	/// <summary>
	/// Summary description for BwPanelInfo.
	/// </summary>
	internal class BwPanelInfo : SoftPanelInfo
	{
		#region constructors and fields
		public BwPanelInfo(IDataDictionary data)
			: base(data)
		{
			AddKeys();
			BindParameters();
			ActiveFunction = m_resBwButton;
		}
		#region Methods
		/// <summary>
		/// Each key is created before any property is set on it. The Auto and Man texts are the
		/// left and right sides of the LockBinary toggle.
		/// </summary>
		private void AddKeys()
		{
			Title = SoftpanelResources.BWTitle;
			m_resBwButton = SoftKeyInfoFactory.CreateInstance(m_resBwButton);
			m_videwBwButton = SoftKeyInfoFactory.CreateInstance(m_videwBwButton);
			m_vbwRbwRationButton = SoftKeyInfoFactory.CreateInstance(m_vbwRbwRationButton);
			m_spanRbwRatioButton = SoftKeyInfoFactory.CreateInstance(m_spanRbwRatioButton);
			m_filterTypeButton = SoftKeyInfoFactory.CreateInstance(m_filterTypeButton);


			HelpContext = 18022;
			m_resBwButton.HelpContext = 18023;
			m_videwBwButton.HelpContext = 18024;
			m_vbwRbwRationButton.HelpContext = 18025;
			m_spanRbwRatioButton.HelpContext = 18026;
			// Resolution BW
			m_resBwButton.Name = "m_resBwButton";
			m_resBwButton.ButtonStyle = ActiveFunctionStyle.LockBinary;
			m_resBwButton.BinaryLeftText = SoftpanelResources.Auto;
			m_resBwButton.BinaryRightText = SoftpanelResources.Man;
			m_resBwButton.SetMultilineLabels(SoftpanelResources.ResBw);
			Add(m_resBwButton);

			// Video BW
			m_videwBwButton.Name = "m_videwBwButton";
			m_videwBwButton.ButtonStyle = ActiveFunctionStyle.LockBinary;
			m_videwBwButton.SetMultilineLabels(SoftpanelResources.VideoBw);
			m_videwBwButton.BinaryLeftText = SoftpanelResources.Auto;
			m_videwBwButton.BinaryRightText = SoftpanelResources.Man;
			Add(m_videwBwButton);

			//VBW/RBW Ratio
			m_vbwRbwRationButton.Name = "m_vbwRbwRationButton";
			m_vbwRbwRationButton.ButtonStyle = ActiveFunctionStyle.LockBinary;
			m_vbwRbwRationButton.SetMultilineLabels(SoftpanelResources.VbwRbwRatio1);
			m_vbwRbwRationButton.BinaryLeftText = SoftpanelResources.Auto;
			m_vbwRbwRationButton.BinaryRightText = SoftpanelResources.Man;
			Add(m_vbwRbwRationButton);

			//Span/RBW Ratio
			m_spanRbwRatioButton.Name = "m_spanRbwRatioButton";
			m_spanRbwRatioButton.ButtonStyle = ActiveFunctionStyle.LockBinary;
			m_spanRbwRatioButton.SetMultilineLabels(SoftpanelResources.SpanRbwRatio);
			m_spanRbwRatioButton.BinaryLeftText = SoftpanelResources.Auto;
			m_spanRbwRatioButton.BinaryRightText = SoftpanelResources.Man;
			Add(m_spanRbwRatioButton);

			//RBW Type branch to Filter type panel
			m_filterTypeButton.Name = "m_filterTypeButton";
			// The branch key is added to the panel even though it is hidden. Its BranchContext
			// names FilterTypePanelInfo as the panel to open.
			m_filterTypeButton.ButtonStyle = BranchStyle.RbwType;
			m_filterTypeButton.SetMultilineLabels(SoftpanelResources.RbwControl);
            m_filterTypeButton.Visible = false;

			m_filterTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo));
			Add(m_filterTypeButton);
		}

		/// <summary>
		/// Each key gets two parameters: the data parameter it edits and the boolean auto parameter
		/// that drives its Auto/Man state. BinaryToggle is seeded from the auto value at bind time,
		/// so a panel built while RBW auto is true starts on the Auto side. The names must match
		/// dictionary entries exactly, including the spacing in "Resolution Band Width".
		/// </summary>
		private void BindParameters()
		{
			//RBW
			m_resBwButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Resolution Band Width");
			// One local is reused for all four auto parameters. Each value is read right after its
			// fetch, so the reuse does not mix them up.
			IBooleanParameter param = _dataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
			m_resBwButton.SelectedBooleanParameter = param;
			m_resBwButton.BinaryToggle = param.Value;

			// VBW
			m_videwBwButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Video Bandwidth");
			param = _dataDictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
			m_videwBwButton.SelectedBooleanParameter = param;
			m_videwBwButton.BinaryToggle = param.Value;
		
			//VBW/RBW Ratio
			m_vbwRbwRationButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.VbwRbwRatio);
			param = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwRbwRatioAuto);
			m_vbwRbwRationButton.SelectedBooleanParameter = param;
			m_vbwRbwRationButton.BinaryToggle = param.Value;

			//Span/RBW Ratio
			m_spanRbwRatioButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.SpanRbwRatio);
			param = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.SpanRbwRatioAuto);
			m_spanRbwRatioButton.SelectedBooleanParameter = param;
			m_spanRbwRatioButton.BinaryToggle = param.Value;
		}
		#endregion
		#region private fields
		/// <summary>
		/// These fields are assigned in AddKeys and kept for the panel's lifetime. The filter type
		/// key is a branch key, not an active-function key.
		/// </summary>
		private IActiveFunctionSoftKeyInfo m_resBwButton;
		private IActiveFunctionSoftKeyInfo m_videwBwButton;
		private IActiveFunctionSoftKeyInfo m_vbwRbwRationButton;
		private IActiveFunctionSoftKeyInfo m_spanRbwRatioButton;
		private IBranchSoftKeyInfo m_filterTypeButton;
		#endregion
		#endregion
	}
    
}
