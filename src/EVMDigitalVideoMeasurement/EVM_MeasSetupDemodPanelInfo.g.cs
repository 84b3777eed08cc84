using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Soft key panel that contains the user interface for measurement Demodulation setup
	/// </summary>
	internal class EVMMeasSetupDemodPanelInfo : SoftPanelInfo
	{
		protected IOneOfNBranchSoftKeyInfo m_GuardInterval;
		protected IOneOfNBranchSoftKeyInfo m_FFTSize;
		protected IRotarySoftKeyInfo m_Transmission;
		protected IOneOfNBranchSoftKeyInfo m_ModFormat;
		protected IOneOfNBranchSoftKeyInfo m_Alpha;

		/// <summary> Creates an instance of this soft key panel. 
		/// <param name="data">The DataDictionary shared by current measurement</param></summary>
		public EVMMeasSetupDemodPanelInfo(IDataDictionary data) : base(data)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			//Soft key panel is defined by its name, title and user intereface, ie soft keys.
			ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupDemodPanelInfo));
			HelpContext = 31102;

			m_GuardInterval = SoftKeyInfoFactory.CreateInstance(m_GuardInterval);
			m_FFTSize = SoftKeyInfoFactory.CreateInstance(m_FFTSize);
			m_Transmission = SoftKeyInfoFactory.CreateInstance(m_Transmission);
			m_ModFormat = SoftKeyInfoFactory.CreateInstance(m_ModFormat);
			m_Alpha = SoftKeyInfoFactory.CreateInstance(m_Alpha);

			//
			// GuardInterval drill-down
			//
			m_GuardInterval.ButtonStyle = OneOfNBranchStyle.BranchItem; 
			m_GuardInterval.LabelText1 = resources.GetString("GuardIntervalLabelText1");
			m_GuardInterval.BranchContext = new SoftPanelActivationInfo(typeof(GIPanelInfo)); 
			m_GuardInterval.SelectedDataParameter =  _dataDictionary.SafeGet<IEnumParameter>("Guard Interval") as IParameter;
			m_GuardInterval.Position = 0;
			m_GuardInterval.HelpContext = 31118;
		
			//
			// FFT Size drill-down
			//
			m_FFTSize.ButtonStyle = OneOfNBranchStyle.BranchItem; 
			m_FFTSize.LabelText1 = resources.GetString("ModeLabelText1");
			m_FFTSize.BranchContext = new SoftPanelActivationInfo(typeof(FFTSizePanelInfo)); 
			m_FFTSize.SelectedDataParameter =  _dataDictionary.SafeGet<IEnumParameter>("FFT Size") as IParameter;
			m_FFTSize.Position = 1;
			m_FFTSize.HelpContext = 31109;
			
			//
			// TranmissionUIRotary; 
			//
            m_Transmission.ButtonStyle = RotaryStyle.OnOff;
            m_Transmission.LabelText1 = resources.GetString("TransmissionLabelText1");
			m_Transmission.AddElement("On", true);
			m_Transmission.AddElement("Off", false);
			m_Transmission.UserEnabled = true;
			m_Transmission.Enabled = true;
			m_Transmission.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Transmission");
			m_Transmission.Position = 2;
			m_Transmission.HelpContext = 31119;
			
			//
			// ModFormat
			//
			m_ModFormat.ButtonStyle = OneOfNBranchStyle.OneOfN;
			m_ModFormat.LabelText1 = resources.GetString("DemodTypeLabelText1");
			m_ModFormat.LabelText2 = resources.GetString("DemodTypeLabelText2");
			m_ModFormat.BranchContext = new SoftPanelActivationInfo(typeof(ModFormatPanelInfo));
			m_ModFormat.SelectedDataParameter =  _dataDictionary.SafeGet<IEnumParameter>("Mod Format") as IParameter;
			m_ModFormat.Position = 3;
			m_ModFormat.HelpContext = 31110;

			//
			// Alpha 
			//
			m_Alpha.ButtonStyle = OneOfNBranchStyle.BranchItem;
			m_Alpha.LabelText1 = resources.GetString("AlphaLabelText1");
			m_Alpha.BranchContext = new SoftPanelActivationInfo(typeof(AlphaPanelInfo)); 
			m_Alpha.SelectedDataParameter =  _dataDictionary.SafeGet<IEnumParameter>("Alpha") as IParameter;
			m_Alpha.Position = 4;
			m_Alpha.HelpContext = 31117;

			//
			// Soft key panel + sk's
			//
			Add(m_GuardInterval);
			Add(m_FFTSize);
			Add(m_Transmission);
			Add(m_ModFormat);
			Add(m_Alpha);
			//
			//	Soft kay panel info
			//

			// This will be the title of the panel
			Title = resources.GetString("Title");
			// This is used by code to activate the panel
			Name = "Demod"; 
		}	
	}
}
