/*
 * Builds the soft-key panel for editing the analysis steps of the active list-sequence
 * acquisition, binding most keys to data-dictionary parameters so that editing a key edits the
 * parameter. The constructor looks up the parameters, creates the keys, then runs
 * TotalAnalysisSteps_ValueChanged once so the insert and delete keys match the current step counts
 * before any change event arrives. The insert and delete handlers do not move step data
 * themselves: they record, in static fields of FlexCapCommonFunctions, that an insert or delete is
 * under way and which step it targets, then change the step count by one. Parameter events
 * subscribed in ConnectEvents, and the opening of the panel, push their key updates onto the
 * panel's UI thread through SafeBeginInvoke. UpdateAllKeys locks the editing keys unless the
 * cooperation type is None or Base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	internal class FlexCapAnalysisStepSetupPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Supplies the localized panel title and key labels, looked up by resource key.
		/// </summary>
		private ResourceManager m_ResourceManager;

		/// <summary>
		/// Shown as the Meas Bit Map key's supplemental text and watched so that text follows its
		/// changes.
		/// </summary>
		private IIntParameter m_AnalysisStepMeasBitMapActive;
		/// <summary>
		/// Step counts per acquisition, indexed by m_CurrentAcquisition minus one; acquisition 1
		/// reads element 0.
		/// </summary>
		private IIntParameterArray m_NumberOfAnalysisSteps;

		/// <summary>
		/// Step count of the active acquisition; the insert and delete handlers add or subtract one
		/// from it.
		/// </summary>
		private IIntParameter m_NumberOfAnalysisStepActive;
		private IIntParameter m_CurrentAcquisition;
		private IIntParameter m_AnalysisStepActive;
		/// <summary>
		/// Compared with 1 and with FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS to decide whether
		/// delete and insert are allowed.
		/// </summary>
		private IIntParameter m_TotalAnalysisSteps;
		/// <summary>
		/// Read as a ListSequencerCooperationType in UpdateAllKeys to decide whether the editing
		/// keys are unlocked.
		/// </summary>
		private IEnumParameter m_CooperationType;

		// Soft Key properties; these objects provide support for the control
		// manipulated by the softkey; they hold the value and limits for
		// the control, notifiy listeners when the control changes,
		// map between remote strings and enum values, etc.
		private IActiveFunctionSoftKeyInfo m_NumberOfAnalysisStepsKey;
		private IActiveFunctionSoftKeyInfo m_AnalysisStepKey;
		/// <summary>
		/// Both immediate-action keys have their Enabled state written by
		/// TotalAnalysisSteps_ValueChanged and by UpdateAllKeys, so either path can override the
		/// other.
		/// </summary>
		private IImmediateActionSoftKeyInfo m_InsertAnalysisStep;
		private IImmediateActionSoftKeyInfo m_DeleteAnalysisStep;
		private IActiveFunctionSoftKeyInfo m_AnalysisStepOffsetKey;
		private IActiveFunctionSoftKeyInfo m_AnalysisStepIntervalKey;
		private IBranchSoftKeyInfo m_AnalysisStepMeasBitMapKey;
		private IActiveFunctionSoftKeyInfo m_AnalysisStepExpPowerKey;
		


		/// <summary>
		/// Constructor used to create the softpanel given data dictionary
		/// which is given by the constructorArgs property of SoftPanelInfo
		/// </summary>
		/// <param name="dd"></param>
		public FlexCapAnalysisStepSetupPanelInfo(IDataDictionary dd)
			: base(dd)
		{
			m_ResourceManager = new ResourceManager(typeof(FlexCapAnalysisStepSetupPanelInfo));
			
			// Each lookup is by exact name, so these strings must match the data dictionary's
			// parameter names.
			m_AnalysisStepMeasBitMapActive = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
			m_NumberOfAnalysisSteps = dd.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
			m_NumberOfAnalysisStepActive = dd.SafeGet<IIntParameter>("List Seq Number of Analysis Steps Active");
			m_CurrentAcquisition = dd.SafeGet<IIntParameter>("List Seq Acq Active");
			m_AnalysisStepActive = dd.SafeGet<IIntParameter>("List Seq Analysis Step Active");
			m_TotalAnalysisSteps = dd.SafeGet<IIntParameter>("TotalAnalysisSteps");
			m_CooperationType = dd.SafeGet<IEnumParameter>("List Seq Active Cooperation type");
			
			// Must run before the next call, which writes Enabled on the insert and delete keys
			// that are only created here.
			InitializeSoftkeys();
			// Called directly with null event args to set the initial insert and delete state from
			// the current counts.
			TotalAnalysisSteps_ValueChanged(m_TotalAnalysisSteps, null);
	
			// Panel properties
			Name = "AnalysisStepSetupPanel";
			Title = m_ResourceManager.GetString("AnalysisSetup");
			
			// Assigned after InitializeSoftkeys, which sets the same value, so this assignment is
			// the one that stands.
			HelpContext = 35232;
			
		}
		
		/// <summary>
		/// Create the soft keys for the panel
		/// </summary>
		private void InitializeSoftkeys()
		{
			// Number of Analysis Steps
			m_NumberOfAnalysisStepsKey = SoftKeyInfoFactory.CreateInstance(m_NumberOfAnalysisStepsKey);
			m_NumberOfAnalysisStepsKey.ButtonStyle = ActiveFunctionStyle.TwoReadouts;
			m_NumberOfAnalysisStepsKey.LabelText1 = m_ResourceManager.GetString("NumberOf");
			m_NumberOfAnalysisStepsKey.LabelText2 = m_ResourceManager.GetString("AnalysisSteps");
			// Bound to the same parameter as m_NumberOfAnalysisStepActive, so this key and the
			// insert and delete handlers all change one count.
			m_NumberOfAnalysisStepsKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Number of Analysis Steps Active");
			((ISoftKeyInfo)m_NumberOfAnalysisStepsKey).UserEnabled = true;
			((ISoftKeyInfo)m_NumberOfAnalysisStepsKey).Position = 0; 
			((ISoftKeyInfo)m_NumberOfAnalysisStepsKey).HelpContext = 35129; 				
			// Position gives the key's slot on the current page; keys 0 to 5 fill the first page.
			Add(m_NumberOfAnalysisStepsKey as ISoftKeyInfo);

			// Current Analysis Step
			m_AnalysisStepKey = SoftKeyInfoFactory.CreateInstance(m_AnalysisStepKey);
			m_AnalysisStepKey.ButtonStyle = ActiveFunctionStyle.TwoReadouts;
			m_AnalysisStepKey.LabelText1 = m_ResourceManager.GetString("Current");
			m_AnalysisStepKey.LabelText2 = m_ResourceManager.GetString("AnalysisStep");
			// Selecting a step here changes which step the offset, interval, bit map and expected
			// power parameters refer to, going by their Active names.
			m_AnalysisStepKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Analysis Step Active"); 
			((ISoftKeyInfo)m_AnalysisStepKey).UserEnabled = true;
			((ISoftKeyInfo)m_AnalysisStepKey).Position = 1; 
			((ISoftKeyInfo)m_AnalysisStepKey).HelpContext = 35130; 				
			Add(m_AnalysisStepKey as ISoftKeyInfo);
			
			// Insert Before Analysis Step
			m_InsertAnalysisStep = SoftKeyInfoFactory.CreateInstance(m_InsertAnalysisStep);
			m_InsertAnalysisStep.ButtonStyle = ImmediateActionStyle.TwoReadouts;
			m_InsertAnalysisStep.LabelText1 = m_ResourceManager.GetString("InsertBefore"); 
			m_InsertAnalysisStep.LabelText2 = m_ResourceManager.GetString("AnalysisStep"); 
			((ISoftKeyInfo)m_InsertAnalysisStep).Enabled = true;
			((ISoftKeyInfo)m_InsertAnalysisStep).KeyState = SoftKeyStates.Normal;
			((ISoftKeyInfo)m_InsertAnalysisStep).Position = 2; 
			((ISoftKeyInfo)m_InsertAnalysisStep).Name = "m_InsertAnalysisStep";
			((ISoftKeyInfo)m_InsertAnalysisStep).UserEnabled = true;
			((ISoftKeyInfo)m_InsertAnalysisStep).Visible = true;
			((ISoftKeyInfo)m_InsertAnalysisStep).Click = new EventHandler(OnInsertAnalysisStepClick);
			((ISoftKeyInfo)m_InsertAnalysisStep).HelpContext = 35131; 				
			Add(m_InsertAnalysisStep as ISoftKeyInfo);

			// Delete Analysis Step
			m_DeleteAnalysisStep = SoftKeyInfoFactory.CreateInstance(m_DeleteAnalysisStep);
			m_DeleteAnalysisStep.ButtonStyle = ImmediateActionStyle.TwoReadouts;
			m_DeleteAnalysisStep.LabelText1 = m_ResourceManager.GetString("Delete");
			m_DeleteAnalysisStep.LabelText2 = m_ResourceManager.GetString("AnalysisStep"); 
			((ISoftKeyInfo)m_DeleteAnalysisStep).Enabled = true;
			((ISoftKeyInfo)m_DeleteAnalysisStep).KeyState = SoftKeyStates.Normal;
			((ISoftKeyInfo)m_DeleteAnalysisStep).Position = 3; 
			((ISoftKeyInfo)m_DeleteAnalysisStep).Name = "m_DeleteAnalysisStep";
			((ISoftKeyInfo)m_DeleteAnalysisStep).UserEnabled = true;
			((ISoftKeyInfo)m_DeleteAnalysisStep).Visible = true;
			((ISoftKeyInfo)m_DeleteAnalysisStep).Click = new EventHandler(OnDeleteAnalysisStepClick);
			((ISoftKeyInfo)m_DeleteAnalysisStep).HelpContext = 35132; 				
			Add(m_DeleteAnalysisStep as ISoftKeyInfo);
			
			// Analysis Offset
			m_AnalysisStepOffsetKey = SoftKeyInfoFactory.CreateInstance(m_AnalysisStepOffsetKey);
			m_AnalysisStepOffsetKey.ButtonStyle = ActiveFunctionStyle.Standard;
			m_AnalysisStepOffsetKey.LabelText1 = m_ResourceManager.GetString("AnalysisOffset");
			// Bound to the active step's offset parameter, so the value shown follows the step
			// chosen on the Current Analysis Step key.
			m_AnalysisStepOffsetKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Analysis Step Active Offset");  
			((ISoftKeyInfo)m_AnalysisStepOffsetKey).UserEnabled = true;
			((ISoftKeyInfo)m_AnalysisStepOffsetKey).Position = 4; 
			((ISoftKeyInfo)m_AnalysisStepOffsetKey).HelpContext = 35133;
			Add(m_AnalysisStepOffsetKey as ISoftKeyInfo);

			// Analysis interval
			m_AnalysisStepIntervalKey = SoftKeyInfoFactory.CreateInstance(m_AnalysisStepIntervalKey);
			m_AnalysisStepIntervalKey.ButtonStyle = ActiveFunctionStyle.Standard;
			m_AnalysisStepIntervalKey.LabelText1 = m_ResourceManager.GetString("AnalysisInterval"); 
			m_AnalysisStepIntervalKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Analysis Step Active Interval");  
			((ISoftKeyInfo)m_AnalysisStepIntervalKey).UserEnabled = true;
			((ISoftKeyInfo)m_AnalysisStepIntervalKey).Position = 5; 
			((ISoftKeyInfo)m_AnalysisStepIntervalKey).HelpContext = 35134;
			Add(m_AnalysisStepIntervalKey as ISoftKeyInfo);
			
			// Keys added after this start a new page, which is why the next two keys use Positions
			// 0 and 1 again.
			AddPageBreak();
			
			// Meas Bit Map
			m_AnalysisStepMeasBitMapKey = SoftKeyInfoFactory.CreateInstance(m_AnalysisStepMeasBitMapKey);
			((IBranchInfo)m_AnalysisStepMeasBitMapKey).BranchContext = new SoftPanelActivationInfo(typeof(FlexCapMeasBitMapPanelInfo));
			m_AnalysisStepMeasBitMapKey.ButtonStyle = BranchStyle.TwoReadouts;
			m_AnalysisStepMeasBitMapKey.LabelText1 = m_ResourceManager.GetString("Measurement");
			m_AnalysisStepMeasBitMapKey.LabelText2 = m_ResourceManager.GetString("BitMap");
			// Only a snapshot of the value at construction;
			// OnActiveAnalysisStepMeasBitMapValueChanged refreshes it later.
			m_AnalysisStepMeasBitMapKey.SupplementalText = m_AnalysisStepMeasBitMapActive.Value.ToString();
			((ISoftKeyInfo)m_AnalysisStepMeasBitMapKey).UserEnabled = true;
			((ISoftKeyInfo)m_AnalysisStepMeasBitMapKey).Position = 0; 
			((ISoftKeyInfo)m_AnalysisStepMeasBitMapKey).HelpContext = 35135; 				
			Add(m_AnalysisStepMeasBitMapKey as ISoftKeyInfo);

			// Expected Power
			m_AnalysisStepExpPowerKey = SoftKeyInfoFactory.CreateInstance(m_AnalysisStepExpPowerKey);
			m_AnalysisStepExpPowerKey.ButtonStyle = ActiveFunctionStyle.TwoReadouts;
			m_AnalysisStepExpPowerKey.LabelText1 = m_ResourceManager.GetString("ExpectedPower");
			m_AnalysisStepExpPowerKey.LabelText2 = m_ResourceManager.GetString("AtDutOutput");
			// Its Enabled state is written by UpdateAllKeys only when the CooperationParamEnable
			// parameter is false.
			m_AnalysisStepExpPowerKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Analysis Step Active Expected Power"); 
			((ISoftKeyInfo)m_AnalysisStepExpPowerKey).UserEnabled = true;
			((ISoftKeyInfo)m_AnalysisStepExpPowerKey).Position = 1;
			((ISoftKeyInfo)m_AnalysisStepExpPowerKey).HelpContext = 35149;
			Add(m_AnalysisStepExpPowerKey as ISoftKeyInfo);

			// Help context of the panel
			HelpContext = 35232; 
						
			// Monitor for the panel being opened
			ActiveContext = new System.EventHandler(OnActiveContext);

		}

		/// <summary>
		/// Using the data dictionary we've been given, find the data objects we need
		/// and connect to their event handlers so we're notified when those values
		/// change and when we need to issue change notification
		/// </summary>
		protected override void ConnectEvents()
		{
			// The base class subscriptions run first, then the three handlers this panel needs.
			base.ConnectEvents();

			m_TotalAnalysisSteps.AfterValueChanged += TotalAnalysisSteps_ValueChanged;
			m_AnalysisStepMeasBitMapActive.AfterValueChanged += OnActiveAnalysisStepMeasBitMapValueChanged;
			m_CooperationType.AfterValueChanged += OnAcqCooperationTypeValueChanged;
		
		}
		
		/// <summary>
		/// Disconnect from events
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			
			// Unsubscribes the same three handlers as ConnectEvents so the parameters stop calling
			// into this panel.
			m_TotalAnalysisSteps.AfterValueChanged -= TotalAnalysisSteps_ValueChanged;
			m_AnalysisStepMeasBitMapActive.AfterValueChanged -= OnActiveAnalysisStepMeasBitMapValueChanged;
			m_CooperationType.AfterValueChanged -= OnAcqCooperationTypeValueChanged;			
		}

		/// <summary>
		/// event handler for Insert Before Analysis Step soft key
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnInsertAnalysisStepClick(object sender, EventArgs e)
		{
			// Marks the coming count change as an insert or delete and records the step it applies
			// to, before the count is changed.
			FlexCapCommonFunctions.InsertDelActivity = true;
			FlexCapCommonFunctions.InsertDelAnalysisStep = m_AnalysisStepActive.Value;
			// Raising the count by one is the actual insert request; with step 3 active and 4
			// steps, the recorded step is 3 and the count becomes 5.
			m_NumberOfAnalysisStepActive.Value  = m_NumberOfAnalysisStepActive.Value + 1;
		}
		
		/// <summary>
		/// event handler for Delete Analysis Step soft key
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnDeleteAnalysisStepClick(object sender, EventArgs e)
		{
			FlexCapCommonFunctions.InsertDelActivity = true;
			FlexCapCommonFunctions.InsertDelAnalysisStep = m_AnalysisStepActive.Value;
			// Lowering the count by one is the delete request; TotalAnalysisSteps_ValueChanged
			// disables this key while only one step remains.
			m_NumberOfAnalysisStepActive.Value  = m_NumberOfAnalysisStepActive.Value - 1;
		}
		
		/// <summary>
		/// Enables or disables the insert and delete keys according to the number of analysis steps
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TotalAnalysisSteps_ValueChanged(object sender, EventArgs e)
		{
			// Delete is off if the whole list or the current acquisition holds one step; with
			// acquisition 2 holding 1 step and 5 steps in total, delete is still disabled. The
			// current acquisition is assumed to be at least 1, since it is used minus one as an
			// index.
			if (m_TotalAnalysisSteps.Value == 1 || 
			    m_NumberOfAnalysisSteps[m_CurrentAcquisition.Value-1].Value  == 1)
				m_DeleteAnalysisStep.Enabled = false;
			else 
				m_DeleteAnalysisStep.Enabled = true;
			
			// Insert is off only when the total equals the maximum exactly.
			if (m_TotalAnalysisSteps.Value == FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS)
				m_InsertAnalysisStep.Enabled = false;
			else
				m_InsertAnalysisStep.Enabled = true;
		}
		
		private void OnActiveAnalysisStepMeasBitMapValueChanged(object sender, EventArgs e)
		{
		    ((Control)this.SoftPanel).SafeBeginInvoke(delegate()
		             {
		             	// Runs on the panel's UI thread, since the value change may be raised from
		             	// another thread.
		             	m_AnalysisStepMeasBitMapKey.SupplementalText = m_AnalysisStepMeasBitMapActive.Value.ToString();
		             });
		}
		
		private void OnAcqCooperationTypeValueChanged(object sender, EventArgs e)
		{
		    ((Control)this.SoftPanel).SafeBeginInvoke(delegate()
		             {
		             	// The whole key set is recomputed because the cooperation type decides
		             	// whether any of the editing keys can be used.
		             	UpdateAllKeys();
		             });
		}

		/// <summary>
		/// When panel is opened reclaim the soft keys
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveContext(object sender, EventArgs e)
		{
		    ((Control)this.SoftPanel).SafeBeginInvoke(delegate()
		             {
		             	UpdateAllKeys();
		             });
		}
			
		private void UpdateAllKeys()
		{
			// The enum parameter's value is cast directly, so its numeric values must match
			// ListSequencerCooperationType.
			ListSequencerCooperationType listSeqCooperationType =  (ListSequencerCooperationType)m_CooperationType.Value;				
			
			// Editing is unlocked only for the None and Base cooperation types; any other type
			// disables the editing keys.
			bool status = ((listSeqCooperationType == ListSequencerCooperationType.None)||
			               (listSeqCooperationType == ListSequencerCooperationType.Base));
			
			// When the keys are unlocked, the insert and delete states are recomputed from the
			// step counts by TotalAnalysisSteps_ValueChanged.
			m_NumberOfAnalysisStepsKey.Enabled = status;
			m_InsertAnalysisStep.Enabled = status;
			m_DeleteAnalysisStep.Enabled = status;
			// Without this call, unlocking would enable delete with one step left and insert at
			// the maximum.
			if (status)
				TotalAnalysisSteps_ValueChanged(m_TotalAnalysisSteps, null);
			m_AnalysisStepOffsetKey.Enabled = status;
			m_AnalysisStepIntervalKey.Enabled = status;
			m_AnalysisStepMeasBitMapKey.Enabled= status;
			
			// Looked up on each update rather than cached, so the current value is always read.
			IBooleanParameter cooperationParamEnable = _dataDictionary.SafeGet<IBooleanParameter>("CooperationParamEnable");
			bool expectedPowerIsCoop =cooperationParamEnable.Value;
			// When expected power is a cooperation parameter, this key keeps whatever Enabled
			// state it already had.
			if (!expectedPowerIsCoop)
				m_AnalysisStepExpPowerKey.Enabled = status;
		}
	}
}
