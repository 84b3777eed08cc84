/*
 * Builds an abstract soft panel with four one-of-N keys, each tagged with an AbsRelAndOrType
 * value, for choosing how absolute and relative fail results combine. The constructor creates the
 * keys and groups them into _keyList before it hooks the active-context handler, so the list
 * exists before any binding. Binding always targets m_SelectedFailConditionParam, which this class
 * never assigns, so a subclass must set it before OnActiveContext or DoUpdatePanel runs.
 * Subclasses also supply BindData, which DoUpdateBounddData calls with false and then true.
 */
using System;

using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Hrdw;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;

namespace Agilent.SA.Measurements
{
    public abstract class FailConditionPanelInfo : SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_Abs_Btn;
		protected IOneOfNSelectionSoftKeyInfo m_Rel_Btn;
		protected IOneOfNSelectionSoftKeyInfo m_AbsAndRel_Btn;
		protected IOneOfNSelectionSoftKeyInfo m_AbsOrRel_Btn;
		
		protected IEnumParameter m_SelectedFailConditionParam; // AbsRelAndOrType

		//store the keys in a OneOfN collection
		protected OneOfNInfoList _keyList;  //has to be global so it can be rebound in the update function

	    /// <summary>
	    /// Called with false and then true by DoUpdateBounddData, so an override must tolerate
	    /// being turned off and on again in a row.
	    /// </summary>
	    protected abstract void BindData(bool val);
        
		public FailConditionPanelInfo(IDataDictionary data) : base (data)
		{
			AddKeys();
			
			this.ActiveContext = delegate(object sender, EventArgs e)
			{
				OnActiveContext(sender,e);
			};        
		}

		/// <summary>
		/// Bind the key list to the selected fail condition param
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnActiveContext(object sender, EventArgs e)
		{
            // Rebinds on every activation, so a subclass that swaps m_SelectedFailConditionParam
            // is picked up the next time the panel becomes active.
            _keyList.BindParameter = m_SelectedFailConditionParam;
		}	
      
		private void AddKeys()
		{
			this.Title = SoftpanelResources.FailMaskTitle;
            this.Name = "failcondition";

			m_Abs_Btn = SoftKeyInfoFactory.CreateInstance(m_Abs_Btn);
			m_Abs_Btn.Name = "m_Abs_Btn";
			m_Abs_Btn.ButtonStyle = ImmediateActionStyle.NormalButton;
			m_Abs_Btn.SetMultilineLabels(SoftpanelResources.Absolute);
            m_Abs_Btn.ButtonData = AbsRelAndOrType.AbsOnly;
			// Each key only returns to the previous panel; the value change itself comes through
			// _keyList, which writes ButtonData to the bound parameter.
			m_Abs_Btn.Click = delegate(object sender, EventArgs e)
			{
				Previous();
			}; 
			this.Add(m_Abs_Btn);

			m_Rel_Btn = SoftKeyInfoFactory.CreateInstance(m_Rel_Btn);
			m_Rel_Btn.Name = "m_Rel_Btn";
			m_Rel_Btn.ButtonStyle = ImmediateActionStyle.NormalButton;
			m_Rel_Btn.SetMultilineLabels(SoftpanelResources.Relative);
            m_Rel_Btn.ButtonData = AbsRelAndOrType.RelOnly;
			m_Rel_Btn.Click = delegate(object sender, EventArgs e)
			{
				Previous();
			}; 
			this.Add(m_Rel_Btn);

			m_AbsAndRel_Btn = SoftKeyInfoFactory.CreateInstance(m_AbsAndRel_Btn);
			m_AbsAndRel_Btn.Name = "m_AbsAndRel_Btn";
			m_AbsAndRel_Btn.ButtonStyle = ImmediateActionStyle.MultilineRightJustify;
			m_AbsAndRel_Btn.SetMultilineLabels(SoftpanelResources.AbsAndRel);
			m_AbsAndRel_Btn.SetMultilineSupplemental(SoftpanelResources.FailIfBothFail);
            m_AbsAndRel_Btn.ButtonData = AbsRelAndOrType.AbsAnd;
			m_AbsAndRel_Btn.Click = delegate(object sender, EventArgs e)
			{
				Previous();
			}; 
			this.Add(m_AbsAndRel_Btn);

			m_AbsOrRel_Btn = SoftKeyInfoFactory.CreateInstance(m_AbsOrRel_Btn);
			m_AbsOrRel_Btn.Name = "m_AbsOrRel_Btn";
			m_AbsOrRel_Btn.ButtonStyle = ImmediateActionStyle.MultilineRightJustify;
			m_AbsOrRel_Btn.SetMultilineLabels(SoftpanelResources.AbsOrRel);
			m_AbsOrRel_Btn.SetMultilineSupplemental(SoftpanelResources.FailIfEitherFails);
            m_AbsOrRel_Btn.ButtonData = AbsRelAndOrType.AbsOr;
			m_AbsOrRel_Btn.Click = delegate(object sender, EventArgs e)
			{
				Previous();
			}; 
			this.Add(m_AbsOrRel_Btn);

			// Only keys placed in this list behave as one mutually exclusive group tied to a
			// single parameter.
			_keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{m_Abs_Btn, m_Rel_Btn, m_AbsAndRel_Btn, m_AbsOrRel_Btn});
			this.OneOfNInfoListCollection.Add(_keyList);
		} //end AddKeys
       

        /// <summary>
		/// Updates the panel when the measurement parameters
		/// change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void DoUpdatePanel(Object sender, EventArgs e)
		{
			_keyList.BindParameter = m_SelectedFailConditionParam;
		}

        protected void DoUpdateBounddData(Object sender, EventArgs e)
        {
            // The false call comes first so any existing binding is released before the true call
            // binds again.
            BindData(false);
            BindData(true);
        }
	}   //end FailConditionPanelInfo class
}
