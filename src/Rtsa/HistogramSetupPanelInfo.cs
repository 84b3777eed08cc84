/*
 * Builds the Density soft panel for the real-time analyzer's histogram display. It holds two
 * hue-position keys, a curve key, a palette branch and one action key, each tied to a named
 * parameter or action in the shared data dictionary. The constructor creates and adds all of these
 * keys. The palette key branches to RtsaPalettesPanelInfo and passes that panel the same
 * dictionary.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Rtsa
{
	internal class HistogramSetupPanelInfo : SoftPanelInfo
	{
		#region Fields

		private IActiveFunctionSoftKeyInfo m_curveLinearity;
		private IOneOfNBranchSoftKeyInfo m_palettes;
		private IImmediateActionSoftKeyInfo m_autodensityLevel;

		protected IActiveFunctionSoftKeyInfo m_refHuePositionBtnInfo;
		protected IActiveFunctionSoftKeyInfo m_bottomHuePositionBtnInfo;

		#endregion

		/// <summary>
		/// Creates an instance of the HistogramSetupPanelInfo.
		/// </summary>
		/// <param name="data">The IDataDictionary to be associated with this ISoftKeyInfo and its branches.</param>
		public HistogramSetupPanelInfo(IDataDictionary data)
			: base(data, new object[] { data })
		{

			// The field is still null at this point, and CreateInstance's result replaces it. Both
			// hue keys are left enabled and visible but have UserEnabled cleared.
			m_refHuePositionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_refHuePositionBtnInfo);

			m_refHuePositionBtnInfo.ButtonStyle = ActiveFunctionStyle.SubMenu;
			m_refHuePositionBtnInfo.Enabled = true;
			m_refHuePositionBtnInfo.Name = "m_refHuePositionBtnInfo";
			m_refHuePositionBtnInfo.SetMultilineLabels(SoftpanelResources.HighestDensityHue);
			m_refHuePositionBtnInfo.Visible = true;
			m_refHuePositionBtnInfo.UserEnabled = false;
			m_refHuePositionBtnInfo.HelpContext = 52052;

			m_refHuePositionBtnInfo.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("HistogramHuePosition");

			Add(m_refHuePositionBtnInfo);

			m_bottomHuePositionBtnInfo = SoftKeyInfoFactory.CreateInstance(m_bottomHuePositionBtnInfo);

			m_bottomHuePositionBtnInfo.ButtonStyle = ActiveFunctionStyle.SubMenu;
			m_bottomHuePositionBtnInfo.Enabled = true;
			m_bottomHuePositionBtnInfo.Name = "m_bottomHuePositionBtnInfo";
			m_bottomHuePositionBtnInfo.SetMultilineLabels(SoftpanelResources.LowestDensityHue);
			m_bottomHuePositionBtnInfo.Visible = true;
			m_bottomHuePositionBtnInfo.UserEnabled = false;
			m_bottomHuePositionBtnInfo.HelpContext = 52053;

			m_bottomHuePositionBtnInfo.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("HistogramBottomHuePosition");

			Add(m_bottomHuePositionBtnInfo);

			m_curveLinearity = SoftKeyInfoFactory.CreateInstance(m_curveLinearity);
			m_curveLinearity.SetMultilineLabels(SoftpanelResources.CurveNonlinearity);
			m_curveLinearity.ButtonStyle = ActiveFunctionStyle.SubMenu;
			m_curveLinearity.HelpContext = 52054;
			m_curveLinearity.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("HistogramWeight");
			Add(m_curveLinearity);

			IEnumParameter histogramPalette = data.SafeGet<IEnumParameter>("RtsaColorPalette");

			m_palettes = SoftKeyInfoFactory.CreateInstance(m_palettes);
			m_palettes.Name = "m_palettes";
			m_palettes.ButtonStyle = OneOfNBranchStyle.SubMenu;
			// Readback1 is filled once, here at construction, from the palette parameter's current
			// value. Casting to RtsaColorPalette and calling ToString gives the enum member's
			// name, for example Fire.
			m_palettes.Readback1 = ((RtsaColorPalette)histogramPalette.Value).ToString();
			m_palettes.SetMultilineLabels(SoftpanelResources.ColorPalettes);
			m_palettes.HelpContext = 52055;
			// Pressing this key opens RtsaPalettesPanelInfo. The object array supplies that
			// class's single IDataDictionary constructor argument.
			m_palettes.BranchContext = new SoftPanelActivationInfo(typeof(RtsaPalettesPanelInfo), new object[] { _dataDictionary });

			Add(m_palettes);

			m_autodensityLevel = SoftKeyInfoFactory.CreateInstance(m_autodensityLevel);
			m_autodensityLevel.SetMultilineLabels(SoftpanelResources.AutoAdjDenLev);
			m_autodensityLevel.ButtonStyle = ImmediateActionStyle.Normal;
			m_autodensityLevel.HelpContext = 52062;
			// The action is looked up in the dictionary on every click rather than cached. Its
			// callback is invoked with no arguments, so DynamicInvoke throws if the stored
			// delegate expects parameters.
			m_autodensityLevel.Click += delegate(object sender, EventArgs args)
			{
				ImmediateAction autoDensityLevelAction = _dataDictionary.SafeGet<ImmediateAction>("AutoDensityLevels");
				autoDensityLevelAction.CallbackDelegate.DynamicInvoke();
			};
			Add(m_autodensityLevel);

			// The panel's own title and help context are set only after all keys have been added.
			Title = SoftpanelResources.Density;
			HelpContext = 52050;
		}
	}
}
