namespace Agilent.SA.UI.VSA.Common
{
using System;
using Resources = System.Resources;
using Drawing = System.Drawing;

using AppCommon = Agilent.SA.AppCommon;
using App = Agilent.SA.Application;
using VSA = Agilent.SA.Measurements.VSA;
using Data = Keysight.SA.Data;

// This the base class for Level, IF Env, EXT, and Video trigger panels.
//    Exports    This class does not have anything "outside" of this file that it will expose
//    Imports:   This imports nothing "outside" of this file. 
abstract class TriggerSetupBasePanel
  : VsaPanelBase
{
   /// <summary>
   /// These fields are never assigned in this class. Each one must already be set to a soft-key
   /// instance before InitializePanel runs, because InitializePanel sets properties on them
   /// directly.
   /// </summary>
   private App.IActiveFunctionSoftKeyInfo _trigLevel;
   private App.IRotarySoftKeyInfo _trigSlope;
   private App.IActiveFunctionSoftKeyInfo _trigDelay;
   private App.IActiveFunctionSoftKeyInfo _trigHoldoff;
   private App.IOneOfNMenuSoftKeyInfo _trigHoldType;

   /// <summary>Initializes a new instance of the <see cref="TriggerSetupBasePanel "/> class.</summary>
   public TriggerSetupBasePanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
   }

   /// <summary>Gets the level parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IParameter LevelParam { get; }

   /// <summary>Gets the slope parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IEnumParameter SlopeParam { get; }

   /// <summary>Gets the delay parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IParameter DelayParam { get; }

   /// <summary>Gets the delay enabled parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IBooleanParameter DelayEnabledParam { get; }

   /// <summary>Gets the holdoff parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IParameter HoldoffParam { get; }

   /// <summary>Gets the holdoff enabled parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IBooleanParameter HoldoffEnabledParam { get; }

   /// <summary>Gets the holdoff type parameter that corresponds to the actual panel type.</summary>
   abstract protected Data.IEnumParameter HoldoffTypeParam { get; }
   
   /// <summary>Gets the level help topic that corresponds to the actual panel type.</summary>
   abstract protected int LevelHelpContext { get; }
   
   /// <summary>Gets the slope help topic that corresponds to the actual panel type.</summary>
   abstract protected int SlopeHelpContext { get; }
   
   /// <summary>Gets the delay help topic that corresponds to the actual panel type.</summary>
   abstract protected int DelayHelpContext { get; }
   
   /// <summary>Gets the holdoff help topic that corresponds to the actual panel type.</summary>
   abstract protected int HoldoffHelpContext { get; }
   
   /// <summary>Gets the holdoff type help topic that corresponds to the actual panel type.</summary>
   abstract protected int HoldoffTypeHelpContext { get; }

   /// <summary>Connects event handlers for this object.</summary>
   protected override void ConnectEvents()
   {
      // The base hookup runs first, so the playback check below sees a panel that is already
      // connected.
      base.ConnectEvents();

      if (_dataDictionary != null)
      {
         // If the PlaybackOn key is missing or is not a boolean parameter, playbackOn is null and
         // the next line throws. DisconnectEvents guards against that case; this method does not.
         var playbackOn = _dataDictionary[VSA.NameStringRecord.PlaybackOn] as Data.IBooleanParameter;
         playbackOn.AfterValueChanged += OnDataSourceChanged;
         // The handler is called once right away so that a panel opened in the wrong data-source
         // mode backs out at once, instead of waiting for the next toggle.
         OnDataSourceChanged(playbackOn, null);
      }
   }
   
   /// <summary>Disconnects event handlers for this object.</summary>
   protected override void DisconnectEvents()
   {
      // The order mirrors ConnectEvents: the base unhooks first, then this class removes its own
      // playback handler.
      base.DisconnectEvents();

      if (_dataDictionary != null)
      {
         var playbackOn = _dataDictionary[VSA.NameStringRecord.PlaybackOn] as Data.IBooleanParameter;
         // Removing a handler that was never added is harmless. The null check only covers a
         // missing or mistyped PlaybackOn entry.
         if(playbackOn != null)
         {
            playbackOn.AfterValueChanged -= OnDataSourceChanged;
         }
      }
   }

