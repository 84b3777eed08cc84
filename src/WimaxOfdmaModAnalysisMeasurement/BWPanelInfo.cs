/*
 * Builds the BW panel with one Info BW key. The constructor creates the key before BindData binds
 * it to the SetupInfoBw frequency parameter, so that order must hold.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.SetupParameters;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public class BWPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_InfoBW_Btn;

		public BWPanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
			InitializeHelpID();
			BindData();
		}

		private void BindData()
		{
			m_InfoBW_Btn.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SetupInfoBw");
		}

		private void InitializeHelpID()
		{
		}

		private void InitializeComponent()
		{
			m_InfoBW_Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_InfoBW_Btn);
			m_InfoBW_Btn.HelpContext = 20256;
			m_InfoBW_Btn.LabelText1 = "Info BW";
			m_InfoBW_Btn.Name = "m_InfoBW_Btn";

			Add(m_InfoBW_Btn);

			HelpContext = 20374;
			Title = "BW";
		}
	}
}
