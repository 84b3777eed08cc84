/*
 * Builds and maintains the PvT Region/Limits soft-key menu, whose keys edit the time window and
 * the upper and lower absolute and relative limits of one selected region. InitParams reads the
 * radio device to pick a BS or MS set of parameter arrays from the data dictionary, then keeps the
 * element of each array at the selected region's index. AddKeys creates the keys once, over three
 * pages that each begin with the same region key. The keys receive their parameters only later,
 * when the panel is activated or when a region state or time value changes. Each such refresh
 * unsubscribes from the old parameters, rebinds, resubscribes, points the keys at the new
 * parameters, and then rewrites the readbacks and the active function.
 */
using System;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.FrameworkCore;
using Agilent.SA.Logging;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Sa.Presentation;
using Agilent.Sa.Presentation.ModelView;
using Agilent.Sa.Presentation.ArgView;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Types;
using Agilent.SA.DisplayUtil;
using Agilent.SA.Signal;
using Agilent.SA.MeasAlgorithms;
using Agilent.SA.MathUtils;
using Agilent.SA.Graph.Shared;

namespace Agilent.SA.Measurements.PvT
{
   /// <summary>
   /// RegionLimitsPanelInfo represents the soft panel info (menu) for the PvT region and limit settings
   /// </summary>
   public class RegionLimitsPanelInfo : SoftPanelInfo
   {

      /// <summary>
      /// Branch key that opens the region chooser; its readback shows the selected region's letter,
      /// and the same object is added to all three pages.
      /// </summary>
      private IOneOfNBranchSoftKeyInfo m_RegionSelect_Btn;

      /// <summary>
      /// Dual-function key whose boolean side is bound to the selected region's enable state and
      /// whose value side is bound to the region's start time.
      /// </summary>
      private IActiveFunctionSoftKeyInfo m_StartTime_Btn;

      private IActiveFunctionSoftKeyInfo m_StopTime_Btn;

      /// <summary>
      /// Value-only key for the selected region's upper absolute start limit; the other limit keys
      /// follow the same pattern, and each Stop key also carries an Auto/Man boolean.
      /// </summary>
      protected IActiveFunctionSoftKeyInfo m_UpperAbsStart_Btn;

      protected IActiveFunctionSoftKeyInfo m_UpperAbsStop_Btn;
      protected IActiveFunctionSoftKeyInfo m_UpperRelStart_Btn;
      protected IActiveFunctionSoftKeyInfo m_UpperRelStop_Btn;
      /// <summary>
      /// Branch key for the upper fail condition; its readback text is written by
      /// DoUpdateFailCondition.
      /// </summary>
      protected IOneOfNBranchSoftKeyInfo m_UpperFailCondition_Btn;
      protected IActiveFunctionSoftKeyInfo m_LowerAbsStart_Btn;
      protected IActiveFunctionSoftKeyInfo m_LowerAbsStop_Btn;
      protected IActiveFunctionSoftKeyInfo m_LowerRelStart_Btn;
      protected IActiveFunctionSoftKeyInfo m_LowerRelStop_Btn;
      protected IOneOfNBranchSoftKeyInfo m_LowerFailCondition_Btn;



      /// <summary>
      /// Decides which set of parameter arrays, BS or MS, InitParams binds to.
      /// </summary>
      private IEnumParameter<RadioDevice> m_RadioDevice;

      /// <summary>
      /// Selected region; its numeric value is used as the index into every per-region array.
      /// </summary>
      private IEnumParameter m_RegionSelection;
      /// <summary> Region x enabled/disabled state. </summary>
      
      private IBooleanParameter m_SelectedRegionState;
      /// <summary>
      /// Start and stop time of the selected region, replaced with new objects whenever InitParams
      /// runs.
      /// </summary>
      private ITimeParameter m_SelectedStartTime;
      private ITimeParameter m_SelectedStopTime;


      /// <summary>
      /// Limit parameters taken from the arrays at the selected index; they are replaced rather
      /// than updated when the region or device changes, so the keys must be re-pointed after every
      /// InitParams.
      /// </summary>
      protected IAmplitudeParameter m_UpperAbsStart;
      
      /// <summary>
      /// Auto flag for the upper absolute stop limit; while it is true, DoUpdateActiveFunction
      /// never makes the matching stop key the active function.
      /// </summary>
      protected IBooleanParameter m_UpperAbsStopAuto;
      
