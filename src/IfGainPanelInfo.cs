/*
 * Builds a soft-key panel for the IF gain setting. It has an Auto key tied to the "IFGainAuto"
 * boolean and a Low and High pair bound to the "IFGain" parameter. The constructor creates and
 * configures the three keys, then groups Low and High into one list whose ButtonData values, false
 * and true, stand for the two settings. It then runs an optional reset handler passed as the first
 * constructor argument. A static readback turns the same parameter into the high-gain or low-gain
 * label for display.
 */
using System;
using Agilent.SA .Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa.ObjectModel.GeneratedAutomationInterfaces;
using Agilent.SA.Tm.Framework.MeasApplication;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements
{
  public class IfGainPanelInfo : SoftPanelInfo
  {
    protected IAutoSoftKeyInfo _ifGainAuto;
    protected IOneOfNSelectionSoftKeyInfo _lowGain;
    protected IOneOfNSelectionSoftKeyInfo _highGain;

    /// <summary>
    /// Constructor.
    /// </summary>
    public IfGainPanelInfo(IDataDictionary dic) : this(dic, null)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public IfGainPanelInfo(IDataDictionary dic, object[] constructorArgs)
      : base(dic, constructorArgs)
    {
      // Must run before the list is built, because it creates the key objects the list holds.
      InitializePanel();
      OneOfNInfoList generalSettingsGainInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lowGain, _highGain });
      generalSettingsGainInfoList.BindParameter=dic.SafeGet<IParameter>("IFGain");
      OneOfNInfoListCollection.Add(generalSettingsGainInfoList);

      // Only an EventHandler in the first slot is called, with this panel as the sender.
      if(constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] !=null)
      {
        EventHandler resetContext = constructorArgs[0] as EventHandler;
        if(resetContext != null)
        {
          resetContext(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Sets the labels, supplemental text, button styles and title. It is called just after the
    /// keys are created, and InitializePanel then sets the same button styles again.
    /// </summary>
    protected virtual void GetResources()
    {
      _ifGainAuto.SetMultilineLabels(SoftpanelResources.Auto);
      _lowGain.ButtonStyle=ImmediateActionStyle.DimHighlightedLeft;
      ((ISoftKeyInfo)_lowGain).SetMultilineLabels(SoftpanelResources.LowGain);
      ((ISoftKeyInfo)_lowGain).SetMultilineSupplemental(SoftpanelResources.IfGainBestForLargeSignals);
      _highGain.ButtonStyle=ImmediateActionStyle.HighlightedRight;
      ((ISoftKeyInfo)_highGain).SetMultilineLabels(SoftpanelResources.HighGain);
      ((ISoftKeyInfo)_highGain).SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
      this.Title=SoftpanelResources.IfGainTitle;
    }

    /// <summary>
    /// Static method to get the Readback string for the IF Gain parameter.
    /// </summary>
    /// <param name="dic"></param>
    public static string GetReadback(IDataDictionary dic)
    {
        // Reads the parameter as a boolean. True gives the high-gain label and false the low-gain
        // label, matching the ButtonData of the two keys. A missing parameter yields an empty
        // string.
        string displayValue=null;
        IBooleanParameter rm = dic.SafeGet<IBooleanParameter>("IFGain");
        if(rm!=null)
        {
            if(rm.Value)
            {
                displayValue = SoftpanelResources.HighGain;
            }
            else
            {
                displayValue = SoftpanelResources.LowGain;
            }
        }
        if(displayValue==null) return "";
        else return displayValue;

    }

    /// <summary>
    /// Set up the softkeys 
    /// </summary>
    private void InitializePanel()
    {
      // The keys must exist before GetResources runs, because it writes labels onto them.
      _ifGainAuto = SoftKeyInfoFactory.CreateInstance(_ifGainAuto);
      _lowGain = SoftKeyInfoFactory.CreateInstance(_lowGain);
      _highGain = SoftKeyInfoFactory.CreateInstance(_highGain);
      GetResources();

      // All three keys share the same enabled, state and visibility settings and return to the
      // previous panel once pressed.
      _ifGainAuto.ButtonStyle = ImmediateActionStyle.Normal;
      _ifGainAuto.Enabled = true;
      _ifGainAuto.KeyState = SoftKeyStates.Normal;
      _ifGainAuto.Name = "_ifGainAuto";
      _ifGainAuto.UserEnabled = false;
      _ifGainAuto.Visible = true;
      _ifGainAuto.BranchContext=SoftPanelInfo.ReturnToPrevious;
      // Ties the Auto key to the IFGainAuto boolean, which is separate from the IFGain parameter
      // the Low and High pair is bound to.
      _ifGainAuto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
      
      _lowGain.ButtonStyle = ImmediateActionStyle.DimHighlightedLeft;
      _lowGain.Enabled = true;
      _lowGain.KeyState = SoftKeyStates.Normal;
      _lowGain.Name = "_lowGain";
      _lowGain.UserEnabled = false;
      _lowGain.Visible = true;
      // False is the value the Low key stands for in the IFGain list; the High key uses true.
      _lowGain.ButtonData = false;
      _lowGain.BranchContext=SoftPanelInfo.ReturnToPrevious;

      _highGain.ButtonStyle = ImmediateActionStyle.HighlightedRight;
      _highGain.Enabled = true;
      _highGain.KeyState = SoftKeyStates.Normal;
      _highGain.Name = "_highGain";
      _highGain.UserEnabled = false;
      _highGain.Visible = true;
      _highGain.ButtonData = true;
      _highGain.BranchContext=SoftPanelInfo.ReturnToPrevious;

      // Keys are added in Auto, Low, High order.
      this.Add(_ifGainAuto);
      this.Add(_lowGain);
      this.Add(_highGain);
      this.Name = "IfGainPanel";
      return;
    }

    /// <summary>
    /// Accessor for the _ifGainAuto key
    /// </summary>
    public IAutoSoftKeyInfo IfGainAuto
    {
      // Exposes the Auto key so callers can adjust it after construction.
      get
      {
        return _ifGainAuto;
      }
    }

    /// <summary>
    /// Accessor for the _lowGain key
    /// </summary>
    public IOneOfNSelectionSoftKeyInfo LowGain
    {
      get
      {
        return _lowGain;
      }
    }

    /// <summary>
    /// Accessor for the _highGain key
    /// </summary>
    public IOneOfNSelectionSoftKeyInfo HighGain
    {
      get
      {
        return _highGain;
      }
    }
  }
}
