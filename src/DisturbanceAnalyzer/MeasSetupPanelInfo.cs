/*
 * Builds the measurement setup softkey menu for the disturbance analyzer. The constructor loads
 * the "EMIReceiver" resource manager, takes the measurement and view container from args, reads
 * the CISPR limit, user limit and limit selection parameters, and adds the Select Disturbance,
 * Disturbance List, Setup Table and Meas Preset keys. It then shows the graph and subscribes to
 * m_isStart so Setup Table is disabled while the measurement runs. Disturbance List hands the same
 * measurement and view container on to DistListPanelInfo.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	/// <summary>
	/// Measurement Setup Panel Info
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		// Softkeys
		protected IActiveFunctionSoftKeyInfo m_selectDist;
		protected IBranchSoftKeyInfo m_distList;
		protected IBranchSoftKeyInfo m_setupTable;
		protected IActiveFunctionSoftKeyInfo m_correction;
		protected IActiveFunctionSoftKeyInfo m_clickRateLq;
		protected IActiveFunctionSoftKeyInfo m_clickLimit;
		protected IBranchSoftKeyInfo m_factorF;
		protected IOneOfNMenuSoftKeyInfo m_limit;
		protected IGreenSoftKeyInfo m_measPreset;

		// Fields - Amplitude Parameters
		private IAmplitudeParameter m_cisprLimit;
		private IAmplitudeParameter m_userLimit;
		private IEnumParameter m_limitSelection;

		private DanViewContainer m_vc;
		private DanMeasurement m_meas;

		ISAResourceManager m_resources;
		ISAResourceManagerFactory factory;
		
	    /// <summary>
	    /// args must hold the DanMeasurement at index 0 and the DanViewContainer at index 1; other
	    /// types or a shorter array make the casts throw.
	    /// </summary>
	    public MeasSetupPanelInfo(IDataDictionary data, object[] args)
	           : base(data, args)
	    {
		factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
		m_resources = factory.GetResourceManager("EMIReceiver");
		m_meas = (DanMeasurement)args[0];
		m_vc = (DanViewContainer)args[1];
		// General Panel Information
		Name = "MeasSetupPanelInfo";
		Title = SoftpanelResources.MeasSetupTitle;
		HelpContext = 47025;
		// These three parameters are read once here and used later by UpdateSupplemental to build
		// the limit readback.
		m_cisprLimit = _dataDictionary[NameStrings.CisprLimit] as IAmplitudeParameter;
		m_userLimit = _dataDictionary[NameStrings.UserLimit] as IAmplitudeParameter;
		m_limitSelection = _dataDictionary[NameStrings.LimitSelection] as IEnumParameter;

		    // Branch Key
		m_selectDist = AddActiveFunctionKey(ActiveFunctionStyle.Radio, SoftpanelResources.SelectDisturbance);
		// Associate the SelectedDist data object to the SoftKey
		m_selectDist.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDist);
		m_selectDist.KeyState = SoftKeyStates.Enabled;
		m_selectDist.HelpContext = 47026;
		m_selectDist.Position = 0;
	

		m_distList = AddBranchKey(BranchStyle.Menu, SoftpanelResources.DisturbanceList);
		m_distList.Position = 1;
		// The array order, measurement then view container, must match the casts of args[0] and
		// args[1] in the DistListPanelInfo constructor.
		m_distList.BranchContext = new SoftPanelActivationInfo(typeof(DistListPanelInfo), new object[] { m_meas, m_vc });
		m_distList.HelpContext = 47027;

   
		m_setupTable = AddBranchKey(BranchStyle.Normal, SoftpanelResources.SetupTable);
		// Setup Table sits at position 3, so position 2 stays empty in this menu.
		m_setupTable.Position = 3;
		m_setupTable.BranchContext = new SoftPanelActivationInfo(typeof(SetupTablePanelInfo));
		// Besides branching to SetupTablePanelInfo, the click also shows the measurement setup
		// control in the view container.
		m_setupTable.Click = OnSetupTableClick;
		m_setupTable.HelpContext = 47046;

		m_measPreset = AddGreenKey(GreenButtonStyle.Execute, SoftpanelResources.MeasPreset);
		m_measPreset.Click = OnMeasPresetClick;
		m_measPreset.HelpContext = 47066;
		m_measPreset.Position = 6;

		// Set the softkey focus
		ActiveFunction = m_selectDist;

		// Initialize view
		m_vc.ShowGraph();

		// register an Event Handler to know when the measurement has started
		AddEventInfo(_dataDictionary[NameStrings.m_isStart], OnIsStartChanged, "AfterValueChanged", true);

	}

		

		private void AutoReturn(object sender, EventArgs e)
		{
			m_vc.PanelBase.Previous();
		}

		private void OnMeasPresetClick(object sender, EventArgs e)
		{
		
			if (m_meas != null)
			{
				// Preset runs only when a measurement was supplied; otherwise the click does
				// nothing.
				m_meas.Preset();
		    }
		}

		
		private void OnActivated(object sender, EventArgs e)
		{
			IEnumParameter p = _dataDictionary[NameStrings.Factorf] as IEnumParameter;
		
			// Maps the Factorf value to its readback text: FactorfOne shows "1", FactorfHalf
			// "0.5", FactorfSixSev "0.66", and any other value "Off".
			if( p.Value.Equals( (Factorf)FactorfValueEnum.FactorfOne))
				m_factorF.SupplementalText = "1";
			else if( p.Value.Equals( (Factorf)FactorfValueEnum.FactorfHalf))
				m_factorF.SupplementalText = "0.5";
			else if( p.Value.Equals( (Factorf)FactorfValueEnum.FactorfSixSev))
				m_factorF.SupplementalText = "0.66";
			else 
				m_factorF.SupplementalText = "Off";
			
		}

		// Updates the readback values on the limits softkey
		private void UpdateSupplemental(object sender, EventArgs e)
		{
			// The two readback lines together read, for example, "[Use Table" and ": <CISPR
			// limit>]"; any selection other than UseTable shows the user-defined limit.
			if ( m_limitSelection.Value.Equals( LimitSelection.UseTable ) )
			{
				m_limit.Readback1 = "[Use Table";
				m_limit.Readback2 = ": " +
					m_cisprLimit.ToString() +
					"]";
			}
			else
			{
				m_limit.Readback1 = "[User Defined";
				m_limit.Readback2 = ": " +
					m_userLimit.ToString() +
					"]";
			}
		}

		private void OnMeasSetupButtonClick(object sender, EventArgs e)
		{
			m_vc.ShowMeasSetupControl();
		}

		private void OnSetupTableClick(object sender, EventArgs e)
		{
		
			m_vc.ShowMeasSetupControl();
		}

		private void OnIsStartChanged(object sender, EventArgs e)
		{
			// If the parameter is missing, the key keeps its current state; true disables Setup
			// Table and false enables it again.
			IBooleanParameter flg = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.m_isStart);
			if (flg != null)
			{
				// 'Setup Table' is not allowed while the measurement is running.
				if (flg.Value == true)
				{
					m_setupTable.Enabled = false;
				}
				else
				{
					m_setupTable.Enabled = true;
				}


			}
		}


		// Description:
		//	Posts an advisory message that the measurement is running.
		private void OnButton_DisabledClick(object sender, EventArgs e)
		{
			// The advisory is posted only when a message service is available; otherwise the click
			// does nothing.
			IMessageService ms = InstrumentServiceProvider.GetService <IMessageService> ();
			if ( ms != null )
			{
				ms.PostAdvisoryMsg( m_resources.GetMessage( "EMIReceiver.MeasurementRunning" ) );
			}
		}
		
	}
}
