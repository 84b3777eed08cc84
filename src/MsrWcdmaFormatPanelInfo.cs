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
	/// Soft panel for measurement setup and control
	/// </summary>
	public class MsrWcdmaFormatPanelInfo : MsrFormatPanelInfoBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		public MsrWcdmaFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
			: this(dic, null)
		{
        }

		/// <summary>
		/// Constructor with arguments
		/// </summary>
		/// <param name="dic">IDataDictionary</param>
		/// <param name="constructorArgs">object array</param>
		public MsrWcdmaFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
			// This panel serves the W-CDMA parameter sets; the GSM, cdma2000, 1xEV-DO and TD-SCDMA
			// panels follow the same pattern.
			Title = "W-CDMA";
			HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysWCDMA;

			// Setup Param Set related stuff - associate param set name and param set Parameter
			ParamSetDicNames = MsrKeyStrings.WcdmaParamSet;
			_selectParamSetParam = dic.SafeGet<IIntParameter>(MeasParamNames.SelectParamSetWcdma);
			BindParamSetName();

			// Create keys	
			_selectKey = SoftKeyInfoFactory.CreateInstance(_selectKey);
			_nameKey = SoftKeyInfoFactory.CreateInstance(_nameKey);
			_formatParameterList = SoftKeyInfoFactory.CreateInstance(_formatParameterList);

			InitKey(_selectKey, SAHelpIds.LteMeasSetupSoftkeysWCDMASelectWCDMA);
			InitKey(_nameKey, SAHelpIds.LteMeasSetupSoftkeysWCDMAName);
			InitKey(_formatParameterList, SAHelpIds.LteMeasSetupSoftkeysWCDMAFormatParameterList);

			// setup keys
			SetSelectParamSetKey("Select W-CDMA");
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
			// The parameter name is spelled "SelectedFOrmatAndPset" and must match the dictionary
			// entry exactly.
			IEnumParameter paramset = _dataDictionary.SafeGet<IEnumParameter>("SelectedFOrmatAndPset");
			// Parameter sets are numbered 1 to 3, each mapping to one combined format and set
			// value; any other value only raises a debug assert and leaves the combined value as
			// it was.
			switch(_selectParamSetParam.Value)
			{
				case 1:
					paramset.Value = MsrRadioFormatAndPSet.eWcdmaFddBbp;
					break;
				case 2:
					paramset.Value = MsrRadioFormatAndPSet.eWcdmaFddRof6;
					break;
				case 3:
					paramset.Value = MsrRadioFormatAndPSet.eWcdmaFddRofX;
					break;
				default:
					AssertUtil.DebugAssert("Unsupported ParamSet:" + _selectParamSetParam.Value);
					break;                    
			}
			// Make sure view is visible
			IBooleanParameter viewVisible = _dataDictionary.SafeGet<IBooleanParameter>("ParameterViewVisible");
			viewVisible.Value = true;
		}

	}  // class
}  // namespace
