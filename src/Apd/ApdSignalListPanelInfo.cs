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
    /// This class defines soft panel of APD Signal List.
    /// </summary>
    public class ApdSignalListPanelInfo : SignalListPanelInfo
    {
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        /// <param name="args"></param>
        public ApdSignalListPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Rebinds Select Signal to the APD "Selected Signal" parameter.
            this.m_selectSignal.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            // The comment editor gets a 0-based index clamped to at least 0, taken here and again
            // whenever the readback is refreshed; a signal number of 0 edits entry 0.
            this.m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new object[] { m_vc, _dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment") ,
			      (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1) < 0 ? 0 : (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1)});
            // Each sub-panel gets the shared signal-list control plus a false flag.
            this.m_navigate.BranchContext = new SoftPanelActivationInfo(typeof(ApdSignalListScrollPanelInfo), new object[] { this.m_signalListControl, false });
            this.m_markSignals.BranchContext = new SoftPanelActivationInfo(typeof(ApdSignalListMarkSignalsPanelInfo), new object[] { this.m_signalListControl, false });
            this.m_deleteSignals.BranchContext = new SoftPanelActivationInfo(typeof(ApdSignalListDeleteSignalsPanelInfo), new object[] { this.m_signalListControl, false });
            this.m_sortSignals.BranchContext = new SoftPanelActivationInfo(typeof(ApdSortSignalsPanelInfo));
        }

        #region Override functions

        /// <summary>
        /// Connect events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            (_dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment")).AfterValueChanged += OnSignalCommentChanged;
            OnSignalCommentChanged(this, null);
            UpdateCommentReadback();
        }

        /// <summary>
        /// Disconnect events.
        /// </summary>
        protected override void DisconnectEvents()
        { 
            base.DisconnectEvents();
            (_dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment")).AfterValueChanged -= OnSignalCommentChanged;
        }

        /// <summary>
        /// Add the help context id.
        /// </summary>
        protected override void AddHelpMapID()
        {
            this.HelpContext = 48037;
            this.m_selectSignal.HelpContext = 48038;
            this.m_navigate.HelpContext = 48039;
            this.m_markSignals.HelpContext = 48044;
            this.m_deleteSignals.HelpContext = 48050;
            this.m_sortSignals.HelpContext = 48056;
            this.m_comment.HelpContext = 48063;            
        }

        /// <summary>
        /// Updates the signal name/comment readback
        /// </summary>
        protected override void UpdateCommentReadback()
        {
            // Selected Signal is 1-based; it is clamped so that 0 reads entry 0. Signal 3 reads
            // index 2.
            int index = (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1) < 0 ? 0: (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1);
            string commentValue = _dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Comment").Value[index].ToString();
            this.m_comment.SetMultilineSupplemental(AbbrevString(commentValue));
            this.m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new object[] { m_vc, _dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment"), index });
        }

        #endregion
        #region Event handlers
        /// <summary>
        /// Handles any signal comment changed. Updates the comment text box and the signal comment in APD signal list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSignalCommentChanged(object sender, EventArgs e)
        {
            // The unsorted comment list is the edit source; it is copied into "APD Signal List
            // Comment" at the same index.
            int index = (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1) < 0 ? 0 : (_dataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1); 
            string userCommentValue = _dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Unsorted Comment").Value[index].ToString();            
            //set signal comment to userCommentValue
            SAListParameter<string>  saListParam= _dataDictionary.SafeGet<SAListParameter<string>>("APD Signal List Comment");
            saListParam.Value[index] = userCommentValue;
            UpdateCommentReadback();
            // Saves power-on persistents after each comment change so the comment survives a power
            // cycle.
            this.m_app.SavePowerOnPersistents();
        }
        #endregion
    }
}
