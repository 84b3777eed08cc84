/*
 * Reworks the ACPR view softpanel by taking out the bar graph key and putting two spawning branch
 * keys, "Power Results" and "Carrier Info", ahead of it. Each key opens its own subpanel. The two
 * keys are grouped as a one-of-N set bound to the "MsrAcprViewSelection" parameter, and the bar
 * graph key is re-added after two blank keys. The bracketed supplemental texts are built once from
 * the current parameter values during initialization, and nothing in this class refreshes them
 * later.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Core;

namespace Agilent.SA.Measurements.Acpr 
{
   /// <summary>
   /// The PanelInfo defines the soft keys on the "view" softpanel
   /// </summary>
	public class MsrAcprViewSoftPanelInfo : AcprViewDisplayPanelInfo
	{
 
      // Constructor to provide service for users who are not handed an meas object

      private IOneOfNSelectionBranchSoftKeyInfo _resultTraceViewKey;
      private IOneOfNSelectionBranchSoftKeyInfo _carrierInfoViewKey;
      
		
      public MsrAcprViewSoftPanelInfo(IDataDictionary dic)
         : this(dic, null)
      {}
   
      public MsrAcprViewSoftPanelInfo(IDataDictionary dic, object[] args) 
         : base(dic, args)
      {}
  
      protected override void InitializePanel()
      {
         base.InitializePanel();
         // Removed here so it can be re-added at the end, after the two new keys and the blank
         // keys.
         Remove(_barGraph);
     
      
         _resultTraceViewKey = SoftKeyInfoFactory.CreateInstance(_resultTraceViewKey);
         _carrierInfoViewKey = SoftKeyInfoFactory.CreateInstance(_carrierInfoViewKey);
         IEnumParameter powerResultEnumParm = _dataDictionary.SafeGet<IEnumParameter>("MsrPowerResultSelection");
         
         _resultTraceViewKey.LabelText1 = "Power Results" ;
         // The enum parameter's raw value is cast to PowerResultsSelection, so its GUI name can be
         // shown in brackets, such as "[name]".
         _resultTraceViewKey.SupplementalText = "[" + EnumUtils.GetGuiName((PowerResultsSelection)powerResultEnumParm.Value, null) + "]" ;
         _resultTraceViewKey.ButtonStyle = BranchStyle.Spawn;
         _resultTraceViewKey.Name = _resultTraceViewKey.ToString();
         // ButtonData ties this key to a ViewSelection value, which the one-of-N binding below
         // uses to decide which key is the selected one.
         _resultTraceViewKey.ButtonData = ViewSelection.PowerResults;
         _resultTraceViewKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrAcprPowerResultsSoftPanelInfo));
         _resultTraceViewKey.HelpContext = 7071;
    
         Add(_resultTraceViewKey);
      
         IEnumParameter carrierInfoEnumParm = _dataDictionary.SafeGet<IEnumParameter>("MsrCarrierFreqType");
         _carrierInfoViewKey.LabelText1 = "Carrier Info" ;
         // The carrier frequency type value is concatenated as-is, without a GUI-name lookup, so
         // its default string form is what appears.
         _carrierInfoViewKey.SupplementalText = "[Freq: " + carrierInfoEnumParm.Value + "]" ;
         _carrierInfoViewKey.ButtonStyle = BranchStyle.Spawn;
         _carrierInfoViewKey.Name = _carrierInfoViewKey.ToString();
         _carrierInfoViewKey.ButtonData = ViewSelection.CarrierInfo;
         _carrierInfoViewKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrCarrierInfoSoftPanelInfo), new object[] {7079, 7094});
         _carrierInfoViewKey.HelpContext = 7079;

         Add(_carrierInfoViewKey);
         
      
         // Add a oneOfN list for the selectable choice.  We don't care which softkey gets
         // highlighted on changes so don't need event handlers.
         OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_resultTraceViewKey, _carrierInfoViewKey});
         // Binding the list to this parameter makes the highlighted key follow the parameter's
         // value, with no change handlers needed.
         infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("MsrAcprViewSelection");

         OneOfNInfoListCollection.Add(infoList);
      

         // The two blank keys push the re-added bar graph key two slots past the carrier info key.
         AddBlankKey();
         AddBlankKey();
         Add(_barGraph);
      }
   }

}