   /// <summary>Adds items to the holdoff type menu.</summary>
   protected virtual void AddHoldoffTypes(App.IOneOfNMenuSoftKeyInfo btn, Resources.ResourceManager res)
   {
      // Subclasses may override this to add or replace holdoff types. The base menu offers Below
      // and Above only.
      btn.Add(VSA.TriggerHoldoffType.Below, ResString(res, "TriggerHoldoffType_Below"), null, null, -1, null);
      btn.Add(VSA.TriggerHoldoffType.Above, ResString(res, "TriggerHoldoffType_Above"), null, null, -1, null);
   }

   /// <summary>Initializes the panel's soft keys.</summary>
   protected override void InitializePanel()
   {
      // The base initializes first so the soft-key fields and panel plumbing are ready before the
      // keys are configured and added.
      base.InitializePanel();

      // ResourceMgr builds a new ResourceManager on each get. It is read once here and reused for
      // every label below.
      var rm = ResourceMgr;

      //--------------------- Level -----------------------
      _trigLevel.ButtonStyle = AppCommon.ActiveFunctionStyle.ActiveFunction;
      // The parameter and help topic come from the abstract members, so one layout serves every
      // trigger source. A subclass only picks the data keys.
      _trigLevel.SelectedDataParameter = LevelParam;
      _trigLevel.HelpContext = LevelHelpContext;
      Add(_trigLevel);

   
      //------------------- _trigSlope ----------------------
      _trigSlope.ButtonStyle = AppCommon.RotaryStyle.VariableWidth; // Rotary Style
      // Elements are added in this order: Negative on the left, Positive on the right. Their
      // labels come from the "_trigSlope_LeftLabel" and "_trigSlope_RightLabel" resources.
      _trigSlope.AddElement(ResString(rm, "_trigSlope_LeftLabel"), VSA.TriggerSlopeType.Negative);
      _trigSlope.AddElement(ResString(rm, "_trigSlope_RightLabel"), VSA.TriggerSlopeType.Positive);
      _trigSlope.SelectedEnumParameter = SlopeParam;
      _trigSlope.HelpContext = SlopeHelpContext;
      Add(_trigSlope);

      //------------------- _trigDelay ------------------------
      _trigDelay.ButtonStyle = AppCommon.ActiveFunctionStyle.FlagPosition;
      // In FlagPosition style the key carries both an on/off flag (the enable parameter) and a
      // value (the delay parameter). Both must be bound.
      _trigDelay.SelectedBooleanParameter = DelayEnabledParam;
      _trigDelay.SelectedDataParameter = DelayParam;
      _trigDelay.HelpContext = DelayHelpContext;
      Add(_trigDelay);
         
      //------------------- _trigHoldoff ------------------------
      _trigHoldoff.ButtonStyle = AppCommon.ActiveFunctionStyle.FlagPosition;
      _trigHoldoff.SelectedBooleanParameter = HoldoffEnabledParam;
      _trigHoldoff.SelectedDataParameter = HoldoffParam;
      _trigHoldoff.HelpContext = HoldoffHelpContext;
      Add(_trigHoldoff);
         
      //-------------------- _trigHoldType -----------------
      _trigHoldType.ButtonStyle = AppCommon.OneOfNBranchStyle.Menu; 
      _trigHoldType.Param = HoldoffTypeParam;
      _trigHoldType.HelpContext = HoldoffTypeHelpContext;
      // The menu items are filled after Param and HelpContext are set and before the key is added,
      // so overrides of AddHoldoffTypes see a fully bound key.
      AddHoldoffTypes(_trigHoldType, rm);
      Add(_trigHoldType);
         
   }

