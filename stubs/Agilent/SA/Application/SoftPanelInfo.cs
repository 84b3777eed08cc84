// Stand-in for the host's SoftPanelInfo: a soft panel's title and keys (in pages), its active function, and the hooks the panel manager calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class SoftPanelInfo : IDisposable, ISoftPanelInfo {
        /// <summary>Whether keys past a page's end go to a More page by themselves; a panel that pages its keys itself clears it.</summary>
        protected bool _morePageAuto = true;

        /// <summary>The data lock, seen by derived panels ahead of the WinForms DataObject their usings also import.</summary>
        protected static class DataObject {
            public static object SyncRoot {
                get { return Keysight.SA.Data.DataObject.SyncRoot; }
            }
        }

        /// <summary>A branch context that goes back to the previous panel instead of opening one.</summary>
        public static readonly SoftPanelActivationInfo ReturnToPrevious = new SoftPanelActivationInfo((Type)null);

        private readonly List<ISoftKeyInfo> _keys = new List<ISoftKeyInfo>();
        private readonly List<int> _pages = new List<int>();
        private readonly List<OneOfNInfoList> _oneOfNLists = new List<OneOfNInfoList>();
        private readonly List<PanelEventInfo> _eventInfos = new List<PanelEventInfo>();
        private int _page;
        private IActiveFunctionSoftKeyInfo _activeFunction;
        private bool _initialized;
        private bool _connected;

        protected IDataDictionary _dataDictionary;
        /// <summary>The first help context numbers of the measurements' own keys and of their amplitude scale keys.</summary>
        protected const int _helpIdOtherOffset = 45700;
        protected const int _helpIdAmplitudeScaleOffset = 45760;

        public SoftPanelInfo() {
            ConstructorArgs = new object[0];
        }

        public SoftPanelInfo(IDataDictionary data, params object[] args) {
            _dataDictionary = data;
            ConstructorArgs = args;
        }

        public object[] ConstructorArgs { get; private set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public HelpContextId HelpContext { get; set; }
        /// <summary>Whether the panel as a whole is enabled (kept; the keys carry their own state).</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>Called on the active context change: when the panel becomes current, or is returned to (ActiveContextEventArgs).</summary>
        public EventHandler ActiveContext { get; set; }
        /// <summary>Called when the panel stops being current.</summary>
        public EventHandler InactiveContext { get; set; }


        /// <summary>The panel manager (SoftPanelContainer) that shows this panel; null until it is shown.</summary>
        public Control ParentControl { get; private set; }

        /// <summary>The control that shows this panel; null until it is shown.</summary>
        public SoftPanel SoftPanel { get; private set; }

        public List<OneOfNInfoList> OneOfNInfoListCollection {
            get { return _oneOfNLists; }
        }

        /// <summary>The key that takes entered values; on the current panel its parameter is the active function.</summary>
        public IActiveFunctionSoftKeyInfo ActiveFunction {
            get { return _activeFunction; }
            set {
                _activeFunction = value;
                SoftPanelContainer container = ParentControl as SoftPanelContainer;
                if (container != null && container.CurrentContextInfo == this) {
                    container.ActiveFunction.SelectedObject = value == null ? null : value.SelectedDataParameter;
                }
            }
        }

        /// <summary>Every key added, in the order added.</summary>
        public IList<ISoftKeyInfo> Keys {
            get { return _keys.AsReadOnly(); }
        }

        /// <summary>The visible keys in the order they show: page by page, by Position where set, else in the order added.</summary>
        public IList<ISoftKeyInfo> VisibleKeys {
            get {
                List<int> order = new List<int>();
                for (int i = 0; i < _keys.Count; i++) {
                    if (_keys[i] != null && _keys[i].Visible) order.Add(i);
                }
                int[] slot = new int[_keys.Count];
                int first = 0;
                for (int i = 0; i < _keys.Count; i++) {
                    if (i > 0 && _pages[i] != _pages[i - 1]) first = i;
                    slot[i] = _keys[i] != null && _keys[i].Position >= 0 ? (int)_keys[i].Position : i - first;
                }
                order.Sort((a, b) => _pages[a] != _pages[b] ? _pages[a].CompareTo(_pages[b])
                    : slot[a] != slot[b] ? slot[a].CompareTo(slot[b]) : a.CompareTo(b));
                List<ISoftKeyInfo> result = new List<ISoftKeyInfo>();
                foreach (int i in order) result.Add(_keys[i]);
                return result.AsReadOnly();
            }
        }

        /// <summary>The key with the help topic id, or null.</summary>
        public ISoftKeyInfo CurrentSoftkeyInfo(int id) {
            foreach (ISoftKeyInfo key in _keys)
                if (key.HelpContext == id) return key;
            return null;
        }

        public void Add(ISoftKeyInfo key) {
            if (key == null) return;
            _keys.Add(key);
            _pages.Add(_page);
            key.PanelInfo = this;
        }

        /// <summary>The panel's keys, in the order added (a list of objects, as the host's is); a key added to it,
        /// set in it or removed from it is added to, set in or removed from the panel.</summary>
        public dynamic InfoList {
            get { return new KeyList(this); }
        }

        public class KeyList : IEnumerable {
            private readonly SoftPanelInfo _panel;

            internal KeyList(SoftPanelInfo panel) { _panel = panel; }

            public int Count { get { return _panel._keys.Count; } }

            public object this[int index] {
                get { return _panel._keys[index]; }
                set { _panel._keys[index] = (ISoftKeyInfo)value; ((ISoftKeyInfo)value).PanelInfo = _panel; }
            }

            public void Add(object key) { _panel.Add((ISoftKeyInfo)key); }

            public bool Remove(object key) {
                int index = _panel._keys.IndexOf(key as ISoftKeyInfo);
                if (index < 0) return false;
                _panel._keys.RemoveAt(index);
                _panel._pages.RemoveAt(index);
                return true;
            }

            public IEnumerator GetEnumerator() { return new List<object>(_panel._keys).GetEnumerator(); }
        }

        /// <summary>The page (from 1, in the order of the page breaks) the panel shows.</summary>
        public int CurrentPage { get; set; } = 1;

        /// <summary>The page shown, as the panels that page by hand read it.</summary>
        protected int _currentPage { get { return CurrentPage; } }

        /// <summary>The keys of one page (from 1).</summary>
        public PageInfo PageInfoList(int page) {
            List<ISoftKeyInfo> keys = new List<ISoftKeyInfo>();
            for (int i = 0; i < _keys.Count; i++)
                if (_pages[i] == page - 1 || (_keys[i] != null && _keys[i].InAllPages)) keys.Add(_keys[i]);
            PageInfo info;
            if (!_pageInfos.TryGetValue(page, out info)) _pageInfos[page] = info = new PageInfo(keys);
            info.Keys = keys;
            info.Owner = this;
            info.Number = page;
            return info;
        }

        /// <summary>One page of a panel: its keys and the title it shows.</summary>
        public class PageInfo {
            public PageInfo(IList<ISoftKeyInfo> keys) {
                Keys = keys;
            }

            public IList<ISoftKeyInfo> Keys { get; internal set; }
            public string Title { get; set; }
            internal SoftPanelInfo Owner;
            internal int Number;

            /// <summary>The number of the page shown after this one (the first page after the last).</summary>
            public int NextPage {
                get {
                    int pages = Owner == null || Owner._pages.Count == 0 ? 1 : System.Linq.Enumerable.Max(Owner._pages) + 1;
                    return pages <= 1 ? Number : Number % pages + 1;
                }
            }
        }

        /// <summary>Keys added after this go on the next page.</summary>
        public void AddPageBreak() {
            _page++;
        }

        // Labels a key made by one of the Add...Key helpers and adds it to the panel.
        private T AddLabelled<T>(T key, string label) where T : ISoftKeyInfo {
            key.SetMultilineLabels(label);
            Add(key);
            return key;
        }

        /// <summary>Makes a one-of-N choice key with the style and label and adds it.</summary>
        public IOneOfNSelectionSoftKeyInfo AddOneOfnSelectionKey(ImmediateActionStyle style, string label) {
            IOneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        public IImmediateActionSoftKeyInfo AddImmediateActionKey(ImmediateActionStyle style, string label) {
            IImmediateActionSoftKeyInfo key = new ImmediateActionSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        /// <summary>Makes an immediate-action key that asks for confirmation before it acts.</summary>
        public IAlertImmediateActionSoftKeyInfo AddAlertImmediateActionKey(ImmediateActionStyle style, string label) {
            IAlertImmediateActionSoftKeyInfo key = new AlertImmediateActionSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        public IActiveFunctionSoftKeyInfo AddActiveFunctionKey(ActiveFunctionStyle style, string label) {
            IActiveFunctionSoftKeyInfo key = new ActiveFunctionSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        public IRotarySoftKeyInfo AddRotaryKey(RotaryStyle style, string label) {
            IRotarySoftKeyInfo key = new RotarySoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        public IGreenSoftKeyInfo AddGreenKey(GreenButtonStyle style, string label) {
            IGreenSoftKeyInfo key = new GreenSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        public IOneOfNBranchSoftKeyInfo AddOneOfNBranchKey(OneOfNBranchStyle style, string label) {
            IOneOfNBranchSoftKeyInfo key = new OneOfNBranchSoftKeyInfo();
            key.ButtonStyle = style;
            return AddLabelled(key, label);
        }

        /// <summary>The same, with the panel it opens.</summary>
        public IOneOfNBranchSoftKeyInfo AddOneOfNBranchKey(OneOfNBranchStyle style, string label, SoftPanelActivationInfo context) {
            return AddOneOfNBranchKey(style, label, context, null, null);
        }

        /// <summary>The same, with the panel it opens, its click handler and the key's data.</summary>
        public IOneOfNBranchSoftKeyInfo AddOneOfNBranchKey(OneOfNBranchStyle style, string label, SoftPanelActivationInfo context, EventHandler click, object data) {
            IOneOfNBranchSoftKeyInfo key = AddOneOfNBranchKey(style, label);
            if (context != null)
                key.BranchContext = context;
            if (click != null)
                key.Click = click;
            return key;
        }

        /// <summary>Adds a one-of-N selection key that also opens a panel (the context, or one set later).</summary>
        public IOneOfNSelectionBranchSoftKeyInfo AddOneOfNSelBranchKey(BranchStyle style, string label, SoftPanelActivationInfo context = null, EventHandler click = null) {
            IOneOfNSelectionBranchSoftKeyInfo key = new OneOfNSelectionBranchSoftKeyInfo();
            key.ButtonStyle = style;
            key.SetMultilineLabels(label);
            key.BranchContext = context;
            key.Click = click;
            Add(key);
            return key;
        }

        /// <summary>Adds an Auto one-of-N key with the label.</summary>
        public IAutoOneOfNSoftKeyInfo AddAutoOneOfnKey(string label) {
            IAutoOneOfNSoftKeyInfo key = new AutoOneOfNSoftKeyInfo();
            key.SetMultilineLabels(label);
            Add(key);
            return key;
        }

        /// <summary>Adds a branch key that opens the context and runs the click handler (either may be null).</summary>
        public IBranchSoftKeyInfo AddBranchKey(BranchStyle style, string label, SoftPanelActivationInfo context = null, EventHandler click = null) {
            IBranchSoftKeyInfo key = new BranchSoftKeyInfo();
            key.ButtonStyle = style;
            key.SetMultilineLabels(label);
            key.BranchContext = context;
            key.Click = click;
            Add(key);
            return key;
        }

        /// <summary>Adds a branch key with a supplemental line under its label; context is the panel it
        /// opens (an activation or a panel type), or null when it is set later.</summary>
        public IBranchSoftKeyInfo AddBranchKey(BranchStyle style, string label, string supplemental, object context) {
            SoftPanelActivationInfo activation = context as SoftPanelActivationInfo;
            if (context is Type)
                activation = (Type)context;
            IBranchSoftKeyInfo key = AddBranchKey(style, label, activation);
            if (supplemental != null)
                key.SetMultilineSupplemental(supplemental);
            return key;
        }

        /// <summary>Adds an empty, hidden slot.</summary>
        /// <summary>Adds a branch key that opens the context and shows the readback (a text) under its label.</summary>
        public IBranchSoftKeyInfo AddBranchKey<T>(BranchStyle style, string label, SoftPanelActivationInfo context, T readback) {
            IBranchSoftKeyInfo key = AddBranchKey(style, label, context);
            key.SetMultilineSupplemental(System.Convert.ToString(readback));
            return key;
        }

        public void AddBlankKey() {
            ISoftKeyInfo key = new ImmediateActionSoftKeyInfo();
            key.Visible = false;
            Add(key);
        }

        /// <summary>Keys added after this go on the next page.</summary>
        public virtual void NextPage() {
            AddPageBreak();
        }

        /// <summary>
        /// Subscribes the handler to the named event of the data object while the panel is current
        /// (from ConnectEvents to DisconnectEvents); with callOnConnect the handler also runs once on connecting.
        /// A noisy event (one that fires often) is connected the same way.
        /// </summary>
        /// <summary>Subscribes the handler to the data object's event of that category while the panel is current.</summary>
        /// <summary>The name of a parameter's value changed event, as AddEventInfo takes it.</summary>
        public const string AfterValueChanged = "AfterValueChanged";

        public void AddEventInfo(object dataObject, EventHandler handler, EventInfoCategory category) {
            AddEventInfo(dataObject, handler, category.ToString());
        }

        /// <summary>Set by panels that the host's key logging skips.</summary>
        public bool SkipLogging { get; set; }

        public void AddEventInfo(object dataObject, EventHandler handler, string eventName = "AfterValueChanged", bool callOnConnect = false, bool noisyEvent = false) {
            if (dataObject == null || handler == null) return;
            _eventInfos.Add(new PanelEventInfo(dataObject, handler, eventName, callOnConnect));
        }

        /// <summary>Goes back to the panel shown before this one.</summary>
        public void Previous() {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            if (container != null) container.Previous();
        }

        /// <summary>Shows the panel's title and its keys' enabled state, as they are now, on the controls that show them.</summary>
        public void ApplyProperties() {
            DoApplyProperties();
        }

        /// <summary>The work of ApplyProperties, which a panel extends.</summary>
        protected virtual void DoApplyProperties() {
            if (SoftPanel != null) SoftPanel.Title = Title;
            foreach (ISoftKeyInfo key in _keys)
                if (key.SoftKey != null) key.SoftKey.Enabled = key.Enabled;
        }

        /// <summary>Called once by the panel manager after the panel is made, before it is shown.</summary>
        public virtual void InitializePanelInfo() {
        }

        /// <summary>Binds the keys to the parameters they show; called once when the panel is first shown.</summary>
        public virtual void BindPanel(Agilent.SA.AppCommon.CommonSoftPanel sp, int page) {
        }

        /// <summary>Subscribes to the data the panel shows; called when the panel becomes current.</summary>
        protected virtual void ConnectEvents() {
        }

        /// <summary>Undoes ConnectEvents; called when another panel replaces this one.</summary>
        protected virtual void DisconnectEvents() {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) Deactivate();
        }

        internal void Initialize() {
            if (_initialized) return;
            _initialized = true;
            InitializePanelInfo();
            BindPanel(null, 0);
        }

        internal void Activate(SoftPanelContainer container, bool isPrevious) {
            ParentControl = container;
            if (SoftPanel == null) SoftPanel = new SoftPanel(this);
            SoftPanel.ParentControl = container;
            foreach (ISoftKeyInfo key in _keys) {
                SoftKeyInfo info = key as SoftKeyInfo;
                if (info != null) info.EnsureSoftKey();
            }
            if (!_connected) {
                _connected = true;
                ConnectEvents();
                foreach (PanelEventInfo e in _eventInfos) e.Connect();
            }
            // The panel's own active function first; its ActiveContext handler may then choose another.
            container.ActiveFunction.SelectedObject = _activeFunction == null ? null : _activeFunction.SelectedDataParameter;
            if (ActiveContext != null) ActiveContext(this, new ActiveContextEventArgs(isPrevious));
        }

        internal void Deactivate() {
            if (!_connected) return;
            if (InactiveContext != null) InactiveContext(this, EventArgs.Empty);
            _connected = false;
            foreach (PanelEventInfo e in _eventInfos) e.Disconnect();
            DisconnectEvents();
        }

        /// <summary>Takes the key off the panel.</summary>
        public void Remove(ISoftKeyInfo key) {
            int index = _keys.IndexOf(key);
            if (index < 0) return;
            _keys.RemoveAt(index);
            _pages.RemoveAt(index);
        }

        /// <summary>Puts the key at the index among the keys, on the page of the key it goes before.</summary>
        public void Insert(int index, ISoftKeyInfo key) {
            if (key == null) return;
            index = Math.Max(0, Math.Min(index, _keys.Count));
            _keys.Insert(index, key);
            _pages.Insert(index, index < _pages.Count ? _pages[index] : _page);
            key.PanelInfo = this;
        }

        /// <summary>Removes every key, back to the first page.</summary>
        public void Clear() {
            _keys.Clear();
            _pages.Clear();
            _page = 0;
        }

        /// <summary>The More key that pages through the panel.</summary>
        protected IMoreSoftKeyInfo _moreSkeyInfo = new MoreSoftKeyInfo();

        public virtual IMoreSoftKeyInfo MoreSkeyInfo {
            get { return _moreSkeyInfo; }
        }

        /// <summary>How many pages the More key pages through.</summary>
        public int NumberOfPages {
            get { return _moreSkeyInfo.NumberOfPages; }
            set { _moreSkeyInfo.NumberOfPages = value; }
        }

        /// <summary>Raised when the More key moves to another page.</summary>
        public event EventHandler PageChanged;

        /// <summary>The More key: the next page, after the last one the first.</summary>
        protected virtual void OnMoreClick(object sender, EventArgs e) {
            int pages = Math.Max(1, NumberOfPages);
            CurrentPage = CurrentPage % pages + 1;
            PageChanged?.Invoke(this, EventArgs.Empty);
        }

        private readonly Dictionary<int, PageInfo> _pageInfos = new Dictionary<int, PageInfo>();
    }
}
