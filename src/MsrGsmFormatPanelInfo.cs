using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Soft panel for measurement setup and control
	/// </summary>
	public class MsrGsmFormatPanelInfo : MsrFormatPanelInfoBase
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		public MsrGsmFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : this(dic, null)
        {
        }

		/// <summary>
		/// Constructor with arguments
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		/// <param name="constructorArgs">object array</param>
		public MsrGsmFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Same pattern as the other format panels, here bound to the GSM/EDGE parameter sets.
            Title = "GSM/EDGE";
            HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysGSM;

            // Setup Param Set related stuff - associate param set name and param set Parameter
            ParamSetDicNames = MsrKeyStrings.GsmParamSet;
            _selectParamSetParam = dic.SafeGet<IIntParameter>(MeasParamNames.SelectParamSetGsm);
            BindParamSetName();

			// Create keys	
			_selectKey = SoftKeyInfoFactory.CreateInstance(_selectKey);
			_nameKey = SoftKeyInfoFactory.CreateInstance(_nameKey);
			_formatParameterList = SoftKeyInfoFactory.CreateInstance(_formatParameterList);
            
			InitKey(_selectKey, SAHelpIds.LteMeasSetupSoftkeysGSMSelectGSM);
            InitKey(_nameKey, SAHelpIds.LteMeasSetupSoftkeysGSMName);
            InitKey(_formatParameterList, SAHelpIds.LteMeasSetupSoftkeysGSMFormatParameterList);

            // setup keys
            SetSelectParamSetKey("Select GSM");
            SetParamSetNameKey();
            SetFormatParamListKey();
            // Keys are added in this order: select, name, then parameter list.
            Add(_selectKey);
            Add(_nameKey);
            Add(_formatParameterList);

			// ByConfigMeasFromParamList is an instant measurement.  We need to show the measurement when re-entering the panel.
			// Since OneOfN keys don't know one is selected when the panel is re-entered, we need to force that here.
			ActiveContext = new EventHandler(OnActiveContext);

			// Add extra event handling for Select button changes.
			AddEventInfo(_selectParamSetParam, new EventHandler(OnActiveContext), "AfterValueChanged", true);
		}

		/// <summary>
		/// Need to override the behavior from the base class so that it triggers the appropriate measurement
		/// button (using the SelectedFOrmatAndPSet IEnumParameter) instead of just Show the parameter View.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="args">event arg</param>
		protected override void FormatParameterList_Click(object sender, EventArgs args)
		{
			// The name must match the dictionary entry exactly, including the "FOrmat" spelling.
			IEnumParameter paramset = _dataDictionary.SafeGet<IEnumParameter>("SelectedFOrmatAndPset");
			// GSM parameter sets 1 to 3 map to the older bandwidth set, the 2013 set and the 2013
			// burst set; other values only raise a debug assert.
			switch(_selectParamSetParam.Value)
			{
				case 1:
					paramset.Value = MsrRadioFormatAndPSet.eGsmEdgeOldBwGsm;
					break;
				case 2:
					paramset.Value = MsrRadioFormatAndPSet.eGsmEdge2013BwGsm;
					break;
				case 3:
					paramset.Value = MsrRadioFormatAndPSet.eGsmEdge2013BurstBwGsm;
					break;
				default:
					AssertUtil.DebugAssert("Unsupported ParamSet:" + _selectParamSetParam.Value);
					break;                    
			}
			// Make sure view is visible
			IBooleanParameter viewVisible = _dataDictionary.SafeGet<IBooleanParameter>("ParameterViewVisible");
			viewVisible.Value = true;
        }        
    }
}
