using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Top-level two-page Signal List menu. Page 1 holds selection, navigation, marking and
    /// deleting; page 2 holds sorting and the comment.
    /// </summary>
    public class SignalListPanelInfo : SoftPanelInfo {
        #region constructor
        public SignalListPanelInfo(IDataDictionary data, object[] args)
            : base(data, args) {
            
            // With fewer than three args, all three fields stay null. The branch keys then pass a
            // null list control to their sub-panels, whose handlers call ChangeFocusOnDataGrid on
            // it, and a comment change dereferences m_app.
            if (args != null && args.Length >= 3) {
                m_vc = (Application.Controls.MeasurementViewContainer)args[0];
                m_app = (ApplicationBase)args[1];
                m_signalListControl = (ISignalListControl)args[2];
            }

            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
            AddHelpMapID();
            // The final true argument is passed on to AddEventInfo, whose handler sees only the
            // unsorted comment list.
            AddEventInfo(_dataDictionary["Signal List Unsorted Comment"], OnSignalCommentChanged, "AfterValueChanged", true);
        }
        #endregion
        #region Protected Members
        protected Application.Controls.MeasurementViewContainer m_vc; 
        protected ApplicationBase m_app;
        
        protected ISignalListControl m_signalListControl;
        protected IActiveFunctionSoftKeyInfo m_selectSignal;
        protected IBranchSoftKeyInfo m_navigate;
        protected IBranchSoftKeyInfo m_markSignals;
        protected IBranchSoftKeyInfo m_deleteSignals;
        protected IBranchSoftKeyInfo m_sortSignals;
        protected IBranchSoftKeyInfo m_comment;
        #endregion
        #region private
        protected virtual void InitializePanel1() {

            m_selectSignal = AddActiveFunctionKey(ActiveFunctionStyle.stepped, SoftpanelResources.SelectSignal);
            m_selectSignal.SetMultilineLabels(SoftpanelResources.SelectSignal);
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            m_selectSignal.KeyState = SoftKeyStates.ReadOnly;
            m_selectSignal.Position = 0;
            
            m_navigate = AddBranchKey(BranchStyle.normal, SoftpanelResources.Navigate);
            m_navigate.BranchContext = new SoftPanelActivationInfo(typeof(SignalListScrollPanelInfo), m_signalListControl);
            m_navigate.Position =1;

            m_markSignals = AddBranchKey(BranchStyle.normal, SoftpanelResources.MarkSignals);
            m_markSignals.BranchContext = new SoftPanelActivationInfo(typeof(SignalListMarkSignalsPanelInfo), m_signalListControl);
            m_markSignals.Position = 2;

            m_deleteSignals = AddBranchKey(BranchStyle.normal, SoftpanelResources.DeleteSignals);
            m_deleteSignals.BranchContext = new SoftPanelActivationInfo(typeof(SignalListDeleteSignalsPanelInfo), m_signalListControl);
            m_deleteSignals.Position = 3;
            

            Name = "SignalListPanel1";
            Title = SoftpanelResources.SignalList;
            if (m_selectSignal != null) {
                ActiveFunction = m_selectSignal;
            }
        }
        protected virtual void InitializePanel2() {
            // Adding the same key object again puts it on page 2 as well, so the title shows the
            // current selection on both pages.
            Add(m_selectSignal);//NOTE: this is a bit of a hack, but a simple way to get the Title bar to update to the correct selected signal value when selecting to/from this page
            m_sortSignals = AddBranchKey(BranchStyle.normal, SoftpanelResources.SortSignals);
            m_sortSignals.BranchContext = new SoftPanelActivationInfo(typeof(SignalListSortSignalsPanelInfo));
            m_sortSignals.Position = 1;

            m_comment = AddBranchKey(BranchStyle.normal | BranchStyle.multiline, SoftpanelResources.Comment);
            m_comment.Position = 2;
            // The index is computed here and again whenever the readback is refreshed, so the
            // editor follows the current selection. For example, if Selected Signal is 3, the index is 2;
            // if it is 0, the index is clamped to 0.
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc,
                                                                     _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Comment"),
                                                                     (((_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1) < 0) ? 0 : (_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1);

        }

        protected virtual void AddHelpMapID() {
            base.HelpContext = 47527;
            m_selectSignal.HelpContext = 47528;
            m_navigate.HelpContext = 47529;
            m_markSignals.HelpContext = 47535;
            m_deleteSignals.HelpContext = 47542;
            m_sortSignals.HelpContext = 47548;
            m_comment.HelpContext = 47557;
        }

        /// <summary>
        /// The comment readback is refreshed every time events connect, so the key text follows the
        /// current selection.
        /// </summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
            UpdateCommentReadback();
        }
        protected virtual void UpdateCommentReadback() {
        // This function fetches the SignalList Comment 
           int index = (_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1 < 0 ? 0 : (_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1;
            string comment = _dataDictionary.SafeGet<IListParameter>("Signal List Comment").Value[index].ToString(); 
            m_comment.SetMultilineSupplemental(AbbrevString(comment));
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc,
                                                                     _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Comment"),
                                                                     index);
        }

        // As a result of OK button click on Editor, if a new signal comment is entered, 
        // we come here and update the signal comment in SignalListUnsorted and SignalListComment database
        private void OnSignalCommentChanged(object sender, EventArgs e) {
           // The comment is read from the unsorted list and copied to the same index in "Signal
           // List Comment", keeping both lists in step.
           int index = (_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1 < 0 ? 0 : (_dataDictionary.SafeGet<IIntParameter>("Selected Signal")).Value - 1;
           string comment = _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Unsorted Comment").Value[index].ToString();
           // UpdateCommentReadback reads "Signal List Comment", so it is called once that list
           // has been written.
           SAListParameter<string> _signalListComment = _dataDictionary.SafeGet<SAListParameter<string>>("Signal List Comment");

           _signalListComment.Value[index] = comment;
           UpdateCommentReadback();
           // The change is saved for power-on straight away; m_app must be set, or this line
           // throws.
           m_app.SavePowerOnPersistents();
        }
       
        // helper to create the string for putting in the soft key text
        // this is used to create a shortened comment for the softkey
        // Abbreviates string to 13 characters,
        // 10 characters then "...", if string is longer.
        protected string AbbrevString(string s) {
            // For example, a 20-character comment becomes its first 10 characters plus "...",
            // giving 13 characters. A 13-character comment is returned unchanged. A null string
            // throws.
            if (s.Length > 13) {
                return s.Substring(0, 10) + "...";
            }
            return s;
        }
        #endregion
    }
}
