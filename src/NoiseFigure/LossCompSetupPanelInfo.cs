/*
 * Builds the soft-key panel that sets loss compensation on one side of the device under test, the
 * side being chosen by the first constructor argument. The constructor fetches that side's mode,
 * fixed-value and temperature parameters from the data dictionary. It then creates four keys and
 * groups Off, Fixed and Table into one choice list bound to the mode parameter. The Table key
 * branches to LossEditPanelInfo and passes on the same side and view container. The parameters
 * must be fetched before the Init calls, because the Fixed and Temperature keys read their
 * FormattedValue.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
  // Loss Compensation Setup Panel
  internal class LossCompSetupPanelInfo : SoftPanelInfo
  {
    #region private members

    private IOneOfNSelectionSoftKeyInfo m_OffKey;
    private IActiveOneOfNSelectionSoftKeyInfo m_FixedKey;
    private IOneOfNSelectionBranchSoftKeyInfo m_TableKey;
    private IActiveFunctionSoftKeyInfo m_TemperatureKey;
    private IEnumParameter m_LossCompMode;
    private IRelativeAmplitudeParameter m_LossCompValue;
    private IDoubleParameter m_LossCompTemperature;
    private NoiseFigureEnums.LossCompType m_Type;
    private NoiseFigureViewContainer m_ViewContainer;

    #endregion

    public LossCompSetupPanelInfo(DataDictionary dd, object[] args)
    : base(dd, args)
    {
      // args must hold the side at index 0 and the view container at index 1; a value of the wrong
      // type makes either cast throw InvalidCastException.
      m_Type = (NoiseFigureEnums.LossCompType)args[0];
      m_ViewContainer = (NoiseFigureViewContainer)args[1];

      if (m_Type == NoiseFigureEnums.LossCompType.BeforeDUT)
      {
        m_LossCompMode = _dataDictionary.SafeGet<IEnumParameter>("Loss Before DUT Mode");
        m_LossCompValue = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossBeforeDUTFixedValue);
        m_LossCompTemperature = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.LossBeforeDUTTemperature);
      }
      else
      {
        m_LossCompMode = _dataDictionary.SafeGet<IEnumParameter>("Loss After DUT Mode");
        m_LossCompValue = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LossAfterDUTFixedValue);
        m_LossCompTemperature = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.LossAfterDUTTemperature);
      }

      // InitOffKey and InitFixedKey copy the panel's HelpContext before it is set further down, so
      // the side-specific branches below overwrite both keys' values.
      InitOffKey();
      InitFixedKey();
      InitTableKey();
      InitTemperatureKey();

      // The three mode keys form one group bound to the mode parameter; the temperature key is
      // outside the group and edits its own parameter.
      var modeList = new OneOfNInfoList(m_OffKey, m_FixedKey, m_TableKey)
      {
        BindParameter = m_LossCompMode
      };
      OneOfNInfoListCollection.Add(modeList);

      // Each key carries the LossCompMode value it stands for. This is assigned after the group is
      // bound to the parameter.
      m_OffKey.ButtonData = LossCompMode.Off;
      m_FixedKey.ButtonData = LossCompMode.Fixed;
      m_TableKey.ButtonData = LossCompMode.Table;

      // When the mode is already Fixed, the Fixed key opens as the active function so its value
      // can be edited at once; for Off or Table no active function is set here.
      if ((Agilent.SA.Types.LossCompMode)m_LossCompMode.Value == Agilent.SA.Types.LossCompMode.Fixed)
      {
        ActiveFunction = m_FixedKey;
      }

      // The name is the same for both sides, while the title and all help contexts below differ by
      // side.
      Name = "DUT Setup Panel";
      if (m_Type == NoiseFigureEnums.LossCompType.BeforeDUT)
      {
        Title = SoftpanelResources.BeforeDutTitle;
        HelpContext = 27475;
        m_FixedKey.HelpContext = 27477;
        m_OffKey.HelpContext = 27601;
        m_TemperatureKey.HelpContext = 27478;
      }
      else
      {
        Title = SoftpanelResources.AfterDutTitle;
        HelpContext = 27479;
        m_FixedKey.HelpContext = 27482;
        m_OffKey.HelpContext = 27602;
        m_TemperatureKey.HelpContext = 27483;
      }
    }

    private void InitOffKey()
    {
      m_OffKey = SoftKeyInfoFactory.CreateInstance(m_OffKey);
      m_OffKey.Name = "OffKey";
      m_OffKey.ButtonStyle = ImmediateActionStyle.Normal;
      // Positions 0 to 2 hold the mode keys and the temperature key sits at 4, which leaves slot 3
      // empty.
      m_OffKey.Position = 0;
      m_OffKey.SetMultilineLabels(SoftpanelResources.Off);
      m_OffKey.HelpContext = HelpContext;
      Add(m_OffKey);
    }

    private void InitFixedKey()
    {
      m_FixedKey = SoftKeyInfoFactory.CreateInstance(m_FixedKey);
      m_FixedKey.Name = "FixedKey";
      m_FixedKey.ButtonStyle = ActiveOneOfNSelectionStyle.Normal;
      m_FixedKey.Position = 1;
      m_FixedKey.SetMultilineLabels(SoftpanelResources.Fixed);
      // SupplementalText takes the value's text once, at construction, while SelectedDataParameter
      // links the key to the parameter itself.
      m_FixedKey.SupplementalText = m_LossCompValue.FormattedValue;
      m_FixedKey.SelectedDataParameter = m_LossCompValue;
      m_FixedKey.HelpContext = HelpContext;
      Add(m_FixedKey);
    }

    private void InitTableKey()
    {
      m_TableKey = SoftKeyInfoFactory.CreateInstance(m_TableKey);
      m_TableKey.Name = "TableKey";
      m_TableKey.ButtonStyle = BranchStyle.Normal;
      m_TableKey.Position = 2;
      m_TableKey.SetMultilineLabels(SoftpanelResources.Table);
      // The side and view container are passed in the order that LossEditPanelInfo reads them, as
      // args[0] and args[1].
      m_TableKey.BranchContext = new SoftPanelActivationInfo(typeof(LossEditPanelInfo), m_Type, m_ViewContainer);
      // Both sides use the same help context, which matches the panel-level HelpContext set by
      // LossEditPanelInfo.
      m_TableKey.HelpContext = 27484;
      Add(m_TableKey);
    }

    private void InitTemperatureKey()
    {
      m_TemperatureKey = SoftKeyInfoFactory.CreateInstance(m_TemperatureKey);
      m_TemperatureKey.Name = "TemperatureKey";
      m_TemperatureKey.ButtonStyle = ActiveFunctionStyle.Normal;
      m_TemperatureKey.Position = 4;
      m_TemperatureKey.SetMultilineLabels(SoftpanelResources.Temperature);
      // The temperature key gets no HelpContext here; the constructor assigns it after the Init
      // calls.
      m_TemperatureKey.SupplementalText = m_LossCompTemperature.FormattedValue;
      m_TemperatureKey.SelectedDataParameter = m_LossCompTemperature;
      Add(m_TemperatureKey);
    }
  }
}
