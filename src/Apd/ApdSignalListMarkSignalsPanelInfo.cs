namespace Agilent.SA.Measurements.Apd 
{
	using System;
    using System.Collections.Generic;
    
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Keysight.SA.Data;
	using Agilent.SA.Drawing;
	using Agilent.SA.Graph;
	using Agilent.SA.InstInterfaces;

    /// <summary>
    /// This class defines soft panel of APD Signal List Mark Signals.
    /// </summary>
    public class ApdSignalListMarkSignalsPanelInfo : SignalListMarkSignalsPanelInfo
    {
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        /// <param name="args"></param>
        public ApdSignalListMarkSignalsPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Rebinds Select Signal to the APD "Selected Signal" parameter.
            this.m_selectSignal.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("Selected Signal");
        }

        #region Override functions

        /// <summary>
        /// Do mark signal on click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected override void MarkSignalButtonClick(object sender, EventArgs e)
        {
			// Each mark action is looked up by name and run only if both the action and its
			// callback are present; otherwise the click does nothing but move focus.
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("Mark Current Signal");
			if (action != null && action.CallbackDelegate != null)
			{
				action.CallbackDelegate.DynamicInvoke();
			}
			// Focus goes back to the table grid after the action, even when no action ran.
			m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Do clear mark on click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected override void ClearMarkButtonClick(object sender, EventArgs e)
        {
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("Clear Current Signal Mark");
			if (action != null && action.CallbackDelegate != null)
			{
				action.CallbackDelegate.DynamicInvoke();
			}
			m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Do mark all on click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected override void MarkAllButtonClick(object sender, EventArgs e)
        {
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("Mark All Signals");
			if (action != null && action.CallbackDelegate != null)
			{
				action.CallbackDelegate.DynamicInvoke();
			}
			m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Do clear all on click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected override void ClearAllButtonClick(object sender, EventArgs e)
        {
			ImmediateAction action = _dataDictionary.SafeGet<ImmediateAction>("Clear All Signals Mark");
			if (action != null && action.CallbackDelegate != null)
			{
				action.CallbackDelegate.DynamicInvoke();
			}
			m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Add the help context id.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Help topics 48044 to 48049 cover this panel, Select Signal and the four mark keys in
            // order.
            this.HelpContext = 48044;
            this.m_selectSignal.HelpContext = 48045;
            this.m_markSignal.HelpContext = 48046;
            this.m_clearMark.HelpContext = 48047;
            this.m_markAll.HelpContext = 48048;
            this.m_clearAll.HelpContext = 48049;
        }

        #endregion
    }
}