      protected IAmplitudeParameter m_UpperAbsStop;

      protected IRelativeAmplitudeParameter m_UpperRelStart;
      
      protected IBooleanParameter m_UpperRelStopAuto;
      
      protected IRelativeAmplitudeParameter m_UpperRelStop;
      /// <summary> 
      /// Enumerated selection for FailCondition between Absolute,
      /// Relative, Abs AND Rel, and Abs OR Rel.  
      /// </summary>   
      protected IEnumParameter m_UpperFailCondition;

      /// <summary>
      /// Lower-limit counterparts of the upper fields, bound, wired and shown the same way.
      /// </summary>
      protected IAmplitudeParameter m_lowerAbsStart;

      protected IBooleanParameter m_lowerAbsStopAuto;

      protected IAmplitudeParameter m_lowerAbsStop;

      protected IRelativeAmplitudeParameter m_lowerRelStart;

      protected IBooleanParameter m_lowerRelStopAuto;

      protected IRelativeAmplitudeParameter m_lowerRelStop;
      /// <summary> 
      /// Enumerated selection for FailCondition between Absolute,
      /// Relative, Abs AND Rel, and Abs OR Rel.  
      /// </summary>   
      protected IEnumParameter m_lowerFailCondition;
     






      /// <summary>
      /// Binds the current parameters, builds the keys and installs the activation handler; the
      /// keys get their parameters only when OnActiveContext or DoUpdatePanel runs.
      /// </summary>
      public RegionLimitsPanelInfo(IDataDictionary data)
         : base(data)
      {
         // InitParams runs first so the fields are bound before anything reads them; AddKeys only
         // creates, labels and places keys.
         InitParams();
         AddKeys();

         // Each activation of the panel runs OnActiveContext, which rebinds and refreshes
         // everything.
         this.ActiveContext = new EventHandler((sender, e) => OnActiveContext(sender, e));
      }

      /// <summary>
      /// No code in this class listens to the radio device or the region selection, so re-running
      /// InitParams on activation is how a device or region changed elsewhere reaches this panel.
      /// </summary>
      private void OnActiveContext(object sender, EventArgs e)
      {
         // Disconnecting must happen while the fields still hold the old parameter objects; doing
         // it after InitParams would unsubscribe from the new ones and leave the old ones calling
         // into this panel.
         DisconnectEvents();
         InitParams();
         ConnectEvents();

         // Refreshes the region key's readback letter from the region selection that was just
         // read.
         DoUpdateRegionSelection();
         // The Start Time key's On/Off side is the region enable state, so toggling it changes
         // whether the selected region is enabled.
         m_StartTime_Btn.SelectedBooleanParameter = m_SelectedRegionState;
         m_StartTime_Btn.SelectedDataParameter = m_SelectedStartTime;
         m_StopTime_Btn.SelectedDataParameter = m_SelectedStopTime;

         // Each Stop key pairs its Auto/Man boolean with its limit value; Start keys carry a value
         // only.
         m_UpperAbsStart_Btn.SelectedDataParameter = m_UpperAbsStart;
         m_UpperAbsStop_Btn.SelectedBooleanParameter = m_UpperAbsStopAuto;
         m_UpperAbsStop_Btn.SelectedDataParameter = m_UpperAbsStop;
         m_UpperRelStart_Btn.SelectedDataParameter = m_UpperRelStart;
         m_UpperRelStop_Btn.SelectedBooleanParameter = m_UpperRelStopAuto;
         m_UpperRelStop_Btn.SelectedDataParameter = m_UpperRelStop;

         m_LowerAbsStart_Btn.SelectedDataParameter = m_lowerAbsStart;
         m_LowerAbsStop_Btn.SelectedBooleanParameter = m_lowerAbsStopAuto;
         m_LowerAbsStop_Btn.SelectedDataParameter = m_lowerAbsStop;
         m_LowerRelStart_Btn.SelectedDataParameter = m_lowerRelStart;
         m_LowerRelStop_Btn.SelectedBooleanParameter = m_lowerRelStopAuto;
         m_LowerRelStop_Btn.SelectedDataParameter = m_lowerRelStop;

         // Readbacks and the active function come last because DoUpdateActiveFunction reads the
         // booleans just assigned to the keys; DoUpdateFailCondition does not use its sender or
         // event arguments, so null is accepted.
         DoUpdateFailCondition(this, null);
         DoUpdateActiveFunction(this, EventArgs.Empty);
      }


