using System;
using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Soft key panel that contains the user interface for measurement general setup.
	/// </summary>
	public class EVMMeasSetupLogPanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;
		private readonly MeasurementBase m_theMeasurement;
		private IRotarySoftKeyInfo m_MERvsTimeState;
		private IActiveFunctionSoftKeyInfo m_MERvsTimeInterval;
		private IActiveFunctionSoftKeyInfo m_MERMonitorTime;
		private IActiveFunctionSoftKeyInfo m_MERvsTimePointNum;
		private IActiveFunctionSoftKeyInfo m_MERvsTimeLimit;
		private IActiveFunctionSoftKeyInfo m_MaxRawDataFileNum;
		private IImmediateActionSoftKeyInfo m_DeleteRawDataFile;
		/// <summary> Creates an instance of this soft key panel. 
		/// <param name="data">The DataDictionary shared by current measurement</param></summary>
		public EVMMeasSetupLogPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			m_data = data;
			InitializeComponent();
            if ((args != null) && (0 != args.Length) && (args[0] != null))
			{
				m_theMeasurement = args[0] as MeasurementBase;
			}
		}

		private void InitializeComponent()
		{
			//Soft key panel is defined by its name, title and user intereface, ie soft keys.

			ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupLogPanelInfo));

			HelpContext = 31223;

			m_MERvsTimeState = SoftKeyInfoFactory.CreateInstance(m_MERvsTimeState);
			m_MERvsTimeInterval = SoftKeyInfoFactory.CreateInstance(m_MERvsTimeInterval);
			m_MERMonitorTime = SoftKeyInfoFactory.CreateInstance(m_MERMonitorTime);
			m_MERvsTimePointNum = SoftKeyInfoFactory.CreateInstance(m_MERvsTimePointNum);
			m_MERvsTimeLimit = SoftKeyInfoFactory.CreateInstance(m_MERvsTimeLimit);
			m_MaxRawDataFileNum = SoftKeyInfoFactory.CreateInstance(m_MaxRawDataFileNum);
			m_DeleteRawDataFile = SoftKeyInfoFactory.CreateInstance(m_DeleteRawDataFile);
	
			//
			// MERvsTimeState
			//
			m_MERvsTimeState.ButtonStyle = RotaryStyle.OnOff; 
			m_MERvsTimeState.LabelText1 = resources.GetString("MERvsTimeStateLabelText1");
			m_MERvsTimeState.AddElement("On", true);
			m_MERvsTimeState.AddElement("Off", false);
			m_MERvsTimeState.UserEnabled = true;
			m_MERvsTimeState.Enabled = true;
			m_MERvsTimeState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MERvsTimeState");
			m_MERvsTimeState.Position = 0;			
			m_MERvsTimeState.HelpContext = 31224;	

			//
			// MERvsTimeInterval
			//
			m_MERvsTimeInterval.ButtonStyle = ActiveFunctionStyle.ReadOnly_Write; 
			m_MERvsTimeInterval.LabelText1 = resources.GetString("MERvsTimeIntervalLabelText1");
			m_MERvsTimeInterval.LabelText2 = resources.GetString("MERvsTimeIntervalLabelText2");
			m_MERvsTimeInterval.UserEnabled = true; 
			m_MERvsTimeInterval.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MERvsTimeInterval") as IParameter;

            //
            // MERMonitorTime
            //
            m_MERMonitorTime.ButtonStyle = ActiveFunctionStyle.Read_Write;
            m_MERMonitorTime.LabelText1 = resources.GetString("MERMonitorTimeLabelText1");
            m_MERMonitorTime.UserEnabled = true;
            m_MERMonitorTime.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime") as IParameter;
            m_MERMonitorTime.Position = 1;
            m_MERMonitorTime.HelpContext = 31225;

            //
            // MERvsTimePointNum
            //
            m_MERvsTimePointNum.ButtonStyle = ActiveFunctionStyle.Read_Write;
			m_MERvsTimePointNum.LabelText1 = resources.GetString("MERvsTimePointNumLabelText");
			m_MERvsTimePointNum.UserEnabled = true; 
			m_MERvsTimePointNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup") as IParameter;
			m_MERvsTimePointNum.Position = 2;
			m_MERvsTimePointNum.HelpContext = 31226;

			//
			// MERvsTimeLimit
			//
			m_MERvsTimeLimit.ButtonStyle = ActiveFunctionStyle.SoftKeyToggleWithRW; 
			m_MERvsTimeLimit.LabelText1 = resources.GetString("MERvsTimeLimitLabelText1");
			m_MERvsTimeLimit.BinaryLeftText = resources.GetString("MERvsTimeLimitBinaryLeftText");
			m_MERvsTimeLimit.BinaryRightText = resources.GetString("MERvsTimeLimitBinaryRightText");
			m_MERvsTimeLimit.UserEnabled = true;
			m_MERvsTimeLimit.Enabled = true;
			m_MERvsTimeLimit.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit") as IParameter;
			m_MERvsTimeLimit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MERLimitLineState");
			m_MERvsTimeLimit.Position = 3;
			m_MERvsTimeLimit.HelpContext = 31227;	
			
			//
			// Max Raw Data File 
			//
			m_MaxRawDataFileNum.ButtonStyle = ActiveFunctionStyle.ReadOnly_Write;
			m_MaxRawDataFileNum.LabelText1 = resources.GetString("MaxRawDataFileNumLabelText1");
			m_MaxRawDataFileNum.LabelText2 = resources.GetString("MaxRawDataFileNumLabelText2");
			m_MaxRawDataFileNum.UserEnabled = true; 
			m_MaxRawDataFileNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MaxRawDataFileNum") as IParameter;
			m_MaxRawDataFileNum.Position = 4;
			m_MaxRawDataFileNum.HelpContext = 31228;

			//
			// Delete Raw Data File 
			//
			m_DeleteRawDataFile.ButtonStyle = ImmediateActionStyle.DataAction; 
			m_DeleteRawDataFile.LabelText1 = resources.GetString("DeleteFileLabelText1");
			m_DeleteRawDataFile.LabelText2 = resources.GetString("DeleteFileLabelText2");
			m_DeleteRawDataFile.LabelText3 = resources.GetString("DeleteFileLabelText3");
			m_DeleteRawDataFile.Enabled = true;
			m_DeleteRawDataFile.Click = new EventHandler(this.OnDeleteFileClick);
			m_DeleteRawDataFile.Position = 5;
			m_DeleteRawDataFile.HelpContext = 31229;

			//
			// Soft key panel + sk's
			//
			Add(m_MERvsTimeState);
			Add(m_MERMonitorTime);
			Add(m_MERvsTimePointNum);
			Add(m_MERvsTimeLimit);
			Add(m_MaxRawDataFileNum);
			Add(m_DeleteRawDataFile);
			//
			//	Soft kay panel info
			//

			// This will be the title of the panel
			Title = resources.GetString("Title");
			// This is used by code to activate the panel
			Name = "EVMMeasSetupLogPanelInfo";
			if(m_MERvsTimeLimit != null && (bool)_dataDictionary.SafeGet<IBooleanParameter>("MERLimitLineState").Value)
			{ 
				ActiveFunction = m_MERvsTimeLimit; 
			}
			ActiveContext = new EventHandler(OnActiveContext);
		}
	

		#region UI Handlers

		private void OnActiveContext(object sender, EventArgs e)
		{
		}

		private void ViewType_ValueChanged()
		{
			if((bool)m_data.SafeGet<IBooleanParameter>("MERvsTimeState").Value)
			{
				m_MERvsTimeInterval.Enabled = true;
				m_MERMonitorTime.Enabled = true;
				m_MERvsTimePointNum.Enabled = true;
				m_MERvsTimeLimit.Enabled = true;
				m_MaxRawDataFileNum.Enabled = true;			
			}
			else
			{
				m_MERvsTimeInterval.Enabled = false;
				m_MERMonitorTime.Enabled = false;
				m_MERvsTimePointNum.Enabled = false;
				m_MERvsTimeLimit.Enabled = false;
				m_MaxRawDataFileNum.Enabled = false;			
			}
		}
				
		private void OnMERvsTimeStateClick(object sender, EventArgs e)
		{
			if(!(bool)m_data.SafeGet<IBooleanParameter>("MERvsTimeState").Value)
			{
				m_MERvsTimeInterval.Enabled = true;
				m_MERMonitorTime.Enabled = true;
				m_MERvsTimePointNum.Enabled = true;
				m_MERvsTimeLimit.Enabled = true;
				m_MaxRawDataFileNum.Enabled = true;			
			}
			else
			{
				m_MERvsTimeInterval.Enabled = false;
				m_MERMonitorTime.Enabled = false;
				m_MERvsTimePointNum.Enabled = false;
				m_MERvsTimeLimit.Enabled = false;
				m_MaxRawDataFileNum.Enabled = false;	
			}
		}

		protected void OnDeleteFileClick(object sender, EventArgs e)
		{
			m_data.SafeGet<IBooleanParameter>("DeleteAllRawDataFileFlag").Value = true;
			m_theMeasurement.AbortAndRestart();
		}
		#endregion
	}
}
