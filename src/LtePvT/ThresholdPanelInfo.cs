/*
 * Builds a "Threshold" soft panel with four mode-local active-function keys for the ramp-up and
 * ramp-down start and end levels. Each key is bound to its own numeric parameter from the data
 * dictionary, and the four keys are followed by two blank keys. The constructor stores the first
 * argument as the measurement before building the panel.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LtePvT
{
  public class ThresholdPanelInfo : SoftPanelInfo
  {
    private MeasurementBase _theMeas;
    private IActiveFunctionSoftKeyInfo _UpStartLevel;
    private IActiveFunctionSoftKeyInfo _UpEndLevel;
    private IActiveFunctionSoftKeyInfo _DownStartLevel;
    private IActiveFunctionSoftKeyInfo _DownEndLevel;

    /// <summary>
    /// Constructor for Threshold panel
    /// </summary>
    public ThresholdPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
    {
      // A direct cast on args[0]: an empty array throws IndexOutOfRangeException, and a first
      // element that is not a MeasurementBase throws InvalidCastException.
      _theMeas = (MeasurementBase)args[0];
      InitializePanel();
    }


    private void InitializePanel()
    {
      _UpStartLevel = SoftKeyInfoFactory.CreateInstance(_UpStartLevel);
      _UpEndLevel = SoftKeyInfoFactory.CreateInstance(_UpEndLevel);
      _DownStartLevel = SoftKeyInfoFactory.CreateInstance(_DownStartLevel);
      _DownEndLevel = SoftKeyInfoFactory.CreateInstance(_DownEndLevel);

      // ModeLocal is used for all four keys; they differ only in name, labels, help context and
      // the dictionary key they bind.
      _UpStartLevel.ButtonStyle = ActiveFunctionStyle.ModeLocal;
      _UpStartLevel.Enabled = true;
      _UpStartLevel.HelpContext = 40712;
      _UpStartLevel.KeyState = SoftKeyStates.EnabledNotGrayed;
      _UpStartLevel.Name = "UpStartLevel Button";
      _UpStartLevel.LabelText1 = "Ramp Up";
      _UpStartLevel.LabelText2 = "Start  Level";
      _UpStartLevel.UserEnabled = false;
      _UpStartLevel.Visible = true;
      // Each key binds the INumericParameter that SafeGet returns for its PvT_ key.
      _UpStartLevel.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_UpStartLevel");

      _UpEndLevel.ButtonStyle = ActiveFunctionStyle.ModeLocal;
      _UpEndLevel.Enabled = true;
      _UpEndLevel.HelpContext = 40713;
      _UpEndLevel.KeyState = SoftKeyStates.EnabledNotGrayed;
      _UpEndLevel.Name = "UpEndLevel Button";
      _UpEndLevel.LabelText1 = "Ramp Up";
      _UpEndLevel.LabelText2 = "End  Level";
      _UpEndLevel.UserEnabled = false;
      _UpEndLevel.Visible = true;
      _UpEndLevel.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_UpEndLevel");

      _DownStartLevel.ButtonStyle = ActiveFunctionStyle.ModeLocal;
      _DownStartLevel.Enabled = true;
      _DownStartLevel.HelpContext = 40714;
      _DownStartLevel.KeyState = SoftKeyStates.EnabledNotGrayed;
      _DownStartLevel.Name = "DownStartLevel Button";
      _DownStartLevel.LabelText1 = "Ramp Down";
      _DownStartLevel.LabelText2 = "Start  Level";
      _DownStartLevel.UserEnabled = false;
      _DownStartLevel.Visible = true;
      _DownStartLevel.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_DownStartLevel");

      _DownEndLevel.ButtonStyle = ActiveFunctionStyle.ModeLocal;
      _DownEndLevel.Enabled = true;
      _DownEndLevel.HelpContext = 40715;
      _DownEndLevel.KeyState = SoftKeyStates.EnabledNotGrayed;
      _DownEndLevel.Name = "DownEndLevel Button";
      _DownEndLevel.LabelText1 = "Ramp Down";
      _DownEndLevel.LabelText2 = "End  Level";
      _DownEndLevel.UserEnabled = false;
      _DownEndLevel.Visible = true;
      _DownEndLevel.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("PvT_DownEndLevel");

      // The order of the Add calls sets the on-screen order: ramp-up start, ramp-up end, ramp-down
      // start, ramp-down end.
      this.Add(_UpStartLevel);
      this.Add(_UpEndLevel);
      this.Add(_DownStartLevel);
      this.Add(_DownEndLevel);
      // The two blank keys pad the panel after the four level keys.
      AddBlankKey();
      AddBlankKey();

      this.Title = "Threshold";
      this.Name = "Threshold";
      this.HelpContext = 40711;
    }

  }
}
