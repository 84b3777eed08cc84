using System;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Interfaces;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Attributes;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
    using System.Windows.Forms;

    public partial class ScanTableSetupControl2 : Agilent.SA.Application.Controls.ResultControl
    {
        private void StepTimeCtrl_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
				if (m_stepTimeCtrl.Value == StepTimeControl.StepTimeControl_AutoStep)
                {
                    // Auto Step Size mode.
                    m_scanPointsLbl2.Enabled = true;

					if (m_scanType.Value != ScanType.audio_dsb)
					{
						m_R6ScanPointsAutoChkBox.Enabled = true;
						m_R6ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[5].Value;
					}
					else
						m_R6ScanPointsAutoChkBox.Enabled = false;
					
					m_R6ScanPointsTxtBox.Enabled = true;
                    m_R6ScanPointsUnitLbl.Enabled = true;

                    m_scanTimeLbl2.Enabled = true;
					m_R6ScanTimeAutoChkBox.Enabled = m_scanType.Value != default(ScanType);
					m_R6ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[5].Value;

                    m_R6ScanTimeTxtBox.Enabled = true;
                    m_R6ScanTimeUnitLbl.Enabled = true;

                    m_stepSizeLbl2.Enabled = false;
                    m_R6StepAutoChkBox.Enabled = false;
                    m_R6StepTxtBox.Enabled = false;
                    m_R6StepUnitLbl.Enabled = false;

                    m_measTimeLbl2.Enabled = false;
                    m_R6MeasTimeAutoChkBox.Enabled = false;
                    m_R6MeasTimeTxtBox.Enabled = false;
                    m_R6MeasTimeUnitLbl.Enabled = false;

					if (m_scanType.Value != ScanType.audio_dsb)
					{	
						m_R7ScanPointsAutoChkBox.Enabled = true;
						m_R7ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[6].Value;
					}
					else
						m_R7ScanPointsAutoChkBox.Enabled = false;

					m_R7ScanPointsTxtBox.Enabled = true;
                    m_R7ScanPointsUnitLbl.Enabled = true;

					m_R7ScanTimeAutoChkBox.Enabled = m_scanType.Value != default(ScanType);
					m_R7ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[6].Value;

                    m_R7ScanTimeTxtBox.Enabled = true;
                    m_R7ScanTimeUnitLbl.Enabled = true;

                    m_R7StepAutoChkBox.Enabled = false;
                    m_R7StepTxtBox.Enabled = false;
                    m_R7StepUnitLbl.Enabled = false;

                    m_R7MeasTimeAutoChkBox.Enabled = false;
                    m_R7MeasTimeTxtBox.Enabled = false;
                    m_R7MeasTimeUnitLbl.Enabled = false;


					if (m_scanType.Value != ScanType.audio_dsb)
					{
						m_R8ScanPointsAutoChkBox.Enabled = true;
						m_R8ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[7].Value;
					}
					else
						m_R8ScanPointsAutoChkBox.Enabled = false;
					
					m_R8ScanPointsTxtBox.Enabled = true;
                    m_R8ScanPointsUnitLbl.Enabled = true;

					m_R8ScanTimeAutoChkBox.Enabled = m_scanType.Value != default(ScanType);
					m_R8ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[7].Value;

                    m_R8ScanTimeTxtBox.Enabled = true;
                    m_R8ScanTimeUnitLbl.Enabled = true;

                    m_R8StepAutoChkBox.Enabled = false;
                    m_R8StepTxtBox.Enabled = false;
                    m_R8StepUnitLbl.Enabled = false;

                    m_R8MeasTimeAutoChkBox.Enabled = false;
                    m_R8MeasTimeTxtBox.Enabled = false;
                    m_R8MeasTimeUnitLbl.Enabled = false;


					if (m_scanType.Value != ScanType.audio_dsb)
					{
						m_R9ScanPointsAutoChkBox.Enabled = true;
						m_R9ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[8].Value;
					}
					else
						m_R9ScanPointsAutoChkBox.Enabled = false;

					m_R9ScanPointsTxtBox.Enabled = true;
                    m_R9ScanPointsUnitLbl.Enabled = true;

					m_R9ScanTimeAutoChkBox.Enabled = m_scanType.Value != default(ScanType);
					m_R9ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[8].Value;

                    m_R9ScanTimeTxtBox.Enabled = true;
                    m_R9ScanTimeUnitLbl.Enabled = true;

                    m_R9StepAutoChkBox.Enabled = false;
                    m_R9StepTxtBox.Enabled = false;
                    m_R9StepUnitLbl.Enabled = false;

                    m_R9MeasTimeAutoChkBox.Enabled = false;
                    m_R9MeasTimeTxtBox.Enabled = false;
                    m_R9MeasTimeUnitLbl.Enabled = false;


					if (m_scanType.Value != ScanType.audio_dsb)
					{
						m_R10ScanPointsAutoChkBox.Enabled = true;
						m_R10ScanPointsAutoChkBox.Checked = m_rangeScanPointsMode[9].Value;
					}
					else
						m_R10ScanPointsAutoChkBox.Enabled = false;

					
					m_R10ScanPointsTxtBox.Enabled = true;
                    m_R10ScanPointsUnitLbl.Enabled = true;

					m_R10ScanTimeAutoChkBox.Enabled = m_scanType.Value != default(ScanType);
					m_R10ScanTimeAutoChkBox.Checked = m_rangeScanTimeMode[9].Value;

                    m_R10ScanTimeTxtBox.Enabled = true;
                    m_R10ScanTimeUnitLbl.Enabled = true;

                    m_R10StepAutoChkBox.Enabled = false;
                    m_R10StepTxtBox.Enabled = false;
                    m_R10StepUnitLbl.Enabled = false;

                    m_R10MeasTimeAutoChkBox.Enabled = false;
                    m_R10MeasTimeTxtBox.Enabled = false;
                    m_R10MeasTimeUnitLbl.Enabled = false;

                    return;
                }
                else
                {
                    // Manual Step Size mode.
                    m_scanPointsLbl2.Enabled = false;

                    m_R6ScanPointsAutoChkBox.Enabled = false;
                    m_R6ScanPointsTxtBox.Enabled = false;
                    m_R6ScanPointsUnitLbl.Enabled = true;

                    m_scanTimeLbl2.Enabled = false;

                    m_R6ScanTimeAutoChkBox.Enabled = false;
                    m_R6ScanTimeTxtBox.Enabled = false;
                    m_R6ScanTimeUnitLbl.Enabled = false;

                    m_stepSizeLbl2.Enabled = true;

                    m_R6StepAutoChkBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R6StepTxtBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R6StepUnitLbl.Enabled = true;

                    m_measTimeLbl2.Enabled = true;

                    m_R6MeasTimeAutoChkBox.Enabled = true;
                    m_R6MeasTimeTxtBox.Enabled = true;
                    m_R6MeasTimeUnitLbl.Enabled = true;

					m_R7ScanPointsAutoChkBox.Enabled = false;
                    m_R7ScanPointsTxtBox.Enabled = false;
                    m_R7ScanPointsUnitLbl.Enabled = true;

                    m_R7ScanTimeAutoChkBox.Enabled = false;
                    m_R7ScanTimeTxtBox.Enabled = false;
                    m_R7ScanTimeUnitLbl.Enabled = false;

					m_R7StepAutoChkBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
					m_R7StepTxtBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R7StepUnitLbl.Enabled = true;

                    m_R7MeasTimeAutoChkBox.Enabled = true;
                    m_R7MeasTimeTxtBox.Enabled = true;
                    m_R7MeasTimeUnitLbl.Enabled = true;

					m_R8ScanPointsAutoChkBox.Enabled = false;
                    m_R8ScanPointsTxtBox.Enabled = false;
                    m_R8ScanPointsUnitLbl.Enabled = true;

                    m_R8ScanTimeAutoChkBox.Enabled = false;
                    m_R8ScanTimeTxtBox.Enabled = false;
                    m_R8ScanTimeUnitLbl.Enabled = false;

					m_R8StepAutoChkBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
					m_R8StepTxtBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R8StepUnitLbl.Enabled = true;

                    m_R8MeasTimeAutoChkBox.Enabled = true;
                    m_R8MeasTimeTxtBox.Enabled = true;
                    m_R8MeasTimeUnitLbl.Enabled = true;

					m_R9ScanPointsAutoChkBox.Enabled = false;
                    m_R9ScanPointsTxtBox.Enabled = false;
                    m_R9ScanPointsUnitLbl.Enabled = true;

                    m_R9ScanTimeAutoChkBox.Enabled = false;
                    m_R9ScanTimeTxtBox.Enabled = false;
                    m_R9ScanTimeUnitLbl.Enabled = false;

					m_R9StepAutoChkBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
					m_R9StepTxtBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R9StepUnitLbl.Enabled = true;

                    m_R9MeasTimeAutoChkBox.Enabled = true;
                    m_R9MeasTimeTxtBox.Enabled = true;
                    m_R9MeasTimeUnitLbl.Enabled = true;

					m_R10ScanPointsAutoChkBox.Enabled = false;
                    m_R10ScanPointsTxtBox.Enabled = false;
                    m_R10ScanPointsUnitLbl.Enabled = true;

                    m_R10ScanTimeAutoChkBox.Enabled = false;
                    m_R10ScanTimeTxtBox.Enabled = false;
                    m_R10ScanTimeUnitLbl.Enabled = false;

					m_R10StepAutoChkBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
					m_R10StepTxtBox.Enabled = !(m_scanType.Value == Agilent.SA.Measurements.FrequencyScan.ScanType.audio_dsb);
                    m_R10StepUnitLbl.Enabled = true;

                    m_R10MeasTimeAutoChkBox.Enabled = true;
                    m_R10MeasTimeTxtBox.Enabled = true;
                    m_R10MeasTimeUnitLbl.Enabled = true;

                    return;
                }

            }
           );
        }

        private void RangeAutoStepRules_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
				int index = m_rangeAutoStepRules.FindIndex(sender);
				if (index == 5)
				{
					if (m_rangeAutoStepRules[5].Value == RangeAutoStepMode.StartStopPPRBW)
					{
						m_R6PPRBWRdBtn.Checked = true;
						m_R6LogPRdBtn.Checked = false;
					}
					else
					{
						m_R6PPRBWRdBtn.Checked = false;
						m_R6LogPRdBtn.Checked = true;
					}
				}

				if (index == 6)
				{
					if (m_rangeAutoStepRules[6].Value == RangeAutoStepMode.StartStopPPRBW)
					{
						m_R7PPRBWRdBtn.Checked = true;
						m_R7LogPRdBtn.Checked = false;
					}
					else
					{
						m_R7PPRBWRdBtn.Checked = false;
						m_R7LogPRdBtn.Checked = true;
					}
				}

				if (index == 7)
				{
					if (m_rangeAutoStepRules[7].Value == RangeAutoStepMode.StartStopPPRBW)
					{
						m_R8PPRBWRdBtn.Checked = true;
						m_R8LogPRdBtn.Checked = false;
					}
					else
					{
						m_R8PPRBWRdBtn.Checked = false;
						m_R8LogPRdBtn.Checked = true;
					}
				}

				if (index == 8)
				{
					if (m_rangeAutoStepRules[8].Value == RangeAutoStepMode.StartStopPPRBW)
					{
						m_R9PPRBWRdBtn.Checked = true;
						m_R9LogPRdBtn.Checked = false;
					}
					else
					{
						m_R9PPRBWRdBtn.Checked = false;
						m_R9LogPRdBtn.Checked = true;
					}
				}

				if (index == 9)
				{
					if (m_rangeAutoStepRules[9].Value == RangeAutoStepMode.StartStopPPRBW)
					{
						m_R10PPRBWRdBtn.Checked = true;
						m_R10LogPRdBtn.Checked = false;
					}
					else
					{
						m_R10PPRBWRdBtn.Checked = false;
						m_R10LogPRdBtn.Checked = true;
					}
				}
			}
			);
        }

		private void FocusChanged(object sender, System.EventArgs e)
		{
			if(currentControl.GetType() == typeof(ParameterComboBox))
				((ParameterComboBox)currentControl).SelectAll();
			else if(currentControl.GetType() == typeof(TextBox))
				((TextBox)currentControl).SelectAll();
		}

        private void R6StartTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[3];
				}
			}
			else 
			{
				this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 1));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[3];
				}
            }

        }

		private void R6StopTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[4];
				}
			}
			else 
			{
				this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 1));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStop[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStop[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[4];
				}
			}

		}

		private void R6RBWTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[5];
				}
			}
			else 
			{
				this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 1));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
				{
					this.parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[5];
				}
			}
		}

		private void R6StepTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[10];
				}
			}
			else 
			{
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[10];
				}
			}
		}
		
		private void R6ScanPointsTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[10];
				}
			}
			else 
			{
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[10];
				}
			}
		}

		private void R6ScanTimeTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[9];
				}
			}
			else 
			{
                this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[9];
				}
			}

		}

		private void R6MeasTimeTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[9];
				}
			}
			else 
			{
				this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[9];
				}
			}
		}

		private void R6AttenTxtBox_GotFocus(object sender, System.EventArgs e)
		{
			FocusChanged(sender, e);
			m_selectedRange.Value = 6;

			if (this.parentView.PanelBase.CurrentContext.Title == "Scan Table")
			{
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2)
                    parentView.PanelBase.CurrentContextInfo.NextPage();
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
				{
                    this.parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[12];
				}
			}
			else 
			{
				this.parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { this.parentView }, 2));
				if (this.parentView.ActiveFunction.SelectedObject != m_rangeAtten[m_selectedRange.Value - 1])
				{
					this.parentView.ActiveFunction.SelectedObject = m_rangeAtten[m_selectedRange.Value - 1];
					this.parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)this.parentView.PanelBase.CurrentContextInfo.InfoList[12];
				}
			}
		}
	}
}
