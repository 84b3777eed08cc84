/*
 * Builds the Meas Optimization soft panel, which the Meas Setup panel's Optimization key opens:
 * three mutually exclusive keys labelled Best Speed, Balanced and Best Accuracy. The constructor
 * creates and labels the keys, groups them in a one-of-N list bound to the MeasMethod enum
 * parameter, then gives each key the SenseStateFactory.MeasOpt value it stands for. Pressing a key
 * returns to the previous panel, and three read-only properties hand out the keys.
 */
using System.Windows.Forms;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument;
using Agilent.SA.Application;
using Agilent.SA.Display;
using Agilent.SA.Dsp;
using Agilent.SA.EventLog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.DataLib;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
	public class MeasOptimizationPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_SpeedButton;
		private IOneOfNSelectionSoftKeyInfo m_BalancedButton;
		private IOneOfNSelectionSoftKeyInfo m_AccuracyButton;

		public MeasOptimizationPanelInfo(IDataDictionary dic) : base(dic)
		{
		
			// The keys must exist before the one-of-N list is built, because the list takes the
			// three field references as they are at that moment; built earlier, it would hold
			// nulls.
			InitializePanel();

			OneOfNInfoList oneOfNInfoList 
				= new OneOfNInfoList(new IOneOfNSelectionInfo[] {m_SpeedButton,
																 m_BalancedButton,
																 m_AccuracyButton});
 
			// Binding the group to MeasMethod ties which key shows as selected to the value of
			// that enum parameter.
			oneOfNInfoList.BindParameter = _dataDictionary["MeasMethod"] as IEnumParameter;
					
			base.OneOfNInfoListCollection.Add(oneOfNInfoList);
 
			BindData();

		}

		private void BindData()
		{
			// Each key's ButtonData is the MeasOpt value matching its label; for example, the
			// Balanced key carries MeasOpt.Balanced.
			m_SpeedButton.ButtonData	= SenseStateFactory.MeasOpt.BestSpeed;
			m_BalancedButton.ButtonData	= SenseStateFactory.MeasOpt.Balanced;
			m_AccuracyButton.ButtonData	= SenseStateFactory.MeasOpt.BestAccuracy;
		}


		private void InitializePanel()
		{
			
			m_SpeedButton = SoftKeyInfoFactory.CreateInstance(m_SpeedButton);
			m_BalancedButton = SoftKeyInfoFactory.CreateInstance(m_BalancedButton);
			m_AccuracyButton = SoftKeyInfoFactory.CreateInstance(m_AccuracyButton);

			m_SpeedButton.ButtonStyle	= ImmediateActionStyle.Regular;
			m_SpeedButton.LabelText1	= "Best Speed";
			m_SpeedButton.Name			= "m_SpeedButton";
			m_SpeedButton.UserEnabled	= false;
			// ReturnToPrevious makes a press on this key leave the panel for the one it was opened
			// from.
			m_SpeedButton.BranchContext	= SoftPanelInfo.ReturnToPrevious;
			
			m_BalancedButton.ButtonStyle	= ImmediateActionStyle.Regular;
			m_BalancedButton.LabelText1		= "Balanced";
			m_BalancedButton.Name			= "m_BalancedButton";
			m_BalancedButton.UserEnabled	= false;
			m_BalancedButton.BranchContext	= SoftPanelInfo.ReturnToPrevious;

			m_AccuracyButton.ButtonStyle	= ImmediateActionStyle.Regular;
			m_AccuracyButton.LabelText1		= "Best Accuracy";
			m_AccuracyButton.Name			= "m_AccuracyButton";
			m_AccuracyButton.UserEnabled	= false;
			m_AccuracyButton.BranchContext	= SoftPanelInfo.ReturnToPrevious;

			base.Add(m_SpeedButton);
			base.Add(m_BalancedButton);
			base.Add(m_AccuracyButton);

			base.Name	= "MeasOptimizationPanelInfo";
			base.Title	= "Meas Optimization";


		}

		public IOneOfNSelectionSoftKeyInfo SpeedKey
		{
			get
			{
				return this.m_SpeedButton;
			}
		}

		public IOneOfNSelectionSoftKeyInfo BalanceKey
		{
			get
			{
				return this.m_BalancedButton;
			}
		}

		public IOneOfNSelectionSoftKeyInfo AccuracyKey
		{
			get
			{
				return this.m_AccuracyButton;
			}
		}

	}
}