      /// <summary>
      /// Connect to events.
      /// <remarks> 
      /// These events allow updating the UI (or even proceeding) when a user, COM program or IConfigure command
      /// changes the underlying data parameters.
      /// </remarks>
      /// </summary>
      protected override void ConnectEvents()
      {
         // Changes to the region enable state or either time trigger a full DoUpdatePanel, which
         // rebinds every parameter, not only a readback.
         var doUpdatePanelHandler = new EventHandler(DoUpdatePanel);
         m_SelectedRegionState.AfterValueChanged += doUpdatePanelHandler;
         m_SelectedStartTime.AfterValueChanged += doUpdatePanelHandler;
         m_SelectedStopTime.AfterValueChanged += doUpdatePanelHandler;

         // Changes to any limit value or Auto flag only re-evaluate which key is the active
         // function.
         var doUpdateActiveFunctionHandler = new EventHandler(DoUpdateActiveFunction);
         m_UpperAbsStart.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_UpperAbsStopAuto.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_UpperAbsStop.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_UpperRelStart.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_UpperRelStopAuto.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_UpperRelStop.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerAbsStart.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerAbsStopAuto.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerAbsStop.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerRelStart.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerRelStopAuto.AfterValueChanged += doUpdateActiveFunctionHandler;
         m_lowerRelStop.AfterValueChanged += doUpdateActiveFunctionHandler;


         // Both fail conditions share one handler, which rewrites both readbacks whichever of the
         // two changed.
         var doUpdateFailConditionHandler = new EventHandler(DoUpdateFailCondition);
         m_UpperFailCondition.AfterValueChanged += doUpdateFailConditionHandler;
         m_lowerFailCondition.AfterValueChanged += doUpdateFailConditionHandler;

         base.ConnectEvents();
      }


      /// <summary>
      /// Disconnect wants to tie up any references
      /// </summary>
      protected override void DisconnectEvents()
      {
         // Fresh delegate instances still remove the earlier subscriptions because delegate
         // equality compares target and method; this list must mirror ConnectEvents exactly, or
         // handlers stay attached to old parameters.
         var doUpdatePanelHandler = new EventHandler(DoUpdatePanel);
         m_SelectedRegionState.AfterValueChanged -= doUpdatePanelHandler;
         m_SelectedStartTime.AfterValueChanged -= doUpdatePanelHandler;
         m_SelectedStopTime.AfterValueChanged -= doUpdatePanelHandler;

         var doUpdateActiveFunctionHandler = new EventHandler(DoUpdateActiveFunction);
         m_UpperAbsStart.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_UpperAbsStopAuto.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_UpperAbsStop.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_UpperRelStart.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_UpperRelStopAuto.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_UpperRelStop.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerAbsStart.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerAbsStopAuto.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerAbsStop.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerRelStart.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerRelStopAuto.AfterValueChanged -= doUpdateActiveFunctionHandler;
         m_lowerRelStop.AfterValueChanged -= doUpdateActiveFunctionHandler;

         var doUpdateFailConditionHandler = new EventHandler(DoUpdateFailCondition);
         m_UpperFailCondition.AfterValueChanged -= doUpdateFailConditionHandler;
         m_lowerFailCondition.AfterValueChanged -= doUpdateFailConditionHandler;

         base.DisconnectEvents();
      }

