#pragma warning disable 1591
// ncrunch: rdi off
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.FrequencyScan
{
	partial class ScanTableSetupControl
	{
		#region Method: "R1StepAutoChkBox_GotFocus"
        private void R1StepAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
		#region Method: "R1MeasTimeAutoChkBox_GotFocus"
        private void R1MeasTimeAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
        }
		#endregion
		#region Method: "R1ScanPointsAutoChkBox_GotFocus"
        private void R1ScanPointsAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
		#region Method: "R1ScanTimeAutoChkBox_GotFocus"
        private void R1ScanTimeAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;

            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
        }
		#endregion
		#region Method: "R1AttenAutoChkBox_GotFocus"
        private void R1AttenAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),new object[]{parentView},3));
            }
        }
		#endregion
		#region Method: "R1PreampAutoChkBox_GotFocus"
        private void R1PreampAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 1;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),new object[]{parentView},3));
            }
        }
		#endregion
		#region Method: "Range2ChkBox_GotFocus"
        private void Range2ChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[3]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if(parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[3]);
                }
            }
         }
		#endregion
		#region Method: "R2RBWAutoChkBox_GotFocus"
        private void R2RBWAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[5]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if(parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[5]);
                }
            }
        }
		#endregion
		#region Method: "R2StepAutoChkBox_GotFocus"
        private void R2StepAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
		#region Method: "R2MeasTimeAutoChkBox_GotFocus"
        private void R2MeasTimeAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
        }
		#endregion
		#region Method: "R2ScanPointsAutoChkBox_GotFocus"
        private void R2ScanPointsAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
		#region Method: "R2ScanTimeAutoChkBox_GotFocus"
        private void R2ScanTimeAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
        }
		#endregion
		#region Method: "R2AttenAutoChkBox_GotFocus"
        private void R2AttenAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),new object[]{parentView},3));
            }
        }
		#endregion
		#region Method: "R2PreampAutoChkBox_GotFocus"
        private void R2PreampAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 2;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 3) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo),new object[]{parentView},3));
            }
         }
		#endregion
		#region Method: "Range3ChkBox_GotFocus"
        private void Range3ChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[3]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if(parentView.ActiveFunction.SelectedObject != m_rangeStart[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStart[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[3]);
                }
            }
        }
		#endregion
		#region Method: "R3RBWAutoChkBox_GotFocus"
        private void R3RBWAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 1) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[5]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 1));
                if(parentView.ActiveFunction.SelectedObject != m_rangeRBW[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeRBW[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[5]);
                }
            }
        }
		#endregion
		#region Method: "R3StepAutoChkBox_GotFocus"
        private void R3StepAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender,e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeStep[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeStep[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
		#region Method: "R3MeasTimeAutoChkBox_GotFocus"
        private void R3MeasTimeAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeMeasTime[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeMeasTime[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[9]);
                }
            }
        }
		#endregion
		#region Method: "R3ScanPointsAutoChkBox_GotFocus"
        private void R3ScanPointsAutoChkBox_GotFocus(object sender,System.EventArgs e)
        {
            FocusChanged(sender, e);
            m_selectedRange.Value = 3;
            if (parentView.PanelBase.CurrentContext.Title == "Scan Table")
            {
                while (parentView.PanelBase.CurrentContextInfo.CurrentPage != 2) 
                {
                    parentView.PanelBase.CurrentContextInfo.NextPage();
                }
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
            else
            {
                parentView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScanTablePanelInfo), new object[] { parentView }, 2));
                if(parentView.ActiveFunction.SelectedObject != m_rangeScanPoints[m_selectedRange.Value - 1])
                {
                    parentView.ActiveFunction.SelectedObject = m_rangeScanPoints[m_selectedRange.Value - 1];
                    parentView.PanelBase.CurrentContextInfo.ActiveFunction = (IActiveFunctionSoftKeyInfo)(((System.Collections.Generic.List<object>)parentView.PanelBase.CurrentContextInfo.InfoList)[10]);
                }
            }
        }
		#endregion
	}
}
// ncrunch: rdi default
#pragma warning restore 1591
