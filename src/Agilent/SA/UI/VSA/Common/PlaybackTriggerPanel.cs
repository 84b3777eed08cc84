namespace Agilent.SA.UI.VSA.Common
{
using Drawing = System.Drawing;

using AppCommon = Agilent.SA.AppCommon;
using App = Agilent.SA.Application;
using VSA = Agilent.SA.Measurements.VSA;
using Data = Keysight.SA.Data;
using Res=System.Resources;

// This class characterizes the trigger panel for playback
//    Exports    Use PlaybackTriggerPanel to access the trigger panel.
//    Imports:   This imports nothing "outside" of this file.  
class PlaybackTriggerPanel : TriggerPanelBase
{
   /// <summary>
   /// These soft-key fields are configured below without being assigned in this class. They must
   /// already hold instances when InitializePanel runs.
   /// </summary>
   private App.IOneOfNSelectionSoftKeyInfo _freeRun;
   private App.IOneOfNSelectionBranchSoftKeyInfo _ifEnv;
   private App.IOneOfNSelectionBranchSoftKeyInfo _level;
   private App.IRotarySoftKeyInfo _trigDispLine;

   /// <summary>Initializes a new instance of the <see cref="PlaybackTriggerPanel"/> class.</summary>
   public PlaybackTriggerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
   }

   /// <summary>Initializes the panel's soft keys.</summary>
   override protected void InitializePanel()
   {
      base.InitializePanel();

      var rm = ResourceMgr;

      HelpContext = 25842;

      //-------------------- Bind the OneOfN List --------------------
      var oneOfNInfoList = new App.OneOfNInfoList();
      // All three choices share this list, and it is bound to RecTrigType. Each key's ButtonData
      // is the TriggerStyle value that gets written when the key is selected.
      oneOfNInfoList.BindParameter = _dataDictionary[VSA.NameStringRecord.RecTrigType] as Data.IEnumParameter;

      _freeRun.ButtonStyle = AppCommon.ImmediateActionStyle.Default;
      ((App.IOneOfNSelectionInfo)_freeRun).ButtonData = VSA.TriggerStyle.Normal;
      Add(_freeRun);

      _ifEnv.ButtonStyle = AppCommon.BranchStyle.Active;
      ((App.IOneOfNSelectionInfo)_ifEnv).ButtonData = VSA.TriggerStyle.Env;
      ((App.IBranchInfo)_ifEnv).BranchContext = new App.SoftPanelActivationInfo(typeof(IfEnvTriggerPanel));
      Add(_ifEnv);
         
      _level.ButtonStyle = AppCommon.BranchStyle.Active;
      ((App.IOneOfNSelectionInfo)_level).ButtonData = VSA.TriggerStyle.ChannelPower;
      ((App.IBranchInfo)_level).BranchContext = new App.SoftPanelActivationInfo(typeof(LevelTriggerPanel));
      Add(_level);

      // Only these three keys form the one-of-N group. The reference-line key below is kept out of
      // it.
      oneOfNInfoList.AddRange(new App.ISoftKeyInfo[] { _freeRun, _ifEnv, _level });
      OneOfNInfoListCollection.Add(oneOfNInfoList);

      //------------------- _trigDispLine -----------------------------
      _trigDispLine.ButtonStyle = AppCommon.RotaryStyle.SideTag; // Rotary Style (SideTag for Playback)
      // The key is placed at position 6 regardless of the order in which it is added.
      _trigDispLine.Position = 6;  // This moves the soft key to the end of the panel
      // A pair of labels makes a two-state rotary. It is bound to the TriggerRefLine boolean
      // below.
      _trigDispLine.AddElement(ResString(rm, "_trigDispLine_LeftLabel"), ResString(rm, "_trigDispLine_RightLabel"));
      _trigDispLine.SelectedBooleanParameter = _dataDictionary[VSA.NameStringNewMeas.TriggerRefLine] as Data.IBooleanParameter;
      _trigDispLine.HelpContext = 25827;
      Add(_trigDispLine);
   }

   /// <summary>Gets the resource manager to use for this panel.</summary>
   virtual protected System.Resources.ResourceManager ResourceMgr
   {
        get{return new System.Resources.ResourceManager(typeof(TriggerPanel));}
   }
}
}
