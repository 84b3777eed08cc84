using System;
using Agilent.SA.Data;
using Syncfusion.Windows.Forms;
using Agilent.SA.Application.ResultsViews;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkControls;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public partial class ScanTableSetupControl2: ResultControl
    {
        protected void ConnectEvents(EventConnectionManager eventsManager) {
			for (int i=5; i< 10; i++)
			{
				//Ranges m_rangeStart read based paramerters add events
				eventsManager.Add(m_rangeStart[i], RangeStartFreq_ValueChanged);
				eventsManager.Add(m_rangeStart[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeStop read based paramerters add events
				eventsManager.Add(m_rangeStop[i], RangeStopFreq_ValueChanged);
				eventsManager.Add(m_rangeStop[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeRBW read based paramerters add events
				eventsManager.Add(m_rangeRBW[i], RangeRBW_ValueChanged);
				eventsManager.Add(m_rangeRBW[i], ReFocusAfterValueChanged, "AfterValueChanged");

			    //Ranges m_rangeStep read based paramerters add events
				eventsManager.Add(m_rangeStep[i], RangeStep_ValueChanged);
				eventsManager.Add(m_rangeStep[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeMeasTime read based paramerters add events
				eventsManager.Add(m_rangeMeasTime[i], RangeMeasTime_ValueChanged);
				eventsManager.Add(m_rangeMeasTime[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeAtten read based paramerters add events
				eventsManager.Add(m_rangeAtten[i], RangeAtten_ValueChanged);
				eventsManager.Add(m_rangeAtten[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeState read based paramerters add events
				eventsManager.Add(m_rangeState[i], RangeState_ValueChanged);
				eventsManager.Add(m_rangeState[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeRBWMode read based paramerters add events
				eventsManager.Add(m_rangeRBWMode[i], RangeRBWMode_ValueChanged);
				eventsManager.Add(m_rangeRBWMode[i], ReFocusAfterValueChanged, "AfterValueChanged");				
				
				//Ranges m_rangeStepMode read based paramerters add events
				eventsManager.Add(m_rangeStepMode[i], RangeStepMode_ValueChanged);
				eventsManager.Add(m_rangeStepMode[i], ReFocusAfterValueChanged, "AfterValueChanged");				
				
				//Ranges m_rangeMeasTimeMode read based paramerters add events
				eventsManager.Add(m_rangeMeasTimeMode[i], RangeMeasTimeMode_ValueChanged);
				eventsManager.Add(m_rangeMeasTimeMode[i], ReFocusAfterValueChanged, "AfterValueChanged");				
				
				//Ranges m_rangeIntPreampState read based paramerters add events
				eventsManager.Add(m_rangeIntPreampState[i], RangeIntPreampState_ValueChanged);
				eventsManager.Add(m_rangeIntPreampState[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeIntPreampBand read based paramerters add events
				eventsManager.Add(m_rangeIntPreampBand[i], RangeIntPreampBand_ValueChanged);
				eventsManager.Add(m_rangeIntPreampBand[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeAutoStepRules read based paramerters add events
				eventsManager.Add(m_rangeAutoStepRules[i], RangeAutoStepRules_ValueChanged);
				eventsManager.Add(m_rangeAutoStepRules[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangeIntPreamp read based paramerters add events
				eventsManager.Add(m_rangeIntPreamp[i], RangeIntPreamp_ValueChanged);
				eventsManager.Add(m_rangeIntPreamp[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeScanPoints read based paramerters add events
				eventsManager.Add(m_rangeScanPoints[i], RangeScanPoints_ValueChanged);
				eventsManager.Add(m_rangeScanPoints[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeScanPointsMode read based paramerters add events
				eventsManager.Add(m_rangeScanPointsMode[i], RangeScanPointsMode_ValueChanged);
				eventsManager.Add(m_rangeScanPointsMode[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeScanTime read based paramerters add events
				eventsManager.Add(m_rangeScanTime[i], RangeScanTime_ValueChanged);
				eventsManager.Add(m_rangeScanTime[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeScanTimeMode read based paramerters add events
				eventsManager.Add(m_rangeScanTimeMode[i], RangeScanTimeMode_ValueChanged);
				eventsManager.Add(m_rangeScanTimeMode[i], ReFocusAfterValueChanged, "AfterValueChanged");

				//Ranges m_rangePPRBW read based paramerters add events
				eventsManager.Add(m_rangePPRBW[i], RangePPRBW_ValueChanged);
				eventsManager.Add(m_rangePPRBW[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeLogPercent read based paramerters add events
				eventsManager.Add(m_rangeLogPercent[i], RangeLogPercent_ValueChanged);
				eventsManager.Add(m_rangeLogPercent[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeAutorange read based paramerters add events
				eventsManager.Add(m_rangeAutorange[i], RangeAutorange_ValueChanged);
				eventsManager.Add(m_rangeAutorange[i], ReFocusAfterValueChanged, "AfterValueChanged");
				
				//Ranges m_rangeAutoPreamp read based paramerters add events
				eventsManager.Add(m_rangeAutoPreamp[i], RangeAutoPreamp_ValueChanged);
				eventsManager.Add(m_rangeAutoPreamp[i], ReFocusAfterValueChanged, "AfterValueChanged");
				if(m_rangeRFInput != null)
				{
					//Ranges m_rangeRFInput read based paramerters add events
					eventsManager.Add(m_rangeRFInput[i], RangeRFInput_ValueChanged);
					eventsManager.Add(m_rangeRFInput[i], ReFocusAfterValueChanged, "AfterValueChanged");				
				}
			}

			//measurment read based paramerters add events
			eventsManager.Add(m_isScanStopped, MeasRunning_ValueChanged);
			eventsManager.Add(m_isFMStopped, MeasRunning_ValueChanged);
			eventsManager.Add(m_isRemeasStopped, MeasRunning_ValueChanged);

			//Scan Type add events
			eventsManager.Add(m_scanType, ScanType_ValueChanged);

			//StepTimeCtrl add events
			eventsManager.Add(m_stepTimeCtrl , StepTimeCtrl_ValueChanged);

			//R6 Textbox forcus event
			eventsManager.Add(m_R6StartTxtBox, R6StartTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6StopTxtBox, R6StopTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6RBWTxtBox, R6RBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6StepTxtBox, R6StepTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6ScanPointsTxtBox, R6ScanPointsTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6ScanTimeTxtBox, R6ScanTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6MeasTimeTxtBox, R6MeasTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6AttenTxtBox, R6AttenTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6PPRBWTxtBox, R6PPRBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6LogPTxtBox, R6LogPTxtBox_GotFocus, "GotFocus");			
			eventsManager.Add(m_R6IntpreampComboBox, R6IntpreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6InputComboBox, R6InputComboBox_GotFocus, "GotFocus");

			//R7 Textbox forcus event
			eventsManager.Add(m_R7StartTxtBox, R7StartTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7StopTxtBox, R7StopTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7RBWTxtBox, R7RBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7StepTxtBox, R7StepTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7ScanPointsTxtBox, R7ScanPointsTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7ScanTimeTxtBox, R7ScanTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7MeasTimeTxtBox, R7MeasTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7AttenTxtBox, R7AttenTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7PPRBWTxtBox, R7PPRBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7LogPTxtBox, R7LogPTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7IntpreampComboBox, R7IntpreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7InputComboBox, R7InputComboBox_GotFocus, "GotFocus");

			//R8 Textbox forcus event
			eventsManager.Add(m_R8StartTxtBox, R8StartTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8StopTxtBox, R8StopTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8RBWTxtBox, R8RBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8StepTxtBox, R8StepTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8ScanPointsTxtBox, R8ScanPointsTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8ScanTimeTxtBox, R8ScanTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8MeasTimeTxtBox, R8MeasTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8AttenTxtBox, R8AttenTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8PPRBWTxtBox, R8PPRBWTxtBox_GotFocus, "GotFocus");			
			eventsManager.Add(m_R8LogPTxtBox, R8LogPTxtBox_GotFocus, "GotFocus");	
			eventsManager.Add(m_R8IntpreampComboBox, R8IntpreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8InputComboBox, R8InputComboBox_GotFocus, "GotFocus");

			//R9 Textbox forcus event
			eventsManager.Add(m_R9StartTxtBox, R9StartTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9StopTxtBox, R9StopTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9RBWTxtBox, R9RBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9StepTxtBox, R9StepTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9ScanPointsTxtBox, R9ScanPointsTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9ScanTimeTxtBox, R9ScanTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9MeasTimeTxtBox, R9MeasTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9AttenTxtBox, R9AttenTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9PPRBWTxtBox, R9PPRBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9LogPTxtBox, R9LogPTxtBox_GotFocus, "GotFocus");	
			eventsManager.Add(m_R9IntpreampComboBox, R9IntpreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9InputComboBox, R9InputComboBox_GotFocus, "GotFocus");

			//R10 Textbox forcus event			
			eventsManager.Add(m_R10StartTxtBox, R10StartTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10StopTxtBox, R10StopTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10RBWTxtBox, R10RBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10StepTxtBox, R10StepTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10ScanPointsTxtBox, R10ScanPointsTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10ScanTimeTxtBox, R10ScanTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10MeasTimeTxtBox, R10MeasTimeTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10AttenTxtBox, R10AttenTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10PPRBWTxtBox, R10PPRBWTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10LogPTxtBox, R10LogPTxtBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10IntpreampComboBox, R10IntpreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10InputComboBox, R10InputComboBox_GotFocus, "GotFocus");

			//R6-R10 CheckBox forcus event			
			eventsManager.Add(m_Range6ChkBox, Range6ChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6RBWAutoChkBox, R6RBWAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6StepAutoChkBox, R6StepAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6MeasTimeAutoChkBox, R6MeasTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6ScanPointsAutoChkBox, R6ScanPointsAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R6ScanTimeAutoChkBox, R6ScanTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_Range7ChkBox, Range7ChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7RBWAutoChkBox, R7RBWAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7StepAutoChkBox, R7StepAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7MeasTimeAutoChkBox, R7MeasTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7ScanPointsAutoChkBox, R7ScanPointsAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7ScanTimeAutoChkBox, R7ScanTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_Range8ChkBox, Range8ChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8RBWAutoChkBox, R8RBWAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8StepAutoChkBox, R8StepAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8MeasTimeAutoChkBox, R8MeasTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8ScanPointsAutoChkBox, R8ScanPointsAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8ScanTimeAutoChkBox, R8ScanTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_Range9ChkBox, Range9ChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9RBWAutoChkBox, R9RBWAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9StepAutoChkBox, R9StepAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9MeasTimeAutoChkBox, R9MeasTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9ScanPointsAutoChkBox, R9ScanPointsAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9ScanTimeAutoChkBox, R9ScanTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_Range10ChkBox, Range10ChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10RBWAutoChkBox, R10RBWAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10StepAutoChkBox, R10StepAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10MeasTimeAutoChkBox, R10MeasTimeAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10ScanPointsAutoChkBox, R10ScanPointsAutoChkBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10ScanTimeAutoChkBox, R10ScanTimeAutoChkBox_GotFocus, "GotFocus");

			//R6-R10 CheckBox checked event			
			eventsManager.Add(m_Range6ChkBox, Range6ChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_Range7ChkBox, Range7ChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_Range8ChkBox, Range8ChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_Range9ChkBox, Range9ChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_Range10ChkBox, Range10ChkBox_CheckedChanged, "CheckedChanged");

			//R6-R10 CheckBox checked changed event	
			eventsManager.Add(m_R6RBWAutoChkBox, R6RBWAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7RBWAutoChkBox, R7RBWAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8RBWAutoChkBox, R8RBWAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9RBWAutoChkBox, R9RBWAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10RBWAutoChkBox, R10RBWAutoChkBox_CheckedChanged, "CheckedChanged");

			eventsManager.Add(m_R6StepAutoChkBox, R6StepAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7StepAutoChkBox, R7StepAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8StepAutoChkBox, R8StepAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9StepAutoChkBox, R9StepAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10StepAutoChkBox, R10StepAutoChkBox_CheckedChanged, "CheckedChanged");

			eventsManager.Add(m_R6MeasTimeAutoChkBox, R6MeasTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7MeasTimeAutoChkBox, R7MeasTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8MeasTimeAutoChkBox, R8MeasTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9MeasTimeAutoChkBox, R9MeasTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10MeasTimeAutoChkBox, R10MeasTimeAutoChkBox_CheckedChanged, "CheckedChanged");

			eventsManager.Add(m_R6ScanPointsAutoChkBox, R6ScanPointsAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7ScanPointsAutoChkBox, R7ScanPointsAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8ScanPointsAutoChkBox, R8ScanPointsAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9ScanPointsAutoChkBox, R9ScanPointsAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10ScanPointsAutoChkBox, R10ScanPointsAutoChkBox_CheckedChanged, "CheckedChanged");

			eventsManager.Add(m_R6ScanTimeAutoChkBox, R6ScanTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7ScanTimeAutoChkBox, R7ScanTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8ScanTimeAutoChkBox, R8ScanTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9ScanTimeAutoChkBox, R9ScanTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10ScanTimeAutoChkBox, R10ScanTimeAutoChkBox_CheckedChanged, "CheckedChanged");
			
			//Autoranges ComboBox ignore keystroke function calls		
			eventsManager.Add(m_R6AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10AutorangeComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			
			//Autoranges ComboBox focus event		
			eventsManager.Add(m_R6AutorangeComboBox, R6AutorangeComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7AutorangeComboBox, R7AutorangeComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8AutorangeComboBox, R8AutorangeComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9AutorangeComboBox, R9AutorangeComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10AutorangeComboBox, R10AutorangeComboBox_GotFocus, "GotFocus");
			
			//Auto preamps ComboBox ignore keystroke function calls		
			eventsManager.Add(m_R6AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10AutoPreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			
			//Auto preamps ComboBox focus event		
			eventsManager.Add(m_R6AutoPreampComboBox, R6AutoPreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R7AutoPreampComboBox, R7AutoPreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R8AutoPreampComboBox, R8AutoPreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R9AutoPreampComboBox, R9AutoPreampComboBox_GotFocus, "GotFocus");
			eventsManager.Add(m_R10AutoPreampComboBox, R10AutoPreampComboBox_GotFocus, "GotFocus");

			//PP Width触发事件
			eventsManager.Add(m_R6PPRBWRdBtn, R6PPRBWRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7PPRBWRdBtn, R7PPRBWRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8PPRBWRdBtn, R8PPRBWRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9PPRBWRdBtn, R9PPRBWRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10PPRBWRdBtn, R10PPRBWRdBtn_CheckedChanged, "CheckedChanged");

			eventsManager.Add(m_R6PPRBWRdBtn, R6PPRBWRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R7PPRBWRdBtn, R7PPRBWRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R8PPRBWRdBtn, R8PPRBWRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R9PPRBWRdBtn, R9PPRBWRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R10PPRBWRdBtn, R10PPRBWRdBtn_GotFocus, "GotFocus");

			//Log % 触发事件
			eventsManager.Add(m_R6LogPRdBtn, R6LogPRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R7LogPRdBtn, R7LogPRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R8LogPRdBtn, R8LogPRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R9LogPRdBtn, R9LogPRdBtn_CheckedChanged, "CheckedChanged");
			eventsManager.Add(m_R10LogPRdBtn, R10LogPRdBtn_CheckedChanged, "CheckedChanged");
#if !WindowsCE
			eventsManager.Add(m_R6LogPRdBtn, R6LogPRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R7LogPRdBtn, R7LogPRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R8LogPRdBtn, R8LogPRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R9LogPRdBtn, R9LogPRdBtn_GotFocus, "GotFocus");
			eventsManager.Add(m_R10LogPRdBtn, R10LogPRdBtn_GotFocus, "GotFocus");

			eventsManager.Add(m_Range6ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			eventsManager.Add(m_R6StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R6IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			eventsManager.Add(m_Range7ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");

			eventsManager.Add(m_R7StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R7IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_Range8ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R8IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_Range9ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R9IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_Range10ChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10StartTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10StopTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10RBWAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10RBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10MeasTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10MeasTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10StepAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10StepTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10ScanPointsAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10ScanPointsTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10ScanTimeAutoChkBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10ScanTimeTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10PPRBWTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10LogPTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10AttenTxtBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
			eventsManager.Add(m_R10IntpreampComboBox, new KeyPressEventHandler(IgnoreKeyStrokes), "KeyPress");
#endif 
			// this makes sure we update our lists after the panel has been changed to the focus panel			
			eventsManager.Add(parentView.PanelBase, new SoftPanelContainer.CreatePanelInfoEventHandler(PanelFocusChanged), "PanelInfoCreated");

			ScanType_ValueChanged(this, null);

        }
    }
}
