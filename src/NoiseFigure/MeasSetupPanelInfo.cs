/*
 * Builds the two-page Meas Setup soft-key panel for the noise figure measurement and keeps some of
 * its keys in step with live data-dictionary parameters. The constructor reads the measurement and
 * view from its arguments, fetches shared parameters, then fills page 1 and page 2 around a page
 * break. Branch keys hand the measurement, view or this panel to the sub-panels they open, while
 * immediate and preset keys call straight into the measurement. ConnectEvents subscribes handlers
 * that re-enable Calibrate Now, relabel the cal setup key and toggle the preselector key whenever
 * their source parameters change, and DisconnectEvents removes the same four.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_AverageNum;
		private IBranchSoftKeyInfo m_ENRSetup;
		private IBranchSoftKeyInfo m_CalSetup;
		private IImmediateActionSoftKeyInfo m_CalibrateNow;
		private IImmediateActionSoftKeyInfo m_OptimisePreselector;		
		private IBranchSoftKeyInfo m_LossComp;
		private IBranchSoftKeyInfo m_Limits;
		private IActiveFunctionSoftKeyInfo m_NoiseSourceSettlingTime;		
		private IGreenSoftKeyInfo m_MeasPreset;

		private NoiseFigureMeasurement m_Meas;
		private NoiseFigureViewContainer m_MeasView;

		private IBooleanParameter m_MeasValid;
		private Hashtable m_PlatformDB;
		private IEnumParameter m_CalType;
		private IListParameter m_MeasFreqList;
		private IEnumParameter m_NoiseSourceState;

		public MeasSetupPanelInfo(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
			// args must hold the measurement at index 0 and its view container at index 1; a wrong
			// type fails the cast, and a null or shorter array throws before any key is built.
			m_Meas = (NoiseFigureMeasurement)args[0];
			m_MeasView = (NoiseFigureViewContainer)args[1];

			// These lookups must come before InitPage1 and InitPage2, which read the calibration
			// type, noise source state, validity flag and platform database while building keys.
			m_MeasValid = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
			m_PlatformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			m_CalType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
			m_MeasFreqList = _dataDictionary.SafeGet<IListParameter>(NameStrings.MeasFreqList);
			m_NoiseSourceState = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseSourceState);

			InitPage1();
            // Keys added after the break go on the second page, so InitPage2 numbers its positions
            // from 0 again.
            this.AddPageBreak();	
			InitPage2();

			this.Name = "MeasSetup";
			this.Title = SoftpanelResources.MeasSetupTitle;
			this.HelpContext = 27421;
			// Set last because m_AverageNum is only assigned inside InitPage1.
			this.ActiveFunction = m_AverageNum;
		}

		private void InitPage1()
		{            
			m_AverageNum = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AverageNum);
			m_AverageNum.Name = "_averageNum";  
			m_AverageNum.ButtonStyle = ActiveFunctionStyle.IntStyle;
			m_AverageNum.Position = 0;
			m_AverageNum.SetMultilineLabels(SoftpanelResources.AverageNumber);
			m_AverageNum.BinaryVisible = true;
			m_AverageNum.KeyState = SoftKeyStates.Deselected;
			// The key edits the average count, and its binary toggle edits the average state,
			// shown as On on the left and Off on the right.
			m_AverageNum.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("Sweep Average Number");
			m_AverageNum.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Average State");
			m_AverageNum.BinaryLeftText = SoftpanelResources.On;
			m_AverageNum.BinaryRightText = SoftpanelResources.Off;
			m_AverageNum.HelpContext = 27422;
			m_AverageNum.UserEnabled = true;
			m_AverageNum.Enabled = true;
			Add(m_AverageNum);

			m_ENRSetup = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ENRSetup);			
			m_ENRSetup.Name = "_ENRSetup";			
			m_ENRSetup.Position = 1;
			m_ENRSetup.SetMultilineLabels(SoftpanelResources.ENR);
			m_ENRSetup.HelpContext = 27424;
			m_ENRSetup.BranchContext = new SoftPanelActivationInfo(typeof(ENRPanelInfo1), new object[] { m_Meas, m_MeasView });
			Add(m_ENRSetup);

			m_CalSetup = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_CalSetup);			
			m_CalSetup.Name = "_calSetup";			
			m_CalSetup.ButtonStyle = SoftpanelStyles.BranchSupplemental;
			m_CalSetup.Position = 2;
			m_CalSetup.SetMultilineLabels(SoftpanelResources.CalSetup);			
			m_CalSetup.Enabled = true;
			m_CalSetup.KeyState = SoftKeyStates.Deselected;
			// Any calibration type other than Internal shows the user-cal label;
			// CalTypeValueChanged repeats this choice, so both must change together.
			if ((CalType)(int)m_CalType.Value != CalType.Internal)
			{
				m_CalSetup.SetMultilineSupplemental(SoftpanelResources.UserCal);
			}
			else
			{
				m_CalSetup.SetMultilineSupplemental(SoftpanelResources.InternalCal);
			}
			m_CalSetup.UserEnabled = false;
			m_CalSetup.Visible = true;
			m_CalSetup.HelpContext = 27463;
			// Unlike the other branches, this one passes the panel itself rather than the view
			// container.
			m_CalSetup.BranchContext = new SoftPanelActivationInfo(typeof(CalSetupPanelInfo), new object[]{ m_Meas, this });
			Add(m_CalSetup);

			m_CalibrateNow = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_CalibrateNow);			
			m_CalibrateNow.Name = "_calibrateNow";			
			m_CalibrateNow.ButtonStyle = SoftpanelStyles.Immediate;
			m_CalibrateNow.Position = 3;
			m_CalibrateNow.SetMultilineLabels(SoftpanelResources.CalibrateNow);			
			m_CalibrateNow.Click += new EventHandler(CalNowClicked);			
			// Only the starting state is set here; NoiseSourceStateValueChanged and
			// MeasValidChanged recompute it afterwards.
			m_CalibrateNow.Enabled = CheckCalAvailable();
		
			m_CalibrateNow.HelpContext = 27472;
			Add(m_CalibrateNow);
			
			m_LossComp = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_LossComp);			
			m_LossComp.Name = "_lossComp";			
			m_LossComp.ButtonStyle = SoftpanelStyles.Branch;
			m_LossComp.Position = 4;
			m_LossComp.SetMultilineLabels(SoftpanelResources.LossComp);
			m_LossComp.BranchContext = new SoftPanelActivationInfo(typeof(LossCompPanelInfo), new object[] { m_MeasView });
			m_LossComp.HelpContext = 27474;
			Add(m_LossComp);

			m_Limits = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_Limits);			
			m_Limits.Name = "_limits";			
			m_Limits.ButtonStyle = SoftpanelStyles.Branch;
			m_Limits.Position = 5;
			m_Limits.SetMultilineLabels(SoftpanelResources.Limits);
			m_Limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo), new object[]{ m_Meas, m_MeasView});
			m_Limits.HelpContext = 27492;
			Add(m_Limits);			
		}

		private void InitPage2()
		{
			m_OptimisePreselector = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_OptimisePreselector);			
			m_OptimisePreselector.Name = "_optimisePreselector";			
			m_OptimisePreselector.ButtonStyle = SoftpanelStyles.ImmediateNoArrow;
			m_OptimisePreselector.Position = 0;
			m_OptimisePreselector.SetMultilineLabels(SoftpanelResources.OptimizePreselector);
			m_OptimisePreselector.Click += new EventHandler(OptPreselctorClicked);
			m_OptimisePreselector.HelpContext = 27498;

			// The platform database must hold a boxed bool under this key, or the cast throws.
			// Without preselector hardware a blank key takes position 0, but the key object is
			// still built, and MeasFreqListValueChanged still sets its Enabled.
			if ((bool)m_PlatformDB["PreselHwExists"] == false)
			{
				AddBlankKey();
			}
			else
			{
				Add(m_OptimisePreselector);
			}

			// This only disables the key; enabling it when high-band frequencies appear is left to
			// MeasFreqListValueChanged.
			if (!m_Meas.AnyHighBandFreqsInMeasList(false))
			{
				m_OptimisePreselector.Enabled = false;
			}

			m_NoiseSourceSettlingTime = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NoiseSourceSettlingTime);			
			m_NoiseSourceSettlingTime.Name = "_noiseSourceSettlingTime";			
			m_NoiseSourceSettlingTime.ButtonStyle = ActiveFunctionStyle.NoArrowStyle;
			m_NoiseSourceSettlingTime.Position = 1;
			m_NoiseSourceSettlingTime.SetMultilineLabels(SoftpanelResources.NoiseSourceSettlingTime);
			m_NoiseSourceSettlingTime.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<ITimeParameter>(NameStrings.NoiseSourceSettlingTime);
			m_NoiseSourceSettlingTime.HelpContext = 27499;
			Add(m_NoiseSourceSettlingTime);			
					
			m_MeasPreset = (IGreenSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MeasPreset);           
			m_MeasPreset.ButtonStyle = SoftpanelStyles.Green;
			m_MeasPreset.KeyState = SoftKeyStates.Deselected;
			m_MeasPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
			m_MeasPreset.Name = "_MeasPreset";
			// Position 5 on page 2; this method places no key at positions 2 to 4 there.
			m_MeasPreset.Position = 5;
			m_MeasPreset.SelectedKeyState = false;
			m_MeasPreset.UserEnabled = false;
			m_MeasPreset.Visible = true;
			// Added with +=, as for the other keys' Click handlers.
			m_MeasPreset.Click += new EventHandler(OnMeasPresetClick);
			m_MeasPreset.HelpContext = 27500;
			Add(m_MeasPreset);			
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Each subscription here has a matching removal in DisconnectEvents; removing with a
			// new delegate works because delegates to the same instance method compare equal.
			m_NoiseSourceState.AfterValueChanged += new EventHandler(NoiseSourceStateValueChanged);
			m_MeasValid.AfterValueChanged += new EventHandler(MeasValidChanged);
			m_CalType.AfterValueChanged += new EventHandler(CalTypeValueChanged);
			m_MeasFreqList.AfterValueChanged += new EventHandler(MeasFreqListValueChanged);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_NoiseSourceState.AfterValueChanged -= new EventHandler(NoiseSourceStateValueChanged);
			m_MeasValid.AfterValueChanged -= new EventHandler(MeasValidChanged);
			m_CalType.AfterValueChanged -= new EventHandler(CalTypeValueChanged);
			m_MeasFreqList.AfterValueChanged -= new EventHandler(MeasFreqListValueChanged);
		}

        private bool CheckCalAvailable()
        {
			// Calibrate Now is allowed only while the noise source state is Off and the
			// measurement is valid; for example, state Off with MeasValid false gives false, as
			// does any other state with MeasValid true.
			bool enabled = (NoiseFigureEnums.NoiseSourceState)(int)m_NoiseSourceState.Value == NoiseFigureEnums.NoiseSourceState.Off;
            
            //Disable if measurement is invalid
            if (!m_MeasValid.Value)
            {
                enabled = false;
            }

            return enabled;
        }  
  
		private void NoiseSourceStateValueChanged(object sender, EventArgs e)
		{
			m_CalibrateNow.Enabled = CheckCalAvailable();
		}
        private void MeasValidChanged(object sender, EventArgs e)
        {
            m_CalibrateNow.Enabled = CheckCalAvailable();
        }

		private void CalNowClicked(object sender, EventArgs s)
		{
			// Control goes straight to the measurement; this panel keeps no calibration state of
			// its own.
			m_Meas.DoCalibrateNow();
		}

		private void MeasFreqListValueChanged(object sender, EventArgs e)
		{
			// Sets Enabled both ways, so the preselector key follows every change to the frequency
			// list.
			if (m_Meas.AnyHighBandFreqsInMeasList(false))
			{
				m_OptimisePreselector.Enabled = true;
			}
			else
			{
				m_OptimisePreselector.Enabled = false;
			}
		}
		private void OptPreselctorClicked(object sender, EventArgs s)
		{
			m_Meas.DoOptimisePreselector();
		}

		private void OnMeasPresetClick(object sender, EventArgs e)
		{
			m_Meas.Preset();
		}

		private void CalTypeValueChanged(object sender, EventArgs e)
		{
			// Mirrors the label choice made in InitPage1.
			if ((CalType)(int)m_CalType.Value != CalType.Internal)
			{
				m_CalSetup.SetMultilineSupplemental(SoftpanelResources.UserCal);
			}
			else
			{
				m_CalSetup.SetMultilineSupplemental(SoftpanelResources.InternalCal);
			}
		}
	}
}
