// MeasPresentation
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements {
    public class SignalListMarkSignalsPanelInfo  : SoftPanelInfo{

        #region Constructor
        /// <summary>
        /// args[0] must be the grid control. args[1] is optional, but when present and non-null it
        /// must be a boxed bool, or the cast throws.
        /// </summary>
        public SignalListMarkSignalsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args) {
           
            m_signalListTableControl = (ISignalListControl)args[0];

            // default behavior is to support mark dups
            m_supportMarkDups = true;
            // For example, args of { grid } or { grid, null } keep duplicate marking on, while {
            // grid, false } turns it off. The flag has to be settled here, before InitializePanel
            // reads it.
            if (args.Length > 1 && args[1] != null) {
                m_supportMarkDups = (bool)args[1];
            }

           // Initial Page1 soft keys and sequence
            InitializePanel();
            AddHelpMapID();
        }
        #endregion
        #region Protected Members
        
        /// <summary>
        /// Besides being refocused by the click handlers, this control is handed on to
        /// MarkDuplicatesPanelInfo as that panel's args[0].
        /// </summary>
        protected ISignalListControl m_signalListTableControl;
       
        protected IActiveFunctionSoftKeyInfo m_selectSignal;
        protected IImmediateActionSoftKeyInfo m_markSignal;
        protected IBranchSoftKeyInfo m_markDups;
        protected IImmediateActionSoftKeyInfo m_clearMark;
        protected IImmediateActionSoftKeyInfo m_markAll;
        protected IImmediateActionSoftKeyInfo m_clearAll;

        /// <summary>
        /// Read by both InitializePanel and AddHelpMapID. m_markDups is created, and given a help
        /// ID, only when this is true.
        /// </summary>
        protected bool m_supportMarkDups { get; set; }
        #endregion
        #region private
        /// <summary>
        /// Builds up to six keys at fixed positions 0 to 5. When duplicate marking is off, position
        /// 2 is simply left empty and the later keys do not shift.
        /// </summary>
        private void InitializePanel() {

            m_selectSignal = AddActiveFunctionKey(ActiveFunctionStyle.stepped, SoftpanelResources.SelectSignal);
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            m_selectSignal.KeyState = SoftKeyStates.Disabled;
            m_selectSignal.Position = 0;

            m_markSignal = AddImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.MarkSignal);
            m_markSignal.KeyState = SoftKeyStates.Disabled;                
            m_markSignal.Click = MarkSignalButtonClick;
            m_markSignal.Position = 1;

            if (m_supportMarkDups) {
               
                // Branch key that opens MarkDuplicatesPanelInfo, passing the grid control through
                // the activation info.
                m_markDups = AddBranchKey(BranchStyle.alternate, SoftpanelResources.MarkDuplicates, null, null);
                m_markDups.BranchContext = new SoftPanelActivationInfo(typeof(MarkDuplicatesPanelInfo), m_signalListTableControl);
                m_markDups.Position = 2;
            }

            m_clearMark = AddImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.ClearMark);
            m_clearMark.KeyState = SoftKeyStates.Disabled;
            m_clearMark.Click = ClearMarkButtonClick;
            m_clearMark.Position = 3;

            m_markAll = AddImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.MarkAll);
            m_markAll.KeyState = SoftKeyStates.Disabled;
            m_markAll.Click = MarkAllButtonClick;
            m_markAll.Position = 4;

            m_clearAll = AddImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.ClearAll);
            m_clearAll.KeyState = SoftKeyStates.Disabled;
            m_clearAll.Click = ClearAllButtonClick;
            m_clearAll.Position = 5;

            Name = "MarkSignalsPanel";
            Title = SoftpanelResources.MarkSignalsTitle;
            if (m_selectSignal != null) {
                ActiveFunction = m_selectSignal;
            }
        }

       protected virtual void AddHelpMapID() {
            base.HelpContext = 47535;
            m_selectSignal.HelpContext = 47536;
            m_markSignal.HelpContext = 47537;
            // Guarded because m_markDups stays null when duplicate marking is off. The help ID
            // matches the HelpContext that MarkDuplicatesPanelInfo sets on itself.
            if (m_supportMarkDups) {
                m_markDups.HelpContext = 47538;
            }
            m_clearMark.HelpContext = 47539;
            m_markAll.HelpContext = 47540;
            m_clearAll.HelpContext = 47541;
        }

        /// <summary>
        /// Looks up the Mark Current Signal action and invokes its callback with no arguments,
        /// skipping it when the action or callback is missing. Focus returns to the grid in both
        /// cases.
        /// </summary>
        protected virtual void MarkSignalButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Mark Current Signal");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same pattern with the Clear Current Signal Mark action.
        /// </summary>
        protected virtual void ClearMarkButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Clear Current Signal Mark");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same pattern with the Mark All Signals action.
        /// </summary>
        protected virtual void MarkAllButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Mark All Signals");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same pattern with the Clear All Signals Mark action; as with the others, a failing
        /// callback throws before the focus change.
        /// </summary>
        protected virtual void ClearAllButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Clear All Signals Mark");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }
        
        #endregion
    }
}
