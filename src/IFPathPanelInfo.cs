/*
 * Builds the soft-key panel for choosing an IF path bandwidth. The constructor calls CreateKeys,
 * CheckAvailability, AddKeys and InitializeHelpID in that order. CreateKeys builds an Auto key and
 * eight bandwidth keys, groups the bandwidth keys into a one-of-N list bound to the "IFPathMode"
 * enum parameter, and gives each key its IFPathMode value. CheckAvailability reads the
 * "PlatformDatabase" hashtable and helper checks to decide which keys are visible, and may relabel
 * the 140 MHz key. AddKeys then adds keys in a fixed order and skips hidden wide-band keys, so
 * visibility must be settled first.
 */
using System.Collections;
using System.Windows.Forms;

using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.Measurements.Global.Commands;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
  /// <summary>
  /// Class containing information required to build the IF Path Panel.
  /// </summary>
  public class IFPathPanelInfo : SoftPanelInfo
  {
    /// <summary>
    /// Constructor for the IFPath panel.
    /// </summary>
    public IFPathPanelInfo(IDataDictionary data)
      : base(data)
    {
      Name = "IFPathPanel";
      Title = SoftpanelResources.IFPathTitle;
      // Each -1 help context here is a placeholder that InitializeHelpID overwrites at the end of
      // the constructor.
      HelpContext = -1;

      // The order matters: CheckAvailability dereferences the key fields, so they must exist
      // first, and AddKeys filters on the Visible values that CheckAvailability sets.
      CreateKeys();
      CheckAvailability(data);
      AddKeys();

      InitializeHelpID();
    }
    #region Key Fields
    private IAutoSoftKeyInfo _Auto_Button;
    private IOneOfNSelectionSoftKeyInfo _B10M_Button;
    private IOneOfNSelectionSoftKeyInfo _B25M_Button;
    private IOneOfNSelectionSoftKeyInfo _B40M_Button;
    private IOneOfNSelectionSoftKeyInfo _B140M_Button;
    /// <summary>
    /// Unlike the other key fields this one is protected, so a derived class, for example one
    /// overriding CheckAvailability, can reach it directly.
    /// </summary>
    protected IOneOfNSelectionSoftKeyInfo _B160M_Button;
    private IOneOfNSelectionSoftKeyInfo _B255M_Button;
    private IOneOfNSelectionSoftKeyInfo _B510M_Button;
    private IOneOfNSelectionSoftKeyInfo _B1G_Button;
    #endregion
    /// <summary>
    /// Creates the keys on the panel
    /// </summary>
    private void CreateKeys()
    {
      _Auto_Button = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(_Auto_Button);
      _B10M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B10M_Button);
      _B25M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B25M_Button);
      _B40M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B40M_Button);
      _B140M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B140M_Button);
      _B160M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B160M_Button);
      _B255M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B255M_Button);
      _B510M_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B510M_Button);
      _B1G_Button = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_B1G_Button);

      // Only the eight bandwidth keys form the one-of-N group. The Auto key stays outside it and
      // is tied to its own boolean parameter instead.
      OneOfNInfoList boardSelect1 = new OneOfNInfoList(new IOneOfNSelectionInfo[]
      {
        _B10M_Button, _B25M_Button, _B40M_Button, _B140M_Button, _B160M_Button,
        _B255M_Button, _B510M_Button, _B1G_Button
      });
      // The group selects through the "IFPathMode" enum parameter, and each key's ButtonData below
      // supplies the enum value that key stands for.
      boardSelect1.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>("IFPathMode");

      OneOfNInfoListCollection.Add(boardSelect1);

      _B10M_Button.ButtonData = IFPathMode.BandWidth10MHZ;
      _B25M_Button.ButtonData = IFPathMode.BandWidth25MHZ;
      _B40M_Button.ButtonData = IFPathMode.BandWidth40MHZ;
      _B140M_Button.ButtonData = IFPathMode.BandWidth140MHZ;
      _B160M_Button.ButtonData = IFPathMode.BandWidth160MHZ;
      _B255M_Button.ButtonData = IFPathMode.BandWidth255MHZ;
      _B510M_Button.ButtonData = IFPathMode.BandWidth510MHZ;
      _B1G_Button.ButtonData = IFPathMode.BandWidth1GHZ;

      _Auto_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _Auto_Button.KeyState = SoftKeyStates.Off; 
      _Auto_Button.SetMultilineLabels(SoftpanelResources.Auto);
      _Auto_Button.Name = "_Auto_Button";
      _Auto_Button.BranchContext = ReturnToPrevious;
      // The Auto key is driven by the separate "IFPathModeAuto" boolean parameter, not by the
      // IFPathMode enum.
      _Auto_Button.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFPathModeAuto");
      _Auto_Button.SelectedKeyState = true;
      _Auto_Button.HelpContext = -1;

      _B10M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B10M_Button.KeyState = SoftKeyStates.Off; 
      _B10M_Button.SetMultilineLabels(SoftpanelResources.n10MHz);
      _B10M_Button.Name = "m_B10M_Button";
      _B10M_Button.BranchContext = ReturnToPrevious;
      _B10M_Button.HelpContext = -1;

      _B25M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B25M_Button.KeyState = SoftKeyStates.Off; 
      _B25M_Button.SetMultilineLabels(SoftpanelResources.n25MHz);
      _B25M_Button.Name = "m_B25M_Button";
      _B25M_Button.BranchContext = ReturnToPrevious;
      _B25M_Button.HelpContext = -1;

      _B40M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B40M_Button.KeyState = SoftKeyStates.Off; 
      _B40M_Button.SetMultilineLabels(SoftpanelResources.n40MHz);
      _B40M_Button.Name = "m_B40M_Button";
      _B40M_Button.BranchContext = ReturnToPrevious;
      _B40M_Button.HelpContext = -1;

      _B140M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B140M_Button.KeyState = SoftKeyStates.Off; 
      _B140M_Button.SetMultilineLabels(SoftpanelResources.n140MHz);
      _B140M_Button.Name = "m_B140M_Button";
      _B140M_Button.BranchContext = ReturnToPrevious;
      _B140M_Button.HelpContext = -1;


      _B160M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B160M_Button.KeyState = SoftKeyStates.Off; 
      _B160M_Button.SetMultilineLabels(SoftpanelResources.n160MHz);
      _B160M_Button.Name = "m_B160M_Button";
      _B160M_Button.BranchContext = ReturnToPrevious;
      _B160M_Button.HelpContext = -1;

      _B255M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B255M_Button.KeyState = SoftKeyStates.Off;
      _B255M_Button.SetMultilineLabels(SoftpanelResources.n255MHz);
      _B255M_Button.Name = "m_B255M_Button";
      _B255M_Button.BranchContext = ReturnToPrevious;
      _B255M_Button.HelpContext = -1;

      _B510M_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B510M_Button.KeyState = SoftKeyStates.Off;
      _B510M_Button.SetMultilineLabels(SoftpanelResources.n510MHz);
      _B510M_Button.Name = "m_B510M_Button";
      _B510M_Button.BranchContext = ReturnToPrevious;
      _B510M_Button.HelpContext = -1;

      _B1G_Button.ButtonStyle = ImmediateActionStyle.CommandButton;
      _B1G_Button.KeyState = SoftKeyStates.Off;
      _B1G_Button.SetMultilineLabels(SoftpanelResources.n1GHz);
      _B1G_Button.Name = "m_B1G_Button";
      _B1G_Button.BranchContext = ReturnToPrevious;
      _B1G_Button.HelpContext = -1;
    }

    /// <summary>
    /// Check the availability of the keys
    /// </summary>
    /// <param name="data"></param>
    protected virtual void CheckAvailability(IDataDictionary data)
    {
      // The hashtable must hold boxed booleans under "WBDIFAvailable" and "AuxWBDIFAvailable".
      // Unboxing a missing entry (null) to bool throws NullReferenceException.
      Hashtable platformDatabase = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      // The 10 MHz key's visibility is never changed here. The 25 and 40 MHz keys depend on helper
      // checks, and every wider key starts hidden and is only switched on below.
      _B25M_Button.Visible = IFPathStateHelpers.IsMBDIF25MHzBwAvailable(platformDatabase);
      _B40M_Button.Visible = IFPathStateHelpers.IsMBDIF40MHzBwAvailable(platformDatabase);
      _B140M_Button.Visible = false;
      _B160M_Button.Visible = false;
      _B255M_Button.Visible = false;
      _B510M_Button.Visible = false;
      _B1G_Button.Visible = false;

      // At most one of the 510, 255 and 140 MHz keys becomes visible from this branch, because 510
      // is checked first and 255 second. Example: wide-band present, neither 510 nor 255, extended
      // path true, so the 140 and 160 MHz keys are shown.
      if ((bool)platformDatabase["WBDIFAvailable"])
      {
        if (IFPathStateHelpers.IsWBDIF510MHz(data))
        {
            _B510M_Button.Visible = true;
        }
        else if (IFPathStateHelpers.IsWBDIF255MHz(data))
        {
          _B255M_Button.Visible = true;
        }
        else
        {
          _B140M_Button.Visible = true;
          if (IFPathStateHelpers.IsWBPathExtended(data))
          {
            _B160M_Button.Visible = true;
          }
        }
      }
      // The 1 GHz key depends only on the auxiliary wide-band flag, independent of the branch
      // above.
      if ((bool)platformDatabase["AuxWBDIFAvailable"])
      {
        _B1G_Button.Visible = true;
      }

      // Only the label changes: the key still carries BandWidth140MHZ as its ButtonData. The 85
      // MHz check comes first, so it wins if both helpers report true.
      if (_B140M_Button.Visible)
      {
        if (IFPathStateHelpers.IsWBDIF85MHz(platformDatabase))
        {
          _B140M_Button.SetMultilineLabels(SoftpanelResources.n85MHz);
        }
        else if (IFPathStateHelpers.IsWBDIF125MHz(platformDatabase))
        {
          _B140M_Button.SetMultilineLabels(SoftpanelResources.n125MHz);
        }
      }

    }

    /// <summary>
    /// Adds the keys to the panel
    /// </summary>
    private void AddKeys()
    {
      // Add the key to the panel in the order desired.
      if (_Auto_Button != null) { Add(_Auto_Button); }
      // The Auto, 10, 25 and 40 MHz keys are added whether or not they are visible, so a hidden 25
      // or 40 MHz key remains on the panel with Visible false. The wider keys are added only when
      // visible.
      if (_B10M_Button != null) { Add(_B10M_Button); }
      if (_B25M_Button != null) { Add(_B25M_Button); }
      if (_B40M_Button != null) { Add(_B40M_Button); }
      if (_B140M_Button != null && _B140M_Button.Visible) { Add(_B140M_Button); }
      if (_B160M_Button != null && _B160M_Button.Visible) { Add(_B160M_Button); }
      if (_B255M_Button != null && _B255M_Button.Visible) { Add(_B255M_Button); }
      if (_B510M_Button != null && _B510M_Button.Visible) { Add(_B510M_Button); }
      if (_B1G_Button != null && _B1G_Button.Visible) { Add(_B1G_Button); }
    }

    /// <summary>
    /// assign help topics for the panel and keys
    /// </summary>
    private void InitializeHelpID()
    {
      // Runs after AddKeys, so keys that were not added still receive a help context. Every
      // bandwidth key shares the panel's topic, while the Auto key gets its own.
      HelpContext = 5006;
      _Auto_Button.HelpContext = 5007;
      _B10M_Button.HelpContext = 5006;
      _B25M_Button.HelpContext = 5006;
      _B40M_Button.HelpContext = 5006;
      _B140M_Button.HelpContext = 5006;
      _B160M_Button.HelpContext = 5006;
      _B255M_Button.HelpContext = 5006;
      _B510M_Button.HelpContext = 5006;
      _B1G_Button.HelpContext = 5006;
    }
  }
}
