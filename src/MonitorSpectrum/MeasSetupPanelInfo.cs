/*
 * Builds the measurement setup panel. It holds an averaging key that combines an on/off state with
 * a count, a two-position average-mode key, a blank key, and either an Advanced branch or a second
 * blank. A preset key that calls Preset on the given measurement comes last. The constructor runs
 * AddKeys before BindParameters, because binding writes into key objects that only exist after
 * AddKeys creates them. An ActiveContext handler makes the average-count key the active function.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Common;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
  public class MeasSetupPanelInfo : SoftPanelInfo
  {
    private IActiveFunctionSoftKeyInfo m_avgNumberButton = null;
    private IRotarySoftKeyInfo m_avgModeButton = null;
    private IBranchSoftKeyInfo m_advancedBranchBtn = null;
    private IGreenSoftKeyInfo m_measPresetButton = null;
    private IMeasurement _theMeas = null;
    public MeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas)
      : base(data, new object[] { data, theMeas })
    {
			_theMeas = theMeas;
			AddKeys();
			BindParameters();

      // This is the handler stored in ActiveContext. When it is invoked, it gives focus to the
      // average-number key.
      ActiveContext = (sender, e) =>
        {
          ActiveFunction = m_avgNumberButton;
        };
    }

		private void BindParameters()
		{
			// The two elements pair resource labels with the two ExpRepeat values, matching the
			// TwoPosition style set in AddKeys. The enum parameter is attached after both elements
			// exist.
			m_avgModeButton.AddElement(
				SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.ExpRepeatAverage);
			m_avgModeButton.AddElement(
				SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.ExpRepeatRepeat);
			m_avgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");


			m_avgNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
			// One boolean parameter drives the key's On/Off state. BinaryToggle is seeded from its
			// current value so the display starts in step with the averaging state.
			IBooleanParameter avgState = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
			m_avgNumberButton.SelectedBooleanParameter = avgState;
			m_avgNumberButton.BinaryToggle = avgState.Value;
    }

    private void  AddKeys()
    {
      Title = SoftpanelResources.MeasSetup;

      // The field is still null here, so only its declared type tells the factory what kind of key
      // to build. The returned key is stored back in the field, and the same pattern follows for
      // each key.
      m_avgNumberButton = SoftKeyInfoFactory.CreateInstance(m_avgNumberButton);

      m_avgModeButton = SoftKeyInfoFactory.CreateInstance(m_avgModeButton);

      m_measPresetButton = SoftKeyInfoFactory.CreateInstance(m_measPresetButton);

      HelpContext = 18028;
      m_avgNumberButton.HelpContext = 18029;
      m_avgModeButton.HelpContext = 18030;
      m_measPresetButton.HelpContext = 18031;

			m_avgNumberButton.Name = "m_avgNumberButton";
			m_avgNumberButton.ButtonStyle = ActiveFunctionStyle.OnOff;
			m_avgNumberButton.BinaryLeftText = SoftpanelResources.On;
			m_avgNumberButton.BinaryRightText = SoftpanelResources.Off;
			m_avgNumberButton.SetMultilineLabels(SoftpanelResources.AverageNumber1);
			Add(m_avgNumberButton);

			m_avgModeButton.Name = "m_avgModeButton";
			m_avgModeButton.ButtonStyle = RotaryStyle.TwoPosition;
			m_avgModeButton.SetMultilineLabels(SoftpanelResources.AverageMode);
			Add(m_avgModeButton);

			AddBlankKey();

			ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
			// The Advanced branch appears only for the product family checked here, and only when
			// stepped buckets are unavailable. Otherwise a blank key fills the gap, so the preset
			// key is added after the same number of keys in both cases.
			if (sysApp.ProductFamily == Agilent.SA.LicenseHandlerInterfaces.ProductFamilyEnum.UXA && IoUtils.IsSteppedBucketsAvailable == false)
			{
				m_advancedBranchBtn = SoftKeyInfoFactory.CreateInstance(m_advancedBranchBtn);
				m_advancedBranchBtn.ButtonStyle = BranchStyle.OneOfMany;
				m_advancedBranchBtn.LabelText1 = "Advanced";
				m_advancedBranchBtn.Name = "m_AdvancedBranchBtn";
				m_advancedBranchBtn.Position = 3;

				//set branch context to Advanced
				m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
				m_advancedBranchBtn.HelpContext = 0;
			
				Add(m_advancedBranchBtn);
			}
			else
			{
				AddBlankKey();
			}

			m_measPresetButton.Name = "m_measPresetButton";
			m_measPresetButton.ButtonStyle = GreenButtonStyle.OneOfMany;
			m_measPresetButton.SetMultilineLabels(SoftpanelResources.MeasPreset);
			// The lambda reads _theMeas when the key is clicked, not when the handler is created.
			m_measPresetButton.Click = (sender, e) => _theMeas.Preset();
			Add(m_measPresetButton);
		}
  }
}
