/*
 * Builds the inner interleaver soft panel with Native and In-depth one-of-N keys, bound as one
 * list to the "InnerInterlvType" enum parameter. Both keys start with UserEnabled false. Each time
 * the panel's ActiveContext handler fires, the Enabled flag of In-depth is also recomputed from
 * the "FFT Size" and "Radio Std" parameters. Clicking either key calls Previous().
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.CommandAutomation.Data;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	#region InnerInterleaverPanelInfo
	/// <summary>
	/// Inner Interleaver Panel
	/// </summary>
	internal class InnerInterleaverPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_Native;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_InDepth;

		public InnerInterleaverPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
			InitializeComponent();
			BindData();
		}
		
		private void InitializeComponent()
		{
			ResourceManager resManager = new ResourceManager(typeof(InnerInterleaverPanelInfo));

			HelpContext = 31120;  
			m_Native = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Native);
			m_InDepth = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_InDepth);
			
			m_Native.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_Native.LabelText1 = resManager.GetString("NativeLabelText1");
			m_Native.Name = "Native";
			m_Native.UserEnabled = false;
			m_Native.ButtonData = enumInnerInterleaver.Native;
			m_Native.Click = new EventHandler(OnClicked);
			m_Native.Position = 0;
			
			m_InDepth.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_InDepth.LabelText1 = resManager.GetString("IndepthLabelText1");
			m_InDepth.Name = "In-depth";
			m_InDepth.UserEnabled = false;
			m_InDepth.ButtonData = enumInnerInterleaver.In_depth;
			m_InDepth.Click = new EventHandler(OnClicked);
			m_InDepth.Position = 1;
			
			Add(m_Native);
			Add(m_InDepth);
			
			this.Title = resManager.GetString("Title");
			this.Name = "Inner Interleaver";
                        this.ActiveContext = new EventHandler(OnActiveContext);
		}

		private void BindData()
		{
			Agilent.SA.Application.OneOfNInfoList interleaverModeInfoList = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { m_Native, m_InDepth });

			interleaverModeInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("InnerInterlvType");
			OneOfNInfoListCollection.Add(interleaverModeInfoList);
		}


		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo NativeButton
		{
			get {return m_Native;}
		}
		
		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo InDepthButton
		{
			get {return m_InDepth;}
		}

                /// <summary>
                /// Delegates to ModeorTransState_ValueChanged, so the In-depth key reflects the
                /// parameter values current when this event is raised.
                /// </summary>
                private void OnActiveContext(object sender, EventArgs e)
                {
                    ModeorTransState_ValueChanged();
                }

                /// <summary>
				/// change InDepth ON/Off based on Checking ValueChanged
				/// </summary>
                private void ModeorTransState_ValueChanged()
                {
                    // In-depth is disabled when FFT Size equals enumFFTSize._8192 or Radio Std
                    // equals enumRadioStd.LTE. For example, _8192 with any standard gives
                    // disabled, while another size with a non-LTE standard gives enabled. Both
                    // values are read from the dictionary on every call.
                    if ((_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("FFT Size").Value).Equals(enumFFTSize._8192)
                        || (_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Std").Value).Equals(enumRadioStd.LTE))
                    {
                        m_InDepth.Enabled = false;
                    }
                    else
                    {
                        m_InDepth.Enabled = true;
                    }
                }

		private void OnClicked(object sender, EventArgs e)
		{
			Previous();
                }
	}
	#endregion InnerInterleaverPanelInfo
}
