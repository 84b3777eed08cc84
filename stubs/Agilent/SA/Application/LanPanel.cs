// Stand-in for the host's LanPanel: the base of a page of LXI LAN event keys (a WinForms soft panel). It reads the
// event names from the list parameter named by eventListKey and gives each a branch key; the first page holds Disable
// All (turns every event's keyed enable off); a More key turns to the next page when the events don't fit. Subclasses
// say where the keys lead.
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class LanPanel : SoftPanel {
        protected const int KeysPerPage = 7;
        protected IDataDictionary _state;
        protected int _start;
        protected int _numButtons;
        protected SoftPanelContainer _panelContainer;
        protected LanPanel _firstLanTriggerPanel;
        protected string _eventListKey;
        protected string _keyedEnableKey;
        protected IListParameter _lanEvents;
        protected ImmediateActionButton _disableAll;
        private MoreButton _more;

        public LanPanel(IDataDictionary state, int startIndex, SoftPanelContainer container, LanPanel first, string eventListKey, string keyedEnableKey) {
            _state = state;
            _start = startIndex;
            _panelContainer = container;
            _firstLanTriggerPanel = first ?? this;
            _eventListKey = eventListKey;
            _keyedEnableKey = keyedEnableKey;
            InitializeComponent();
            _lanEvents = state == null ? null : state[eventListKey] as IListParameter;
            if (_lanEvents != null) {
                BuildButtonList(_lanEvents);
                ActiveContext += (s, e) => _lanEvents.AfterValueChanged += OnEventsChanged;
                InActiveContext += (s, e) => _lanEvents.AfterValueChanged -= OnEventsChanged;
            }
        }

        protected virtual void InitializeComponent() {
        }

        /// <summary>Builds this page's keys again from the event names: Disable All on the first page, one key an event, More when needed.</summary>
        public void BuildButtonList(IListParameter events) {
            Controls.Clear();
            string[] names = events.Value.ToArray<string>();
            _numButtons = KeysPerPage;
            if (_firstLanTriggerPanel == this) {
                BuildDisableAllButton();
                _numButtons--;
            }
            MoreButton more = null;
            if (names.Length > KeysPerPage || _firstLanTriggerPanel != this) {
                _numButtons--;
                more = new MoreButton();
                more.LabelText1 = "More";
                more.Click += m_more_Click;
            }
            for (int i = _start; i < names.Length && i < _start + _numButtons; i++) {
                BranchButton button = new BranchButton();
                button.LabelText1 = names[i];
                button.Name = names[i];
                button.Click += InitSetupButton;
                BuildOneButtonEntryPoint(button, names[i]);
                Controls.Add(button);
            }
            if (more != null) {
                if (_more == null) BuildMoreButtonEntryPoint(more);
                else { more.MoreContext = _more.MoreContext; UpdateMoreButtonEntryPoint(more); }
                _more = more;
                Controls.Add(more);
            }
        }

        protected virtual void BuildDisableAllButton() {
            _disableAll = new ImmediateActionButton();
            _disableAll.LabelText1 = "Disable All";
            _disableAll.Click += (s, e) => {
                KeyedBooleanParameter enables = _state[_keyedEnableKey] as KeyedBooleanParameter;
                if (enables != null)
                    foreach (IBooleanParameter p in enables) p.Value = false;
            };
            Controls.Add(_disableAll);
        }

        protected virtual void BuildOneButtonEntryPoint(BranchButton aButton, string element) {
        }

        protected virtual void BuildMoreButtonEntryPoint(MoreButton button) {
        }

        protected virtual void UpdateMoreButtonEntryPoint(MoreButton button) {
        }

        protected virtual void InitSetupButton(object sender, EventArgs args) {
        }

        protected virtual void m_more_Click(object sender, EventArgs e) {
            if (_more != null && _more.MoreContext != null) _panelContainer.SetContext(_more.MoreContext);
        }

        private void OnEventsChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke((MethodInvoker)delegate { BuildButtonList(_lanEvents); });
        }
    }
}
