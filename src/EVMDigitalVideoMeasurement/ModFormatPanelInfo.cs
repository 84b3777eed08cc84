/*
 * Builds the modulation format soft panel with QPSK, 16QAM and 64QAM one-of-N keys at positions 0
 * to 2, bound as one list to the "Mod Format" enum parameter. On each ActiveContext event, the
 * Enabled state of the QPSK key follows the "Transmission" boolean parameter. Any key click calls
 * Previous().
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.CommandAutomation.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	#region ModFormatPanelInfo
	/// <summary>
	/// Mod Format Panel
	/// </summary>
	internal class ModFormatPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_QPSK;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_QAM16;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_QAM64;

		public ModFormatPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
			InitializeComponent();
			BindData();
		}
		
		private void InitializeComponent()
		{
			ResourceManager resManager = new ResourceManager(typeof(ModFormatPanelInfo));

			HelpContext = 31110;
			m_QPSK = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QPSK);
			m_QAM16 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM16);
			m_QAM64 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_QAM64);
			
			m_QPSK.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_QPSK.LabelText1 = resManager.GetString("QPSKLabelText1");
			m_QPSK.Name = "QPSK";
			m_QPSK.UserEnabled = true;
			m_QPSK.ButtonData = enumModFormat._QPSK;
			m_QPSK.Click = new EventHandler(Key_Clicked);
			m_QPSK.Position = 0;
			
			m_QAM16.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_QAM16.LabelText1 = resManager.GetString("QAM16LabelText1");
			m_QAM16.Name = "16QAM";
			m_QAM16.UserEnabled = true;
			m_QAM16.ButtonData = enumModFormat._QAM16;
			m_QAM16.Click = new EventHandler(Key_Clicked);
			m_QAM16.Position = 1;
			
			m_QAM64.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_QAM64.LabelText1 = resManager.GetString("QAM64LabelText1");
			m_QAM64.Name = "64QAM";
			m_QAM64.UserEnabled = true;
			m_QAM64.ButtonData = enumModFormat._QAM64;
			m_QAM64.Click = new EventHandler(Key_Clicked);
			m_QAM64.Position = 2;
			
			Add(m_QPSK);
			Add(m_QAM16);
			Add(m_QAM64);
			
			this.Title = resManager.GetString("Title");
			this.Name = "Mod Format";
                        this.ActiveContext = new EventHandler(OnActiveContext);
		}

		private void BindData()
		{
			Agilent.SA.Application.OneOfNInfoList modFormateInfoList = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { m_QPSK, m_QAM16, m_QAM64 });

			modFormateInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Mod Format");
			OneOfNInfoListCollection.Add(modFormateInfoList);
		}

                /// <summary>
		/// Check if the current button should be enabled or not
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
		{
			// QPSK is disabled while Transmission is true and enabled while it is false. The 16QAM
			// and 64QAM keys are not touched here and keep their own Enabled state.
			if ((_dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Transmission")).Value)
			{
				m_QPSK.Enabled = false;
			}
            else
			{ 
				m_QPSK.Enabled = true;
			}
		}

		private void Key_Clicked(object sender, EventArgs e)
		{
			Previous();
		}
	}
	#endregion ModFormatPanelInfo
}