   /// <summary>Gets the resource manager for the panel.</summary>
   protected virtual Resources.ResourceManager ResourceMgr
   {
      // Strings are looked up under TriggerPanel's resources, so all trigger setup panels share
      // one string table unless a subclass overrides this.
      get{return new Resources.ResourceManager(typeof(TriggerPanel));}
   }
   
   /// <summary>Determines whether this instance of the panel is a HW trigger panel.</summary>
   private bool IsHwTriggerPanel
   {
      // This compares exact runtime types. A subclass of ExtTriggerPanel or VideoTriggerPanel does
      // not count as a hardware panel.
      get{return this.GetType() == typeof(ExtTriggerPanel) || this.GetType() == typeof(VideoTriggerPanel);}
   }
   
   /// <summary>Determines whether this instance of the panel is a playback trigger panel.</summary>
   private bool IsPlaybackTriggerPanel
   {
      // This is an exact type match as well. Subclasses of LevelTriggerPanel or IfEnvTriggerPanel
      // are not treated as playback panels.
      get{return this.GetType() == typeof(LevelTriggerPanel) || this.GetType() == typeof(IfEnvTriggerPanel);}
   }

   /// <summary>Called when data source is changed.</summary>
   /// <param name="sender">The sender.</param>
   /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
   private void OnDataSourceChanged(Object sender, System.EventArgs args)
   {
      // The sender is always the PlaybackOn boolean, whether it comes from the event or from the
      // direct call in ConnectEvents.
      var param = sender as Data.IBooleanParameter;

      // A hardware trigger panel is invalid while playback is on, and a playback trigger panel is
      // invalid while playback is off. Any other panel type is never invalid.
      bool invalidCondition = 
         ((param.Value) && (IsHwTriggerPanel)) ||
         ((!param.Value) && (IsPlaybackTriggerPanel));

      if(invalidCondition)
      {
         // The panel steps back to the previous panel only when it is hosted in an
         // AppCommon.SoftPanel inside a SoftPanelContainer. Otherwise it stays on screen.
         var panel = SoftPanel as AppCommon.SoftPanel;
         if(panel != null)
         {
            var container = panel.ParentControl as AppCommon.SoftPanelContainer;
            if(container != null)
            {
               container.Previous();
            }
         }
      }
      
   }

}

//***************************************************************************
// Signal Analysis Ext Trigger Panel  **********************************

// This class represents the trigger panel soft key.
//    Exports    Use ExtTriggerPanel to access the trigger panel.
//    Imports:   This imports nothing "outside" of this file.  
class ExtTriggerPanel : TriggerSetupBasePanel
{
   /// <summary>Initializes a new instance of the <see cref="ExtTriggerPanel"/> class.</summary>
   public ExtTriggerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
      HelpContext = 25836;
   }

   /// <summary>Gets the level param.</summary>
   override protected Data.IParameter LevelParam
   {
      // The external trigger settings are indexed arrays. Index 0 is the element this panel edits.
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtLevel, 0)] as Data.IParameter; }
   }

   /// <summary>Gets the slope param.</summary>
   override protected Data.IEnumParameter SlopeParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtSlope, 0)] as Data.IEnumParameter; }
   }

   /// <summary>Gets the delay param.</summary>
   override protected Data.IParameter DelayParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtDelay, 0)] as Data.IParameter; }
   }

   /// <summary>Gets the delay enabled param.</summary>
   override protected Data.IBooleanParameter DelayEnabledParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtDelayEnable, 0)] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff param.</summary>
   override protected Data.IParameter HoldoffParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtHoldoff, 0)] as Data.IParameter; }
   }

   /// <summary>Gets the holdoff enabled param.</summary>
   override protected Data.IBooleanParameter HoldoffEnabledParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtHoldoffEnable, 0)] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff type param.</summary>
   override protected Data.IEnumParameter HoldoffTypeParam
   {
      get { return _dataDictionary[VSA.MeasUtil.KeyArray(VSA.NameStringNewMeas.TriggerExtHoldoffType, 0)] as Data.IEnumParameter;}
   }

   /// <summary>Gets the level help topic.</summary>
   override protected int LevelHelpContext
   {
      get{return 25837;}
   }

   /// <summary>Gets the slope help topic.</summary>
   override protected int SlopeHelpContext
   {
      get{return 25838;}
   }
   
   /// <summary>Gets the delay help topic.</summary>
   override protected int DelayHelpContext
   {
      get{return 25839;}
   }
   
   /// <summary>Gets the holdoff help topic.</summary>
   override protected int HoldoffHelpContext
   {
      get{return 25840;}
   }
   
   /// <summary>Gets the holdoff type help topic.</summary>
   override protected int HoldoffTypeHelpContext
   {
      get{return 25841;}
   }

} 

