using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Soft panel for evdo
	/// </summary>
	public class MsrEvdoFormatPanelInfo : MsrFormatPanelInfoBase
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		public MsrEvdoFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : this(dic, null)
        {
        }

		/// <summary>
		/// Constructor with arguments
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		/// <param name="constructorArgs">array</param>
		public MsrEvdoFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Same pattern as the other format panels, here bound to the 1xEV-DO parameter sets.
            Title = "1xEV-DO";
            HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysEVDO;

            // Setup Param Set related stuff - associate param set name and param set Parameter
            ParamSetDicNames = MsrKeyStrings.EvdoParamSet;
            _selectParamSetParam = dic.SafeGet<IIntParameter>(MeasParamNames.SelectParamSetEvdo);
            BindParamSetName();

			// Create keys	
			_selectKey = SoftKeyInfoFactory.CreateInstance(_selectKey);
			_nameKey = SoftKeyInfoFactory.CreateInstance(_nameKey);
			_formatParameterList = SoftKeyInfoFactory.CreateInstance(_formatParameterList);
            
			InitKey(_selectKey, SAHelpIds.LteMeasSetupSoftkeysEVDOSelect1xEVDO);
            InitKey(_nameKey, SAHelpIds.LteMeasSetupSoftkeysEVDOName);
			// Here the help context is given as a number, unlike the named help ids used by the
			// other keys.
			InitKey(_formatParameterList, 45069);
   
            // setup keys
            SetSelectParamSetKey("Select 1xEV-DO");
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
			// Parameter sets 1 to 3 map to the Rel A variants; any other value only raises a debug
			// assert.
			switch(_selectParamSetParam.Value)
			{
				case 1:
					paramset.Value = MsrRadioFormatAndPSet.eEvdoRelABbp;
					break;
				case 2:
					paramset.Value = MsrRadioFormatAndPSet.eEvdoRelARof6;
					break;
				case 3:
					paramset.Value = MsrRadioFormatAndPSet.eEvdoRelARofX;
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
