/*
 * Builds a soft panel of six scroll buttons, each tagged with a ScrollType value in ButtonData so
 * a single shared click handler can tell them apart. The constructor creates and labels the
 * buttons, tags them, may invoke a handler passed as the first argument, reads a view name from
 * the second argument, and then picks help context numbers for that view. The handler held in
 * ClickHandler is attached to all six buttons by ConnectEvents and detached by DisconnectEvents.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
	public class ScrollPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Holds the view name from the second constructor argument. It is null when that argument
		/// is missing or is not a string, and then the default help numbers from
		/// InitializeComponent stay in place.
		/// </summary>
		private string m_radioStd_View;
		private IImmediateActionSoftKeyInfo m_PrevPage_Btn;
		private IImmediateActionSoftKeyInfo m_NextPage_Btn;
		private IImmediateActionSoftKeyInfo m_ScrollUp_Btn;
		private IImmediateActionSoftKeyInfo m_ScrollDown_Btn;
		private IImmediateActionSoftKeyInfo m_FirstPage_Btn;
		private IImmediateActionSoftKeyInfo m_LastPage_Btn;
		/// <summary>
		/// Assigned only through ClickHandler; the constructor never sets it.
		/// </summary>
		private EventHandler _clickEventHandler;

        /// <summary>
        /// Constructor for Scroll Panel
        /// </summary>
        /// <param name="dic"><see cref="IDataDictionary"/></param>
		/// <param name="args">Scroll panel arguments object</param>
		public ScrollPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
        {
			// This must run first, because the button fields are null until the factory creates
			// them, and the ButtonData assignments below would fail without it.
			InitializeComponent();
            m_PrevPage_Btn.ButtonData = ScrollType.ScrollPrev;
            m_NextPage_Btn.ButtonData = ScrollType.ScrollNext;
            m_ScrollUp_Btn.ButtonData = ScrollType.ScrollUp;
            m_ScrollDown_Btn.ButtonData = ScrollType.ScrollDown;
            m_FirstPage_Btn.ButtonData = ScrollType.ScrollFirstPage;
            m_LastPage_Btn.ButtonData = ScrollType.ScrollLastPage;

            if (args != null && args.Length >= 1)
            {
                // A handler passed here is invoked once, right away, with this panel as sender. It
                // is not stored in ClickHandler and is not attached to the buttons.
                EventHandler clickEventHandler = args[0] as EventHandler;
                if (clickEventHandler != null)
                {
                    clickEventHandler(this, EventArgs.Empty);
                }
            }

			if (args != null && args.Length >= 2)
            {
				// The "as" cast yields null for a value that is not a string, so AddHelpID then
				// matches no view.
				m_radioStd_View = args[1] as string;
			}

			// This runs after the view name is stored, because it chooses the help numbers from
			// that name.
			AddHelpID();
		}

		/// <summary>
		/// Every button starts with HelpContext -1. NextPage and ScrollUp are then overwritten with
		/// 40207 and 40208, the same numbers the CMMB branch of AddHelpID gives them, so those two
		/// keep these values for any view that is not matched.
		/// </summary>
		private void InitializeComponent()
        {
			m_PrevPage_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_PrevPage_Btn);
			m_NextPage_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NextPage_Btn);
			m_ScrollUp_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ScrollUp_Btn);
			m_ScrollDown_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ScrollDown_Btn);
			m_FirstPage_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_FirstPage_Btn);
			m_LastPage_Btn = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_LastPage_Btn);

			m_PrevPage_Btn.HelpContext = -1;
			m_PrevPage_Btn.SetMultilineLabels(SoftpanelResources.PreviousPage);
			m_PrevPage_Btn.Name = "m_PrevPage_Btn";

			m_NextPage_Btn.HelpContext = -1;
			m_NextPage_Btn.SetMultilineLabels(SoftpanelResources.NextPage);
			m_NextPage_Btn.Name = "m_NextPage_Btn";
			m_NextPage_Btn.HelpContext = 40207;

			m_ScrollUp_Btn.HelpContext = -1;
			m_ScrollUp_Btn.SetMultilineLabels(SoftpanelResources.ScrollUp);
			m_ScrollUp_Btn.Name = "m_ScrollUp_Btn";
			m_ScrollUp_Btn.HelpContext = 40208;

			m_ScrollDown_Btn.HelpContext = -1;
			m_ScrollDown_Btn.SetMultilineLabels(SoftpanelResources.ScrollDown);
			m_ScrollDown_Btn.Name = "m_ScrollDown_Btn";

			m_FirstPage_Btn.HelpContext = -1;
			m_FirstPage_Btn.SetMultilineLabels(SoftpanelResources.FirstPage);
			m_FirstPage_Btn.Name = "m_FirstPage_Btn";

			m_LastPage_Btn.HelpContext = -1;
			m_LastPage_Btn.SetMultilineLabels(SoftpanelResources.LastPage);
			m_LastPage_Btn.Name = "m_LastPage_Btn";

			this.Add(m_PrevPage_Btn);
			this.Add(m_NextPage_Btn);
			this.Add(m_ScrollUp_Btn);
			this.Add(m_ScrollDown_Btn);
			this.Add(m_FirstPage_Btn);
			this.Add(m_LastPage_Btn);

            Name = "MenuScroll";
			this.Title = SoftpanelResources.ScrollTitle;
		}


        /// <summary>
        /// Chooses the panel and button help numbers by exact, case-sensitive comparison with the
        /// stored view name. For example, "T2_QuadView" gives the panel 41526 and the buttons 41527
        /// to 41532, in the order Prev, Next, Up, Down, First, Last. Any other value, including
        /// null, changes nothing.
        /// </summary>
        private void AddHelpID()
        {
            string viewName = this.m_radioStd_View;
            if (viewName == "CMMB")
            {
                this.HelpContext = 40205;
                m_PrevPage_Btn.HelpContext = 40206;
                m_NextPage_Btn.HelpContext = 40207;
                m_ScrollUp_Btn.HelpContext = 40208;
                m_ScrollDown_Btn.HelpContext = 40209;
                m_FirstPage_Btn.HelpContext = 40210;
                m_LastPage_Btn.HelpContext = 40211;
            }
            else if (viewName == "T2_QuadView")
            {
                this.HelpContext = 41526;
                m_PrevPage_Btn.HelpContext = 41527;
                m_NextPage_Btn.HelpContext = 41528;
                m_ScrollUp_Btn.HelpContext = 41529;
                m_ScrollDown_Btn.HelpContext = 41530;
                m_FirstPage_Btn.HelpContext = 41531;
                m_LastPage_Btn.HelpContext = 41532;
            }
            else if (viewName == "T2_L1SignallingView")
            {
                // In this branch the panel number 41521 is not next to its button numbers, which
                // start at 41533.
                this.HelpContext = 41521;
                m_PrevPage_Btn.HelpContext = 41533;
                m_NextPage_Btn.HelpContext = 41534;
                m_ScrollUp_Btn.HelpContext = 41535;
                m_ScrollDown_Btn.HelpContext = 41536;
                m_FirstPage_Btn.HelpContext = 41537;
                m_LastPage_Btn.HelpContext = 41538;
            }
            else if (viewName == "T2_MERvsPLPView")
            {
                this.HelpContext = 41548;
                m_PrevPage_Btn.HelpContext = 41549;
                m_NextPage_Btn.HelpContext = 41550;
                m_ScrollUp_Btn.HelpContext = 41551;
                m_ScrollDown_Btn.HelpContext = 41552;
                m_FirstPage_Btn.HelpContext = 41553;
                m_LastPage_Btn.HelpContext = 41554;
            }
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Nothing is attached when no handler has been set.
            if (_clickEventHandler != null)
            {
                PrevPage_Btn.Click += _clickEventHandler;
                NextPage_Btn.Click += _clickEventHandler;
                ScrollUp_Btn.Click += _clickEventHandler;
                ScrollDown_Btn.Click += _clickEventHandler;
                FirstPage_Btn.Click += _clickEventHandler;
                LastPage_Btn.Click += _clickEventHandler;
            }
        }

        /// <summary>
        /// Detaches the handler and keeps it, so a later ConnectEvents attaches it again.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_clickEventHandler != null)
            {
                PrevPage_Btn.Click -= _clickEventHandler;
                NextPage_Btn.Click -= _clickEventHandler;
                ScrollUp_Btn.Click -= _clickEventHandler;
                ScrollDown_Btn.Click -= _clickEventHandler;
                FirstPage_Btn.Click -= _clickEventHandler;
                LastPage_Btn.Click -= _clickEventHandler;
            }
        }

        #region PublicProperties
        /// <summary>
        /// PrevPage Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo PrevPage_Btn
        {
			get { return this.m_PrevPage_Btn; }
		}

        /// <summary>
        /// NextPage Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo NextPage_Btn
        {
			get { return this.m_NextPage_Btn; }
		}

        /// <summary>
        /// ScrollUp Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo ScrollUp_Btn
        {
			get { return this.m_ScrollUp_Btn; }
		}

        /// <summary>
        /// ScrollDown Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo ScrollDown_Btn
        {
			get { return this.m_ScrollDown_Btn; }
		}

        /// <summary>
        /// FirstPage Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo FirstPage_Btn
        {
			get { return this.m_FirstPage_Btn; }
		}

        /// <summary>
        /// LastPage Button Info.
        /// </summary>
		public IImmediateActionSoftKeyInfo LastPage_Btn
        {
			get { return this.m_LastPage_Btn; }
		}

        /// <summary>
        /// The Click Event Handler of the Scroll Buttons.
        /// </summary>
        public EventHandler ClickHandler
        {
            get { return _clickEventHandler; }
            // This only stores the value; the buttons get it when ConnectEvents next runs, so
            // setting it after connecting has no effect until then.
            set { _clickEventHandler = value; }
        }
        #endregion PublicProperties
    }
}
