using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using InstConfiguration;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Soft key panel that contains the user interface for measurement general setup.
	/// </summary>
	public class EVMMeasSetupDecodePanelInfo : SoftPanelInfo
	{
		private IRotarySoftKeyInfo m_TPSAutoDetector;
		private IOneOfNBranchSoftKeyInfo m_InterleaverType;
		private IOneOfNBranchSoftKeyInfo m_HPCodeRate;
		private IOneOfNBranchSoftKeyInfo m_LPCodeRate;
		private IOneOfNBranchSoftKeyInfo m_BERCountType;
		private IActiveFunctionSoftKeyInfo m_BERBitCount;
		private IRotarySoftKeyInfo m_payloadType;

		/// <summary> Creates an instance of this soft key panel. 
		/// <param name="data">The DataDictionary shared by current measurement</param></summary>
		public EVMMeasSetupDecodePanelInfo(IDataDictionary data) : base(data)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			//Soft key panel is defined by its name, title and user intereface, ie soft keys.

			HelpContext = 31246;

			m_TPSAutoDetector = SoftKeyInfoFactory.CreateInstance(m_TPSAutoDetector);
			m_InterleaverType = SoftKeyInfoFactory.CreateInstance(m_InterleaverType);
			m_HPCodeRate = SoftKeyInfoFactory.CreateInstance(m_HPCodeRate);
			m_LPCodeRate = SoftKeyInfoFactory.CreateInstance(m_LPCodeRate);
			m_BERCountType = SoftKeyInfoFactory.CreateInstance(m_BERCountType);
			m_BERBitCount = SoftKeyInfoFactory.CreateInstance(m_BERBitCount);
			m_payloadType = SoftKeyInfoFactory.CreateInstance(m_payloadType);

			ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupDecodePanelInfo));

			//
			// softKeyUIOnOff
			//
			m_TPSAutoDetector.ButtonStyle = RotaryStyle.OnOff; 
			m_TPSAutoDetector.LabelText1 = resources.GetString("TPSStateLabelText1");
			m_TPSAutoDetector.AddElement("On", true);
			m_TPSAutoDetector.AddElement("Off", false);
			m_TPSAutoDetector.Enabled = true;
			m_TPSAutoDetector.UserEnabled = true;
			m_TPSAutoDetector.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState");
			m_TPSAutoDetector.Click = new EventHandler(this.OnDecodeClick); 
			m_TPSAutoDetector.Position = 0;			
			m_TPSAutoDetector.HelpContext = 31152;

			//
			// softKeyUIInnerInterlv 
			//
			//Drill-Down  Inner Interleaver Tpye
			m_InterleaverType.ButtonStyle = OneOfNBranchStyle.OneOfN;
			m_InterleaverType.LabelText1 = resources.GetString("InterleaverLabelText1");
			m_InterleaverType.LabelText2 = resources.GetString("InterleaverLabelText2");
			m_InterleaverType.UserEnabled = true; 
			m_InterleaverType.BranchContext = new SoftPanelActivationInfo(typeof(InnerInterleaverPanelInfo)); 
			m_InterleaverType.SelectedDataParameter =   _dataDictionary.SafeGet<IEnumParameter>("InnerInterlvType") as IParameter;
			m_InterleaverType.Position = 1;
			m_InterleaverType.HelpContext = 31120;
			
			//
			// HPRate
			//
			m_HPCodeRate.ButtonStyle = OneOfNBranchStyle.BranchItem;
			m_HPCodeRate.LabelText1 = resources.GetString("HPCodeRateLabelText1");
			m_HPCodeRate.UserEnabled = true; 
			m_HPCodeRate.BranchContext = new SoftPanelActivationInfo(typeof(HPCodeRatePanelInfo)); 
			m_HPCodeRate.SelectedDataParameter =   _dataDictionary.SafeGet<IEnumParameter>("HPCodeRate") as IParameter;
			m_HPCodeRate.Position = 2;
			m_HPCodeRate.HelpContext = 31134;

			//
			// LPRate
			//
			m_LPCodeRate.ButtonStyle = OneOfNBranchStyle.BranchItem;
			m_LPCodeRate.LabelText1 = resources.GetString("LPCodeRateLabelText1");
			m_LPCodeRate.UserEnabled = true; 
			m_LPCodeRate.BranchContext = new SoftPanelActivationInfo(typeof(LPCodeRatePanelInfo)); 
			m_LPCodeRate.SelectedDataParameter =   _dataDictionary.SafeGet<IEnumParameter>("LPCodeRate") as IParameter;
			m_LPCodeRate.Position = 3;
			m_LPCodeRate.HelpContext = 31136;

			//
			// BERCounterType
			//
			m_BERCountType.ButtonStyle = OneOfNBranchStyle.OneOfN;
			m_BERCountType.LabelText1 = resources.GetString("BERCountTypeLabelText1");
			m_BERCountType.LabelText2 = resources.GetString("BERCountTypeLabelText2");
			m_BERCountType.UserEnabled = true; 
			m_BERCountType.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupBERTypePanelInfo));
			m_BERCountType.SelectedDataParameter =   _dataDictionary.SafeGet<IEnumParameter>("BERCountType") as IParameter;
			m_BERCountType.Position = 4;
			m_BERCountType.HelpContext = 31212;
			//
			// BERBitCount
			//
			m_BERBitCount.ButtonStyle = ActiveFunctionStyle.Read_Write; 
			m_BERBitCount.LabelText1 = resources.GetString("BERBitCountLabelText1");
			m_BERBitCount.UserEnabled = true; 
			m_BERBitCount.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("BERBitCount") as IParameter;
			m_BERBitCount.Position = 5;
			m_BERBitCount.HelpContext = 31217;

			//
			// Payload
			//
			m_payloadType.ButtonStyle = RotaryStyle.OnOff;
			m_payloadType.LabelText1 = resources.GetString("PayloadTypeLabelText1");
			m_payloadType.AddElement("NullPacket",Enum.ToObject(typeof(enumPayload), (int)enumPayload.NullPacket));
			m_payloadType.AddElement("Data",Enum.ToObject(typeof(enumPayload), (int)enumPayload.Data));
			m_payloadType.UserEnabled = true;
			m_payloadType.Enabled = true;
			m_payloadType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PayloadType");
			m_payloadType.Position = 6;		
			m_payloadType.HelpContext = 31157;
			//
			// Soft key panel + sk's
			//
			Add(m_TPSAutoDetector);
			Add(m_InterleaverType);
			Add(m_HPCodeRate);
			Add(m_LPCodeRate);
			Add(m_BERCountType);
			Add(m_BERBitCount);
			Add(m_payloadType);
			//
			//	Soft kay panel info
			//

			// This will be the title of the panel
			Title = resources.GetString("Title");
			// This is used by code to activate the panel
			Name = "EVMMeasSetupDecodePanelInfo";
			ActiveContext = new EventHandler(OnActiveContext);
		}

		/// <summary>
		/// Property to get the TPS auto Decoding state.
		/// This is a public property
		/// </summary>
		public IRotarySoftKeyInfo TPSAutoDetector
		{
			get { return m_TPSAutoDetector; }
		}
		#region UI Handlers

		private void OnActiveContext(object sender, EventArgs e)
		{
			TransState_ValueChanged();
			DecodingState_ValueChanged();
		}

		private void TransState_ValueChanged()
		{
			if(!(bool)_dataDictionary.SafeGet<IBooleanParameter>("Transmission").Value)
			{
				m_LPCodeRate.Enabled = false;
			}
			else
			{
				m_LPCodeRate.Enabled = true;
			}
		}

		private void DecodingState_ValueChanged()
		{
			if(!(bool)_dataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value)
			{
				m_BERCountType.Enabled = false;
				m_BERBitCount.Enabled = false;
			}
			else
			{
				m_BERCountType.Enabled = true;
				m_BERBitCount.Enabled = true;
			}
		}

		private void OnDecodeClick(object sender, EventArgs e)
		{
			if((bool)_dataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value)
			{
				m_BERCountType.Enabled = false;
				m_BERBitCount.Enabled = false;
			}
			else
			{
				m_BERCountType.Enabled = true;
				m_BERBitCount.Enabled = true;
			}
		}
		#endregion

	}
}