      #region Initialization
      /// <summary>
      /// Rebinds every per-region field: first the device and region selectors, then the arrays for
      /// that device, then the single element of each array at the region index.
      /// </summary>
      private void InitParams()
      {
         // Bound again on each call, so the device switch below always sees the current value.
         m_RadioDevice = DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;

         m_RegionSelection = DicUtil.SafeBind(_dataDictionary, "PvT_RegionSelection", typeof(IEnumParameter)) as IEnumParameter;

         // All arrays start null and only the BS and MS cases fill them, so the indexing further
         // down requires the device to be one of those two.
         IBooleanParameterArray regionStateArray = null;
         ITimeParameterArray startTimeArray = null;
         ITimeParameterArray stopTimeArray = null;
         IAmplitudeParameterArray upperAbsStartArray = null;
         IBooleanParameterArray upperAbsStopAutoArray = null;
         IAmplitudeParameterArray upperAbsStopArray = null;
         IRelativeAmplitudeParameterArray upperRelStartArray = null;
         IBooleanParameterArray upperRelStopAutoArray = null;
         IRelativeAmplitudeParameterArray upperRelStopArray = null;
         IEnumParameterArray upperFailConditionArray = null;
         IAmplitudeParameterArray lowerAbsStartArray = null;
         IBooleanParameterArray lowerAbsStopAutoArray = null;
         IAmplitudeParameterArray lowerAbsStopArray = null;
         IRelativeAmplitudeParameterArray lowerRelStartArray = null;
         IBooleanParameterArray lowerRelStopAutoArray = null;
         IRelativeAmplitudeParameterArray lowerRelStopArray = null;
         IEnumParameterArray lowerFailConditionArray = null;
         

         // Both cases bind the same seventeen array kinds, differing only in the _BS or _MS suffix
         // of the dictionary names.
         switch (m_RadioDevice.Value)
         {
            case RadioDevice.BS:
               regionStateArray = DicUtil.SafeBind(_dataDictionary, "PvT_RegionStateArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               startTimeArray = DicUtil.SafeBind(_dataDictionary, "PvT_StartTimeArray_BS", typeof(ITimeParameterArray)) as ITimeParameterArray;
               stopTimeArray = DicUtil.SafeBind(_dataDictionary, "PvT_StopTimeArray_BS", typeof(ITimeParameterArray)) as ITimeParameterArray;
               upperAbsStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStartArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               upperAbsStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               upperAbsStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStopArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               upperRelStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStartArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               upperRelStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               upperRelStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStopArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               upperFailConditionArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray;
               lowerAbsStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStartArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               lowerAbsStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               lowerAbsStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStopArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               lowerRelStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStartArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               lowerRelStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               lowerRelStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStopArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               lowerFailConditionArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray;
               break;

            case RadioDevice.MS:
               regionStateArray = DicUtil.SafeBind(_dataDictionary, "PvT_RegionStateArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               startTimeArray = DicUtil.SafeBind(_dataDictionary, "PvT_StartTimeArray_MS", typeof(ITimeParameterArray)) as ITimeParameterArray;
               stopTimeArray = DicUtil.SafeBind(_dataDictionary, "PvT_StopTimeArray_MS", typeof(ITimeParameterArray)) as ITimeParameterArray;
               upperAbsStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStartArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               upperAbsStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               upperAbsStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperAbsStopArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               upperRelStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStartArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               upperRelStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               upperRelStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperRelStopArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               upperFailConditionArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray;
               lowerAbsStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStartArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               lowerAbsStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               lowerAbsStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerAbsStopArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray;
               lowerRelStartArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStartArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               lowerRelStopAutoArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
               lowerRelStopArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerRelStopArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
               lowerFailConditionArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray;
               break;
         }
         
         // The region value is cast straight to an index, so each array must hold an element at
         // the position of every region value.
         int selectedRegion = (int)m_RegionSelection.Value;

         // From here on the panel works only with these single elements; the arrays are locals and
         // go out of scope when the method returns.
         m_SelectedRegionState = regionStateArray[selectedRegion];
         m_SelectedStartTime = startTimeArray[selectedRegion];
         m_SelectedStopTime = stopTimeArray[selectedRegion];
         m_UpperAbsStart = upperAbsStartArray[selectedRegion];
         m_UpperAbsStopAuto = upperAbsStopAutoArray[selectedRegion];
         m_UpperAbsStop = upperAbsStopArray[selectedRegion];
         m_UpperRelStart = upperRelStartArray[selectedRegion];
         m_UpperRelStopAuto = upperRelStopAutoArray[selectedRegion];
         m_UpperRelStop = upperRelStopArray[selectedRegion];
         m_UpperFailCondition = upperFailConditionArray[selectedRegion];
         m_lowerAbsStart = lowerAbsStartArray[selectedRegion];
         m_lowerAbsStopAuto = lowerAbsStopAutoArray[selectedRegion];
         m_lowerAbsStop = lowerAbsStopArray[selectedRegion];
         m_lowerRelStart = lowerRelStartArray[selectedRegion];
         m_lowerRelStopAuto = lowerRelStopAutoArray[selectedRegion];
         m_lowerRelStop = lowerRelStopArray[selectedRegion];
         m_lowerFailCondition = lowerFailConditionArray[selectedRegion];
         
      }

      /// <summary>
      /// Used to synchronize data dependent components of the User Interface panel with the instrument firmware.
      /// First re-fetches all the data parameter objects by calling InitParams().
      /// Calls updates to all UI element to update their state.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DoUpdatePanel(object sender, EventArgs e)
      {
         // Runs inside the AfterValueChanged event of the region state or a time parameter, and
         // follows the same disconnect, rebind, reconnect order as OnActiveContext for the same
         // reason.
         DisconnectEvents();
         InitParams();
         ConnectEvents();

         // The rest repeats OnActiveContext step for step, so a change to one sequence has to be
         // mirrored in the other.
         DoUpdateRegionSelection();
         m_StartTime_Btn.SelectedBooleanParameter = m_SelectedRegionState;
         m_StartTime_Btn.SelectedDataParameter = m_SelectedStartTime;
         m_StopTime_Btn.SelectedDataParameter = m_SelectedStopTime;
                  
         m_UpperAbsStart_Btn.SelectedDataParameter = m_UpperAbsStart;
         m_UpperAbsStop_Btn.SelectedBooleanParameter = m_UpperAbsStopAuto;
         m_UpperAbsStop_Btn.SelectedDataParameter = m_UpperAbsStop;
         m_UpperRelStart_Btn.SelectedDataParameter = m_UpperRelStart;
         m_UpperRelStop_Btn.SelectedBooleanParameter = m_UpperRelStopAuto;
         m_UpperRelStop_Btn.SelectedDataParameter = m_UpperRelStop;

         m_LowerAbsStart_Btn.SelectedDataParameter = m_lowerAbsStart;
         m_LowerAbsStop_Btn.SelectedBooleanParameter = m_lowerAbsStopAuto;
         m_LowerAbsStop_Btn.SelectedDataParameter = m_lowerAbsStop;
         m_LowerRelStart_Btn.SelectedDataParameter = m_lowerRelStart;
         m_LowerRelStop_Btn.SelectedBooleanParameter = m_lowerRelStopAuto;
         m_LowerRelStop_Btn.SelectedDataParameter = m_lowerRelStop;
         
         // Must follow the key assignments above, since DoUpdateActiveFunction reads each key's
         // SelectedBooleanParameter.
         DoUpdateFailCondition(this, EventArgs.Empty);
         DoUpdateActiveFunction(this, EventArgs.Empty);
      }

      #endregion
      /// <summary>
      /// Writes the selected region's letter into the region key's readback; a region value outside
      /// A to L leaves the readback empty.
      /// </summary>
      private void DoUpdateRegionSelection()
      {
         string text = "";
         switch ((PvTRegion)m_RegionSelection.Value)
         {
            case PvTRegion.A:
               text = "A";
               break;

            case PvTRegion.B:
               text = "B";
               break;

            case PvTRegion.C:
               text = "C";
               break;

            case PvTRegion.D:
               text = "D";
               break;

            case PvTRegion.E:
               text = "E";
               break;

            case PvTRegion.F:
               text = "F";
               break;

            case PvTRegion.G:
               text = "G";
               break;

            case PvTRegion.H:
               text = "H";
               break;

            case PvTRegion.I:
               text = "I";
               break;

            case PvTRegion.J:
               text = "J";
               break;

            case PvTRegion.K:
               text = "K";
               break;

            case PvTRegion.L:
               text = "L";
               break;
         }

         m_RegionSelect_Btn.Readback1 = text;
      }

      /// <summary>
      /// Creates the keys once and lays them out on three pages, setting labels, styles, help
      /// contexts and branch targets but no parameters, which OnActiveContext and DoUpdatePanel
      /// assign later.
      /// </summary>
      private void AddKeys()
      {
         Title = "Region/Limits";
         HelpContext = 20768;

         m_RegionSelect_Btn = SoftKeyInfoFactory.CreateInstance(m_RegionSelect_Btn);
         m_RegionSelect_Btn.Name = "m_RegionSelect_Btn";
         // The readback starts empty and is filled by DoUpdateRegionSelection once parameters are
         // bound.
         m_RegionSelect_Btn.ButtonStyle = OneOfNBranchStyle.BranchPeek;
         m_RegionSelect_Btn.LabelText1 = "Region";
         m_RegionSelect_Btn.HelpContext = 20726;
         // Pressing the key branches to the RegionPanelInfo menu.
         m_RegionSelect_Btn.BranchContext = new SoftPanelActivationInfo(typeof(RegionPanelInfo));
         m_RegionSelect_Btn.Readback1 = "";
         Add(m_RegionSelect_Btn);


         m_StartTime_Btn = SoftKeyInfoFactory.CreateInstance(m_StartTime_Btn);
         m_StartTime_Btn.Name = "m_StartTime_Btn";
         // DualFunctionOn pairs the start time value with the On/Off boolean assigned in
         // OnActiveContext, which is the region enable state.
         m_StartTime_Btn.ButtonStyle = ActiveFunctionStyle.DualFunctionOn;
         m_StartTime_Btn.LabelText1 = "Start Time";
         m_StartTime_Btn.BinaryLeftText = "On";
         m_StartTime_Btn.BinaryRightText = "Off";
         m_StartTime_Btn.HelpContext = 20727;
         Add(m_StartTime_Btn);

         // Stop time has no boolean side, so it is a SingleFunction key.
         m_StopTime_Btn = SoftKeyInfoFactory.CreateInstance(m_StopTime_Btn);
         m_StopTime_Btn.Name = "m_StopTime_Btn";
         m_StopTime_Btn.ButtonStyle = ActiveFunctionStyle.SingleFunction;
         m_StopTime_Btn.LabelText1 = "Stop Time";
         m_StopTime_Btn.HelpContext = 20728;
         Add(m_StopTime_Btn);


         // Three blank keys pad the first page after its three real keys.
         AddBlankKey();
         AddBlankKey();

         AddBlankKey();

         // The second page holds the upper limits and begins by adding the same region key object
         // again, so the region stays selectable from every page.
         AddPageBreak();

         //--------------

         Add(m_RegionSelect_Btn);

         m_UpperAbsStart_Btn = SoftKeyInfoFactory.CreateInstance(m_UpperAbsStart_Btn);
         m_UpperAbsStart_Btn.Name = "m_UpperAbsStart_Btn";
         m_UpperAbsStart_Btn.ButtonStyle = ActiveFunctionStyle.SingleFunction;
         m_UpperAbsStart_Btn.LabelText1 = "Upper Abs Start";
         m_UpperAbsStart_Btn.HelpContext = 20729;
         Add(m_UpperAbsStart_Btn);

         m_UpperAbsStop_Btn = SoftKeyInfoFactory.CreateInstance(m_UpperAbsStop_Btn);
         m_UpperAbsStop_Btn.Name = "m_UpperAbsStop_Btn";
         // DualFunctionAlternate with Auto/Man labels; its boolean is the Auto flag, and
         // DoUpdateActiveFunction treats the key as a candidate only while that flag is false.
         m_UpperAbsStop_Btn.ButtonStyle = ActiveFunctionStyle.DualFunctionAlternate;
         m_UpperAbsStop_Btn.LabelText1 = "Upper Abs Stop";
         m_UpperAbsStop_Btn.HelpContext = 20730;
         m_UpperAbsStop_Btn.BinaryLeftText = "Auto";
         m_UpperAbsStop_Btn.BinaryRightText = "Man";
         Add(m_UpperAbsStop_Btn);


         m_UpperRelStart_Btn = SoftKeyInfoFactory.CreateInstance(m_UpperRelStart_Btn);
         m_UpperRelStart_Btn.Name = "m_UpperRelStart_Btn";
         m_UpperRelStart_Btn.ButtonStyle = ActiveFunctionStyle.SingleFunction;
         m_UpperRelStart_Btn.LabelText1 = "Upper Rel Start";
         m_UpperRelStart_Btn.HelpContext = 20731;
         Add(m_UpperRelStart_Btn);

         m_UpperRelStop_Btn = SoftKeyInfoFactory.CreateInstance(m_UpperRelStop_Btn);
         m_UpperRelStop_Btn.Name = "m_UpperRelStop_Btn";
         m_UpperRelStop_Btn.ButtonStyle = ActiveFunctionStyle.DualFunctionAlternate;
         m_UpperRelStop_Btn.LabelText1 = "Upper Rel Stop";
         m_UpperRelStop_Btn.HelpContext = 20732;
         m_UpperRelStop_Btn.BinaryLeftText = "Auto";
         m_UpperRelStop_Btn.BinaryRightText = "Man";
         Add(m_UpperRelStop_Btn);

         m_UpperFailCondition_Btn = SoftKeyInfoFactory.CreateInstance(m_UpperFailCondition_Btn);
         m_UpperFailCondition_Btn.Name = "m_UpperFailCondition_Btn";
         m_UpperFailCondition_Btn.ButtonStyle = OneOfNBranchStyle.Branch;
         m_UpperFailCondition_Btn.LabelText1 = "Upper Fail";
         m_UpperFailCondition_Btn.LabelText2 = "Mask";
         m_UpperFailCondition_Btn.HelpContext = 20733;
         // Branches to UpperFailConditionPanelInfo; the readback shows the text chosen in
         // DoUpdateFailCondition.
         m_UpperFailCondition_Btn.BranchContext = new SoftPanelActivationInfo(typeof(UpperFailConditionPanelInfo));
         Add(m_UpperFailCondition_Btn);

         // The third page again starts with the region key, then repeats the upper layout for the
         // lower limits.
         AddPageBreak();
      //--------------
      
         Add(m_RegionSelect_Btn);

         m_LowerAbsStart_Btn = SoftKeyInfoFactory.CreateInstance(m_LowerAbsStart_Btn);
         m_LowerAbsStart_Btn.Name = "m_LowerAbsStart_Btn";
         m_LowerAbsStart_Btn.ButtonStyle = ActiveFunctionStyle.SingleFunction;
         m_LowerAbsStart_Btn.LabelText1 = "Lower Abs Start";
         m_LowerAbsStart_Btn.HelpContext = 20734;
         Add(m_LowerAbsStart_Btn);

         m_LowerAbsStop_Btn = SoftKeyInfoFactory.CreateInstance(m_LowerAbsStop_Btn);
         m_LowerAbsStop_Btn.Name = "m_LowerAbsStop_Btn";
         m_LowerAbsStop_Btn.ButtonStyle = ActiveFunctionStyle.DualFunctionAlternate;
         m_LowerAbsStop_Btn.LabelText1 = "Lower Abs Stop";
         m_LowerAbsStop_Btn.HelpContext = 20735;
         m_LowerAbsStop_Btn.BinaryLeftText = "Auto";
         m_LowerAbsStop_Btn.BinaryRightText = "Man";
         Add(m_LowerAbsStop_Btn);


         m_LowerRelStart_Btn = SoftKeyInfoFactory.CreateInstance(m_LowerRelStart_Btn);
         m_LowerRelStart_Btn.Name = "m_LowerRelStart_Btn";
         m_LowerRelStart_Btn.ButtonStyle = ActiveFunctionStyle.SingleFunction;
         m_LowerRelStart_Btn.LabelText1 = "Lower Rel Start";
         m_LowerRelStart_Btn.HelpContext = 20736;
         Add(m_LowerRelStart_Btn);

         m_LowerRelStop_Btn = SoftKeyInfoFactory.CreateInstance(m_LowerRelStop_Btn);
         m_LowerRelStop_Btn.Name = "m_LowerRelStart_Btn";
         m_LowerRelStop_Btn.ButtonStyle = ActiveFunctionStyle.DualFunctionAlternate;
         m_LowerRelStop_Btn.LabelText1 = "Lower Rel Stop";
         m_LowerRelStop_Btn.HelpContext = 20737;
         m_LowerRelStop_Btn.BinaryLeftText = "Auto";
         m_LowerRelStop_Btn.BinaryRightText = "Man";
         Add(m_LowerRelStop_Btn);

         // Lower fail condition, branching to LowerFailConditionPanelInfo and read back together
         // with the upper one.
         m_LowerFailCondition_Btn = SoftKeyInfoFactory.CreateInstance(m_LowerFailCondition_Btn);
         m_LowerFailCondition_Btn.Name = "m_LowerFailCondition_Btn";
         m_LowerFailCondition_Btn.ButtonStyle = OneOfNBranchStyle.Branch;
         m_LowerFailCondition_Btn.LabelText1 = "Lower Fail";
         m_LowerFailCondition_Btn.LabelText2 = "Mask";
         m_LowerFailCondition_Btn.HelpContext = 20738;
         m_LowerFailCondition_Btn.BranchContext = new SoftPanelActivationInfo(typeof(LowerFailConditionPanelInfo));
         Add(m_LowerFailCondition_Btn);

      }

      /// <summary>
      /// Picks the active function in three groups, time, upper and lower, each an if/else chain
      /// that takes its first qualifying key in page order; later groups overwrite earlier ones,
      /// and if no key qualifies the active function is left unchanged.
      /// </summary>
      private void DoUpdateActiveFunction(object sender, EventArgs e)
      {

         //Time
         IBooleanParameter startTimeOn = m_StartTime_Btn.SelectedBooleanParameter;
         // Start Time qualifies only when its key state is On and the region enable boolean is
         // true; only otherwise is Stop Time checked.
         if (m_StartTime_Btn.KeyState == SoftKeyStates.On && startTimeOn.Value)
         {
            ActiveFunction = m_StartTime_Btn;
         }
         else if (m_StopTime_Btn.KeyState == SoftKeyStates.On)
         {
            ActiveFunction = m_StopTime_Btn;
         }


         //Upper
         IBooleanParameter upperAbsStop = m_UpperAbsStop_Btn.SelectedBooleanParameter;
         // Stop keys qualify only in manual mode, that is when their Auto boolean is false.
         IBooleanParameter upperRelStop = m_UpperRelStop_Btn.SelectedBooleanParameter;
         // Example: with Upper Abs Start On, the upper chain picks it and stops; if Lower Rel Stop
         // is also On with Auto false, the lower chain then replaces it, so the lower key ends up
         // active.
         if (m_UpperAbsStart_Btn.KeyState == SoftKeyStates.On)
         {
            ActiveFunction = m_UpperAbsStart_Btn;
         }
         else if (m_UpperAbsStop_Btn.KeyState == SoftKeyStates.On && (upperAbsStop.Value == false))
         {
            ActiveFunction = m_UpperAbsStop_Btn;
         }
         else if (m_UpperRelStart_Btn.KeyState == SoftKeyStates.On)
         {
            ActiveFunction = m_UpperRelStart_Btn;
         }
         else if (m_UpperRelStop_Btn.KeyState == SoftKeyStates.On && (upperRelStop.Value == false))
         {
            ActiveFunction = m_UpperRelStop_Btn;
         }


         //Lower
         IBooleanParameter lowerAbsStop = m_LowerAbsStop_Btn.SelectedBooleanParameter;
         // Same rules as the upper chain; because this group runs last, any qualifying lower key
         // decides the final active function.
         IBooleanParameter lowerRelStop = m_LowerRelStop_Btn.SelectedBooleanParameter;
         if (m_LowerAbsStart_Btn.KeyState == SoftKeyStates.On)
         {
            ActiveFunction = m_LowerAbsStart_Btn;
         }
         else if (m_LowerAbsStop_Btn.KeyState == SoftKeyStates.On && (lowerAbsStop.Value == false))
         {
            ActiveFunction = m_LowerAbsStop_Btn;
         }
         else if (m_LowerRelStart_Btn.KeyState == SoftKeyStates.On)
         {
            ActiveFunction = m_LowerRelStart_Btn;
         }
         else if (m_LowerRelStop_Btn.KeyState == SoftKeyStates.On && (lowerRelStop.Value == false))
         {
            ActiveFunction = m_LowerRelStop_Btn;
         }

      }
      /// <summary>
      /// Maps each of the four fail-condition values to Absolute, Relative, Abs AND Rel or Abs OR
      /// Rel and writes it into the matching branch key's readback; the upper key is written first,
      /// then the lower one.
      /// </summary>
      private void DoUpdateFailCondition(object sender, EventArgs e)
      {
         // An upper value outside the four cases leaves the upper readback empty.
         string text = "";
         switch ((AbsRelAndOrType)m_UpperFailCondition.Value)
         {
            case AbsRelAndOrType.Absolute:
               text = "Absolute";
               break;
            case AbsRelAndOrType.Relative:
               text = "Relative";
               break;
            case AbsRelAndOrType.And:
               text = "Abs AND Rel";
               break;
            case AbsRelAndOrType.Or:
               text = "Abs OR Rel";
               break;
         }

         m_UpperFailCondition_Btn.Readback1 = text;

         switch ((AbsRelAndOrType)m_lowerFailCondition.Value)
         {
            case AbsRelAndOrType.Absolute:
               text = "Absolute";
               break;
            case AbsRelAndOrType.Relative:
               text = "Relative";
               break;
            case AbsRelAndOrType.And:
               text = "Abs AND Rel";
               break;
            case AbsRelAndOrType.Or:
               text = "Abs OR Rel";
               break;
         }

         m_LowerFailCondition_Btn.Readback1 = text;

      }
       
   }
}
