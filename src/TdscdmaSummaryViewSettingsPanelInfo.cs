/*
 * Builds a soft-key panel of six one-press paging keys: previous and next page, scroll up and
 * down, and first and last page. Each key carries a TdscdmaPagingEventArgs.PagingType value as its
 * ButtonData, and all six share the parent view's OnSummaryViewSettingsButtonClicked as their
 * Click handler. The constructor first takes the parent view from args[0], because building the
 * keys reads it. It then builds the keys with default help ids and title. Finally it applies any
 * help ids and title supplied in args[1], which overwrite those defaults.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Misc;
using Agilent.SA.Measurements.Interfaces;


namespace Agilent.SA.Measurements
{
    public class TdscdmaSummaryViewSettingsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Argument layout: args[0] is the parent view, which stays null unless it is an
        /// ISummaryViewToggle. args[1] is an object[] with at least 7 boxed ints: help ids for
        /// Prev, Next, ScrollUp, ScrollDown, FirstPage, LastPage, then the panel. An optional 8th
        /// element, a string, sets the title.
        /// </summary>
        public TdscdmaSummaryViewSettingsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            if (args != null)
            {
                if (args.Length > 0 && args[0] != null)
                    _parentView = args[0] as ISummaryViewToggle;
            }

            // This must run after _parentView is set, because every key's Click is read from it.
            // It must also run before the help-id block below, which overwrites the defaults set
            // here.
            InitializePanelInfo();

            if (args.Length >= 2)
            {
                // args[1] must be an object[] or null; any other type makes this cast throw
                // InvalidCastException.
                object[] tmpArgs = (object[])args[1];
                if (tmpArgs != null && tmpArgs.Length >= 7)
                {
                    // Each element is unboxed, so it must be a boxed int in exactly this order, or
                    // the unboxing throws.
                    Prev.HelpContext = (int)tmpArgs[0];
                    Next.HelpContext = (int)tmpArgs[1];
                    ScrollUp.HelpContext = (int)tmpArgs[2];
                    ScrollDown.HelpContext = (int)tmpArgs[3];
                    FirstPage.HelpContext = (int)tmpArgs[4];
                    LastPage.HelpContext = (int)tmpArgs[5];

                    this.HelpContext = (int)tmpArgs[6];

                    // The title applies only when there are exactly 8 elements; with 7, or with 9
                    // or more, the default title "View Settings" stays.
                    if (tmpArgs.Length == 8)
                    {
                        this.Title = (string)tmpArgs[7];
                        // The name is derived from the title, replacing the default
                        // "CdpViewSettings"; for example, title "Summary" gives name
                        // "SummaryPanel".
                        this.Name = this.Title + "Panel";
                    }
                }
            }

        }

        /// <summary>
        /// Exposes the configured key so callers can adjust it after construction, as the
        /// constructor itself does with HelpContext.
        /// </summary>
        public IImmediateActionSoftKeyInfo Prev
        {
            get { return _prev; }
        }
        public IImmediateActionSoftKeyInfo Next
        {
            get { return _next; }
        }

        public IImmediateActionSoftKeyInfo ScrollUp
        {
            get { return _scrollUp; }
        }
        public IImmediateActionSoftKeyInfo ScrollDown
        {
            get { return _scrollDown; }
        }

        public IImmediateActionSoftKeyInfo FirstPage
        {
            get { return _firstPage; }
        }
        public IImmediateActionSoftKeyInfo LastPage
        {
            get { return _lastPage; }
        }

        #region Private stuff

        private void InitializePanelInfo()
        {
            _prev = SoftKeyInfoFactory.CreateInstance(_prev);
            _next = SoftKeyInfoFactory.CreateInstance(_next);

            _scrollUp = SoftKeyInfoFactory.CreateInstance(_scrollUp);
            _scrollDown = SoftKeyInfoFactory.CreateInstance(_scrollDown);

            _firstPage = SoftKeyInfoFactory.CreateInstance(_firstPage);
            _lastPage = SoftKeyInfoFactory.CreateInstance(_lastPage);


            // All six keys get the same setup: one press, enabled, user-enabled, visible, no key
            // state. They differ only in name, label, default help id, Position 0–5 and PagingType
            // ButtonData. Because all six share one Click handler, the ButtonData is the per-key
            // value that tells the presses apart.
            _prev.ButtonStyle = ImmediateActionStyle.OnePress;
            (_prev as ISoftKeyInfo).Enabled = true;
            (_prev as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_prev as ISoftKeyInfo).Name = "_prev";
            (_prev as ISoftKeyInfo).UserEnabled = true;
            (_prev as ISoftKeyInfo).Visible = true;
            // Only the first label line is set, so each paging key shows a single-line label.
            _prev.LabelText1 = "Prev Page";
            (_prev as ISoftKeyInfo).HelpContext = 0x6935;
            (_prev as ISoftKeyInfo).Position = 0;
            (_prev as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.Prev;
            (_prev as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;

            _next.ButtonStyle = ImmediateActionStyle.OnePress;
            (_next as ISoftKeyInfo).Enabled = true;
            (_next as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_next as ISoftKeyInfo).Name = "_next";
            (_next as ISoftKeyInfo).UserEnabled = true;
            (_next as ISoftKeyInfo).Visible = true;
            _next.LabelText1 = "Next Page";
            (_next as ISoftKeyInfo).HelpContext = 0x6936;
            (_next as ISoftKeyInfo).Position = 1;
            (_next as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.Next;
            (_next as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;

            _scrollUp.ButtonStyle = ImmediateActionStyle.OnePress;
            (_scrollUp as ISoftKeyInfo).Enabled = true;
            (_scrollUp as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_scrollUp as ISoftKeyInfo).Name = "_scrollUp";
            (_scrollUp as ISoftKeyInfo).UserEnabled = true;
            (_scrollUp as ISoftKeyInfo).Visible = true;
            _scrollUp.LabelText1 = "Scroll Up";
            (_scrollUp as ISoftKeyInfo).HelpContext = 0x6937;
            (_scrollUp as ISoftKeyInfo).Position = 2;
            (_scrollUp as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.ScrollUp;
            (_scrollUp as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;

            _scrollDown.ButtonStyle = ImmediateActionStyle.OnePress;
            (_scrollDown as ISoftKeyInfo).Enabled = true;
            (_scrollDown as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_scrollDown as ISoftKeyInfo).Name = "_scrollDown";
            (_scrollDown as ISoftKeyInfo).UserEnabled = true;
            (_scrollDown as ISoftKeyInfo).Visible = true;
            _scrollDown.LabelText1 = "Scroll Down";
            (_scrollDown as ISoftKeyInfo).HelpContext = 0x6938;
            (_scrollDown as ISoftKeyInfo).Position = 3;
            (_scrollDown as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.ScrollDown;
            (_scrollDown as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;

            _firstPage.ButtonStyle = ImmediateActionStyle.OnePress;
            (_firstPage as ISoftKeyInfo).Enabled = true;
            (_firstPage as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_firstPage as ISoftKeyInfo).Name = "_firstPage";
            (_firstPage as ISoftKeyInfo).UserEnabled = true;
            (_firstPage as ISoftKeyInfo).Visible = true;
            _firstPage.LabelText1 = "First Page";
            (_firstPage as ISoftKeyInfo).HelpContext = 0x6939;
            (_firstPage as ISoftKeyInfo).Position = 4;
            (_firstPage as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.FirstPage;
            (_firstPage as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;

            _lastPage.ButtonStyle = ImmediateActionStyle.OnePress;
            (_lastPage as ISoftKeyInfo).Enabled = true;
            (_lastPage as ISoftKeyInfo).KeyState = SoftKeyStates.None;
            (_lastPage as ISoftKeyInfo).Name = "_lastPage";
            (_lastPage as ISoftKeyInfo).UserEnabled = true;
            (_lastPage as ISoftKeyInfo).Visible = true;
            _lastPage.LabelText1 = "Last Page";
            (_lastPage as ISoftKeyInfo).HelpContext = 0x693a;
            (_lastPage as ISoftKeyInfo).Position = 5;
            (_lastPage as IOneOfNSelectionInfo).ButtonData = TdscdmaPagingEventArgs.PagingType.LastPage;
            (_lastPage as ISoftKeyInfo).Click = _parentView.OnSummaryViewSettingsButtonClicked;


            // Keys are added in the same order as their Positions, 0 through 5.
            Add(_prev as ISoftKeyInfo);
            Add(_next as ISoftKeyInfo);

            Add(_scrollUp as ISoftKeyInfo);
            Add(_scrollDown as ISoftKeyInfo);

            Add(_firstPage as ISoftKeyInfo);
            Add(_lastPage as ISoftKeyInfo);

            // These are panel defaults; the constructor replaces HelpContext, and possibly Title
            // and Name, when args[1] supplies them.
            HelpContext = 0x692a;
            Title = "View Settings";
            Name = "CdpViewSettings";
        }

        private IImmediateActionSoftKeyInfo _prev;
        private IImmediateActionSoftKeyInfo _next;

        private IImmediateActionSoftKeyInfo _scrollUp;
        private IImmediateActionSoftKeyInfo _scrollDown;

        private IImmediateActionSoftKeyInfo _firstPage;
        private IImmediateActionSoftKeyInfo _lastPage;
        
        private ISummaryViewToggle _parentView;

        #endregion
    }
}
