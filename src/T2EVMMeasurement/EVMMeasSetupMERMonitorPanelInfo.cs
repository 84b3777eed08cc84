/*
 * Builds a soft-key panel for MER-over-time monitoring, binding keys to data-dictionary parameters
 * and adding a key that sets a delete flag and restarts the measurement. Label strings come from
 * the resources of EVMMeasSetupPanelInfo, not this class. The constructor stores the dictionary,
 * builds the keys, then takes the measurement from args[0].
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Utilities.Interop;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    public class EVMMeasSetupMERMonitorPanelInfo : SoftPanelInfo
    {

        private IDataDictionary m_data;

        private readonly T2EVMMeasurement m_theMeasurement;
        protected IRotarySoftKeyInfo m_MERvsTimeState;
        protected IActiveFunctionSoftKeyInfo m_MERvsTimeInterval;
        protected IActiveFunctionSoftKeyInfo m_MERMonitorTime;
        protected IActiveFunctionSoftKeyInfo m_MERvsTimePointNum;
        protected IActiveFunctionSoftKeyInfo m_MERvsTimeLimit;
        protected IActiveFunctionSoftKeyInfo m_MaxRawDataFileNum;
        protected IImmediateActionSoftKeyInfo m_DeleteRawDataFile;

        public EVMMeasSetupMERMonitorPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;

            InitializeComponent();

            if (args != null && args.Length > 0 && args[0] != null)
            {
                // The 'as' cast leaves m_theMeasurement null when args[0] is not a
                // T2EVMMeasurement, and OnDeleteFileClick calls it unchecked.
                m_theMeasurement = args[0] as T2EVMMeasurement;
            }


        }

        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            this.HelpContext = HelpContexts.MERMonitor;

            m_MERvsTimeState = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_MERvsTimeState);
            m_MERvsTimeInterval = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_MERvsTimeInterval);
            m_MERMonitorTime = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_MERMonitorTime);
            m_MERvsTimePointNum = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_MERvsTimePointNum);
            m_MERvsTimeLimit = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_MERvsTimeLimit);
            m_MaxRawDataFileNum = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_MaxRawDataFileNum);
            m_DeleteRawDataFile = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_DeleteRawDataFile);

            this.m_MERvsTimeState.ButtonStyle = RotaryStyle.Quarter;
            this.m_MERvsTimeState.LabelText1 = resources.GetString("MERvsTimeStateLabelText1");
            this.m_MERvsTimeState.AddElement("On", true);
            this.m_MERvsTimeState.AddElement("Off", false);
            this.m_MERvsTimeState.UserEnabled = true;
            this.m_MERvsTimeState.Enabled = true;
            this.m_MERvsTimeState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.MERvsTimeState);
            this.m_MERvsTimeState.Position = 0;
            this.m_MERvsTimeState.HelpContext = HelpContexts.MERvsTimeState;

            this.m_MERMonitorTime.ButtonStyle = ActiveFunctionStyle.Normal;
            this.m_MERMonitorTime.LabelText1 = resources.GetString("MERMonitorTimeLabelText1");
            this.m_MERMonitorTime.UserEnabled = true;
            this.m_MERMonitorTime.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(ParameterNames.MERMonitorTime);
            this.m_MERMonitorTime.Position = 1;
            this.m_MERMonitorTime.HelpContext = HelpContexts.MERMonitorTime;

            this.m_MERvsTimePointNum.ButtonStyle = ActiveFunctionStyle.Normal;
            this.m_MERvsTimePointNum.LabelText1 = resources.GetString("MERvsTimePointNumLabelText");
            this.m_MERvsTimePointNum.UserEnabled = true;
            this.m_MERvsTimePointNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(ParameterNames.MERvsTimePointNumSetup);
            this.m_MERvsTimePointNum.Position = 2;
            this.m_MERvsTimePointNum.HelpContext = HelpContexts.MERvsTimePointNum;

            this.m_MERvsTimeLimit.ButtonStyle = ActiveFunctionStyle.Binary;
            this.m_MERvsTimeLimit.LabelText1 = resources.GetString("MERvsTimeLimitLabelText1");
            this.m_MERvsTimeLimit.BinaryLeftText = resources.GetString("MERvsTimeLimitBinaryLeftText");
            this.m_MERvsTimeLimit.BinaryRightText = resources.GetString("MERvsTimeLimitBinaryRightText");
            this.m_MERvsTimeLimit.UserEnabled = true;
            this.m_MERvsTimeLimit.Enabled = true;
            this.m_MERvsTimeLimit.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(ParameterNames.MERvsTimeLimit);
            this.m_MERvsTimeLimit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.MERLimitLineState);
            this.m_MERvsTimeLimit.Position = 3;
            this.m_MERvsTimeLimit.HelpContext = HelpContexts.MERvsTimeLimit;

            this.m_MaxRawDataFileNum.ButtonStyle = ActiveFunctionStyle.Quarter;
            this.m_MaxRawDataFileNum.LabelText1 = resources.GetString("MaxRawDataFileNumLabelText1");
            this.m_MaxRawDataFileNum.LabelText2 = resources.GetString("MaxRawDataFileNumLabelText2");
            this.m_MaxRawDataFileNum.UserEnabled = true;
            this.m_MaxRawDataFileNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(ParameterNames.MaxRawDataFileNum);
            this.m_MaxRawDataFileNum.Position = 4;
            this.m_MaxRawDataFileNum.HelpContext = HelpContexts.MaxRawDataFileNum;

            this.m_DeleteRawDataFile.ButtonStyle = ImmediateActionStyle.Quarter;
            this.m_DeleteRawDataFile.LabelText1 = resources.GetString("DeleteFileLabelText1");
            this.m_DeleteRawDataFile.LabelText2 = resources.GetString("DeleteFileLabelText2");
            this.m_DeleteRawDataFile.LabelText3 = resources.GetString("DeleteFileLabelText3");
            this.m_DeleteRawDataFile.Enabled = true;
            this.m_DeleteRawDataFile.Click += new EventHandler(OnDeleteFileClick);
            this.m_DeleteRawDataFile.Position = 5;
            this.m_DeleteRawDataFile.HelpContext = HelpContexts.DeleteRawDataFile;

            this.Add(m_MERvsTimeState);
            this.Add(m_MERMonitorTime);
            this.Add(m_MERvsTimePointNum);
            this.Add(m_MERvsTimeLimit);
            this.Add(m_MaxRawDataFileNum);
            this.Add(m_DeleteRawDataFile);

            this.Title = resources.GetString("MERMonitorTitle");

            this.Name = "EVMMeasSetupLogPanelInfo";
						


            if (m_MERvsTimeLimit != null && _dataDictionary.SafeGet<IBooleanParameter>(ParameterNames.MERLimitLineState).Value)
            {
                this.ActiveFunction = m_MERvsTimeLimit;
            }
            this.ActiveContext += new EventHandler(OnActiveContext);

        }

        private void OnActiveContext(object sender, EventArgs e)
        {

        }

        protected void OnDeleteFileClick(object sender, EventArgs e)
        {
            IBooleanParameter paramBool;
            paramBool = m_data.SafeGet<IBooleanParameter>(ParameterNames.DeleteAllRawDataFileFlag);
            paramBool.Value = true;
            // The flag is set before the restart so that it already reads true when the restarted
            // measurement runs.
            m_theMeasurement.AbortAndRestart();

        }
    }
}