//***************************************************************************
// Playback Level Trigger Panel  **********************************

// This class represents the trigger panel soft key.
//    Exports    Use TriggerPanel class to access the soft key.
//    Imports:   This imports nothing "outside" of this file. 
class LevelTriggerPanel : TriggerSetupBasePanel
{
   /// <summary>Initializes a new instance of the <see cref="LevelTriggerPanel"/> class.</summary>
   public LevelTriggerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
      HelpContext = 25849;
   }

   /// <summary>Gets the level param.</summary>
   override protected Data.IParameter LevelParam
   {
      // The playback panels read recorded-signal (RecTrig) keys instead of live measurement keys.
      get{ return _dataDictionary[VSA.NameStringRecord.RecTrigLevel] as Data.IParameter; }
   }

   /// <summary>Gets the slope param.</summary>
   override protected Data.IEnumParameter SlopeParam
   {
      // This slope, and the delay and holdoff keys, are the same RecTrig keys that
      // IfEnvTriggerPanel uses. Changing one of them here changes it for both panels.
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigSlope] as Data.IEnumParameter; }
   }

   /// <summary>Gets the delay param.</summary>
   override protected Data.IParameter DelayParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigDelayMxa] as Data.IParameter; }
   }

   /// <summary>Gets the delay enabled param.</summary>
   override protected Data.IBooleanParameter DelayEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigDelayEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff param.</summary>
   override protected Data.IParameter HoldoffParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffMxa] as Data.IParameter; }
   }

   /// <summary>Gets the holdoff enabled param.</summary>
   override protected Data.IBooleanParameter HoldoffEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff type param.</summary>
   override protected Data.IEnumParameter HoldoffTypeParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffType] as Data.IEnumParameter; }
   }

   /// <summary>Gets the level help topic.</summary>
   override protected int LevelHelpContext
   {
      get{return 25850 ;}
   }

   /// <summary>Gets the slope help topic.</summary>
   override protected int SlopeHelpContext
   {
      get{return 25851 ;}
   }
   
   /// <summary>Gets the delay help topic.</summary>
   override protected int DelayHelpContext
   {
      get{return 25852 ;}
   }
   
   /// <summary>Gets the holdoff help topic.</summary>
   override protected int HoldoffHelpContext
   {
      get{return 25853 ;}
   }
   
   /// <summary>Gets the holdoff type help topic.</summary>
   override protected int HoldoffTypeHelpContext
   {
      get{return 25854 ;}
   }

} 

//***************************************************************************
// Signal Analysis Video Trigger Panel  **********************************

// This class represents the trigger panel soft key.
//    Exports    Use VideoTriggerPanel class to access the trigger panel.
//    Imports:   This imports nothing "outside" of this file.  
class VideoTriggerPanel : TriggerSetupBasePanel
{
   /// <summary>Initializes a new instance of the <see cref="VideoTriggerPanel"/> class.</summary>
   public VideoTriggerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
      HelpContext = 25830;
   }

   /// <summary>Gets the level param.</summary>
   override protected Data.IParameter LevelParam
   {
      // The level comes from the NameStringMeas table, while the other video keys come from
      // NameStringNewMeas.
      get { return _dataDictionary[VSA.NameStringMeas.TriggerMagLevel] as Data.IParameter; }
   }

   /// <summary>Gets the slope param.</summary>
   override protected Data.IEnumParameter SlopeParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidSlope] as Data.IEnumParameter; }
   }

   /// <summary>Gets the delay param.</summary>
   override protected Data.IParameter DelayParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidDelay] as Data.IParameter; }
   }

   /// <summary>Gets the delay enabled param.</summary>
   override protected Data.IBooleanParameter DelayEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidDelayEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff param.</summary>
   override protected Data.IParameter HoldoffParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidHoldoff] as Data.IParameter; }
   }

   /// <summary>Gets the holdoff enabled param.</summary>
   override protected Data.IBooleanParameter HoldoffEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidHoldoffEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff type param.</summary>
   override protected Data.IEnumParameter HoldoffTypeParam
   {
      get { return _dataDictionary[VSA.NameStringNewMeas.TriggerVidHoldoffType] as Data.IEnumParameter;}
   }

   /// <summary>Gets the level help topic.</summary>
   override protected int LevelHelpContext
   {
      get{return 25831;}
   }

   /// <summary>Gets the slope help topic.</summary>
   override protected int SlopeHelpContext
   {
      get{return 25832;}
   }
   
   /// <summary>Gets the delay help topic.</summary>
   override protected int DelayHelpContext
   {
      get{return 25833;}
   }
   
   /// <summary>Gets the holdoff help topic.</summary>
   override protected int HoldoffHelpContext
   {
      get{return 25834;}
   }
   
   /// <summary>Gets the holdoff type help topic.</summary>
   override protected int HoldoffTypeHelpContext
   {
      get{return 25835;}
   }

} 

// Playback IF Env Trigger Panel  **********************************

// This class represents the trigger panel soft key.
//    Exports    Use IfEnvTriggerPanel class to access the trigger panel.
//    Imports:   This imports nothing "outside" of this file.  
class IfEnvTriggerPanel : TriggerSetupBasePanel
{
   /// <summary>Initializes a new instance of the <see cref="IfEnvTriggerPanel"/> class.</summary>
   public IfEnvTriggerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
      HelpContext = 25843;
   }

   /// <summary>Gets the level param.</summary>
   override protected Data.IParameter LevelParam
   {
      // Only the level key differs from LevelTriggerPanel: this one uses RecTrigMagLevel.
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigMagLevel] as Data.IParameter; }
   }

   /// <summary>Gets the slope param.</summary>
   override protected Data.IEnumParameter SlopeParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigSlope] as Data.IEnumParameter; }
   }

   /// <summary>Gets the delay param.</summary>
   override protected Data.IParameter DelayParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigDelayMxa] as Data.IParameter; }
   }

   /// <summary>Gets the delay enabled param.</summary>
   override protected Data.IBooleanParameter DelayEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigDelayEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff param.</summary>
   override protected Data.IParameter HoldoffParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffMxa] as Data.IParameter; }
   }

   /// <summary>Gets the holdoff enabled param.</summary>
   override protected Data.IBooleanParameter HoldoffEnabledParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffEnable] as Data.IBooleanParameter; }
   }

   /// <summary>Gets the holdoff type param.</summary>
   override protected Data.IEnumParameter HoldoffTypeParam
   {
      get { return _dataDictionary[VSA.NameStringRecord.RecTrigHoldoffType] as Data.IEnumParameter;}
   }

   /// <summary>Gets the level help topic.</summary>
   override protected int LevelHelpContext
   {
      get{return 25844;}
   }

   /// <summary>Gets the slope help topic.</summary>
   override protected int SlopeHelpContext
   {
      get{return 25845;}
   }
   
   /// <summary>Gets the delay help topic.</summary>
   override protected int DelayHelpContext
   {
      get{return 25846;}
   }
   
   /// <summary>Gets the holdoff help topic.</summary>
   override protected int HoldoffHelpContext
   {
      get{return 25847;}
   }
   
   /// <summary>Gets the holdoff type help topic.</summary>
   override protected int HoldoffTypeHelpContext
   {
      get{return 25848;}
   }

}
}
