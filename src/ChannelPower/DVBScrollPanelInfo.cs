/*
 * Builds a soft-key panel of six immediate-action paging keys (previous page, next page, scroll
 * up, scroll down, first page, last page) tied to the PageType enum parameter in the data
 * dictionary. The constructor creates and configures the keys, optionally runs a caller-supplied
 * EventHandler, then groups the keys into a one-of-N list bound to PageType and assigns each key a
 * help context. A key click writes the matching PageType value and flips the ScrollClicked
 * boolean. Whenever the panel becomes the active context, each key's pressed state is recomputed
 * from the current PageType. The key Position values 0 to 5 and the indexes the click handlers
 * pass to SyncDataObjectsToKey follow the same order.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Summary description for DVBScrollPanelInfo.
    /// </summary>
    public class DVBScrollPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The six keys stay null until InitializePanel replaces them with factory-made instances,
        /// so nothing may read these fields earlier in the constructor.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_PrevPage_Btn;
        protected IImmediateActionSoftKeyInfo m_NextPage_Btn;
        protected IImmediateActionSoftKeyInfo m_ScrollUp_Btn;
        protected IImmediateActionSoftKeyInfo m_ScrollDown_Btn;
        protected IImmediateActionSoftKeyInfo m_FirstPage_Btn;
        protected IImmediateActionSoftKeyInfo m_LastPage_Btn;

        /// <summary>
        /// Read-only accessors expose the configured key objects, for example to code run through
        /// the constructor's EventHandler argument.
        /// </summary>
        public IImmediateActionSoftKeyInfo PrevPage_Btn
        {
            get
            {
                return m_PrevPage_Btn;
            }
        }

        public IImmediateActionSoftKeyInfo NextPage_Btn
        {
            get
            {
                return m_NextPage_Btn;
            }
        }

        public IImmediateActionSoftKeyInfo ScrollUp_Btn
        {
            get
            {
                return m_ScrollUp_Btn;
            }
        }

        public IImmediateActionSoftKeyInfo ScrollDown_Btn
        {
            get
            {
                return m_ScrollDown_Btn;
            }
        }

        public IImmediateActionSoftKeyInfo FirstPage_Btn
        {
            get
            {
                return m_FirstPage_Btn;
            }
        }

        public IImmediateActionSoftKeyInfo LastPage_Btn
        {
            get
            {
                return m_LastPage_Btn;
            }
        }

        /// <summary>
        /// Builds the panel through the two-argument constructor and only then sets the panel's own
        /// help context, so a panel made directly with the two-argument constructor does not get
        /// this help context from here.
        /// </summary>
        public DVBScrollPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
            HelpContext = 6065;
        }

        public DVBScrollPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Must run first, because the EventHandler call and the paging list below both use the
            // key instances it creates.
            InitializePanel();

            // The first constructor argument, when present and not null, is treated as an
            // EventHandler and called with this panel once the keys exist, before the paging list
            // and help contexts are set up.
            if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
            {
                EventHandler presAssyInitEvents = constructorArgs[0] as EventHandler;
                presAssyInitEvents(this, EventArgs.Empty);
            }

            // The array order matches the Position values 0 to 5 given in InitializePanel.
            OneOfNInfoList paging = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_PrevPage_Btn, m_NextPage_Btn, m_ScrollUp_Btn, m_ScrollDown_Btn, m_FirstPage_Btn, m_LastPage_Btn });
            // Ties the key group to the PageType parameter in the dictionary, the same parameter
            // that the click handlers write and that UpdateKeyState reads.
            paging.BindParameter = _dataDictionary["PageType"] as IParameter;

            OneOfNInfoListCollection.Add(paging);

            // Runs last, so the per-key help contexts are applied to the fully set-up keys.
            Initialize();
        }




        /// <summary>
        /// Private method to set up the panel.
        /// </summary>
        private void InitializePanel()
        {
            // Each field is still null when passed to the factory, and the returned instance
            // replaces it as the key used everywhere else.
            this.m_PrevPage_Btn = SoftKeyInfoFactory.CreateInstance(this.m_PrevPage_Btn);
            this.m_NextPage_Btn = SoftKeyInfoFactory.CreateInstance(this.m_NextPage_Btn);
            this.m_ScrollUp_Btn = SoftKeyInfoFactory.CreateInstance(this.m_ScrollUp_Btn);
            this.m_ScrollDown_Btn = SoftKeyInfoFactory.CreateInstance(this.m_ScrollDown_Btn);
            this.m_FirstPage_Btn = SoftKeyInfoFactory.CreateInstance(this.m_FirstPage_Btn);
            this.m_LastPage_Btn = SoftKeyInfoFactory.CreateInstance(this.m_LastPage_Btn);

            System.Resources.ResourceManager resources;
            // Looks up resources by this type's name for the key labels and the panel title, and
            // ResourceManager returns null when a name is missing.
            resources = new System.Resources.ResourceManager(typeof(DVBScrollPanelInfo));

            this.m_PrevPage_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_PrevPage_Btn.LabelText1 = ((string)(resources.GetObject("m_PrevPage_Btn_LabelText1")));
            this.m_PrevPage_Btn.Enabled = true;
            this.m_PrevPage_Btn.Name = "m_PrevPage_Btn";
            this.m_PrevPage_Btn.UserEnabled = false;
            this.m_PrevPage_Btn.Visible = true;
            // Each key's Click handler passes SyncDataObjectsToKey the same index as the key's
            // Position, here 0.
            this.m_PrevPage_Btn.Click = new EventHandler(m_PrevPage_Btn_Clicked);
            this.m_PrevPage_Btn.Position = 0;

            this.m_NextPage_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_NextPage_Btn.LabelText1 = ((string)(resources.GetObject("m_NextPage_Btn_LabelText1")));
            this.m_NextPage_Btn.Enabled = true;
            this.m_NextPage_Btn.Name = "m_NextPage_Btn";
            this.m_NextPage_Btn.UserEnabled = false;
            this.m_NextPage_Btn.Visible = true;
            this.m_NextPage_Btn.Click = new EventHandler(m_NextPage_Btn_Clicked);
            this.m_NextPage_Btn.Position = 1;

            this.m_ScrollUp_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_ScrollUp_Btn.LabelText1 = ((string)(resources.GetObject("m_ScrollUp_Btn_LabelText1")));
            this.m_ScrollUp_Btn.Enabled = true;
            this.m_ScrollUp_Btn.Name = "m_ScrollUp_Btn";
            this.m_ScrollUp_Btn.UserEnabled = false;
            this.m_ScrollUp_Btn.Visible = true;
            this.m_ScrollUp_Btn.Click = new EventHandler(m_ScrollUp_Btn_Clicked);
            this.m_ScrollUp_Btn.Position = 2;

            this.m_ScrollDown_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_ScrollDown_Btn.LabelText1 = ((string)(resources.GetObject("m_ScrollDown_Btn_LabelText1")));
            this.m_ScrollDown_Btn.Enabled = true;
            this.m_ScrollDown_Btn.Name = "m_ScrollDown_Btn";
            this.m_ScrollDown_Btn.UserEnabled = false;
            this.m_ScrollDown_Btn.Visible = true;
            this.m_ScrollDown_Btn.Click = new EventHandler(m_ScrollDown_Btn_Clicked);
            this.m_ScrollDown_Btn.Position = 3;

            this.m_FirstPage_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_FirstPage_Btn.LabelText1 = ((string)(resources.GetObject("m_FirstPage_Btn_LabelText1")));
            this.m_FirstPage_Btn.Enabled = true;
            this.m_FirstPage_Btn.Name = "m_FirstPage_Btn";
            this.m_FirstPage_Btn.UserEnabled = false;
            this.m_FirstPage_Btn.Visible = true;
            this.m_FirstPage_Btn.Click = new EventHandler(m_FirstPage_Btn_Clicked);
            this.m_FirstPage_Btn.Position = 4;

            this.m_LastPage_Btn.ButtonStyle = default(ImmediateActionStyle);
            this.m_LastPage_Btn.LabelText1 = ((string)(resources.GetObject("m_LastPage_Btn_LabelText1")));
            this.m_LastPage_Btn.Enabled = true;
            this.m_LastPage_Btn.Name = "m_LastPage_Btn";
            this.m_LastPage_Btn.UserEnabled = false;
            this.m_LastPage_Btn.Visible = true;
            this.m_LastPage_Btn.Click = new EventHandler(m_LastPage_Btn_Clicked);
            this.m_LastPage_Btn.Position = 5;

            // Adds the keys to the panel in the same order as their positions.
            Add(this.m_PrevPage_Btn);
            Add(this.m_NextPage_Btn);
            Add(this.m_ScrollUp_Btn);
            Add(this.m_ScrollDown_Btn);
            Add(this.m_FirstPage_Btn);
            Add(this.m_LastPage_Btn);

            this.Name = "DVBScrollPanelInfo";
            // Title comes from the "Scroll" resource string.
            Title = resources.GetString("Scroll");
            // Each time the panel becomes the active context, the pressed states are rebuilt from
            // PageType.
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Gives each of the six keys its own help context value, called at the end of the
        /// two-argument constructor.
        /// </summary>
        private void Initialize()
        {
            this.m_PrevPage_Btn.HelpContext = 6066;
            this.m_NextPage_Btn.HelpContext = 6067;
            this.m_ScrollUp_Btn.HelpContext = 6068;
            this.m_ScrollDown_Btn.HelpContext = 6069;
            this.m_FirstPage_Btn.HelpContext = 6070;
            this.m_LastPage_Btn.HelpContext = 6071;
         }

        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        /// <summary>
        /// Does nothing without a dictionary or when PageType is not an enum parameter. Otherwise
        /// all keys are first reset to Normal, and then at most one is marked Pressed: for example,
        /// if PageType holds ScrollDown, only the scroll-down key shows as pressed.
        /// </summary>
        private void UpdateKeyState()
        {       
            if (_dataDictionary != null)
            {
                IEnumParameter pageType = _dataDictionary["PageType"] as IEnumParameter;

                if (pageType != null)
                {
                    this.m_PrevPage_Btn.KeyState = SoftKeyStates.Normal;
                    this.m_NextPage_Btn.KeyState = SoftKeyStates.Normal;
                    this.m_ScrollUp_Btn.KeyState = SoftKeyStates.Normal;
                    this.m_ScrollDown_Btn.KeyState = SoftKeyStates.Normal;
                    this.m_FirstPage_Btn.KeyState = SoftKeyStates.Normal;
                    this.m_LastPage_Btn.KeyState = SoftKeyStates.Normal;

                    switch ((enumPagingType)pageType.Value)
                    {
                        case enumPagingType.PrevPage:
                            this.m_PrevPage_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        case enumPagingType.NextPage:
                            this.m_NextPage_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        case enumPagingType.ScrollUp:
                            this.m_ScrollUp_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        case enumPagingType.ScrollDown:
                            this.m_ScrollDown_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        case enumPagingType.FirstPage:
                            this.m_FirstPage_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        case enumPagingType.LastPage:
                            this.m_LastPage_Btn.KeyState = SoftKeyStates.Pressed;
                            break;
                        // Any other PageType value, such as Idle, leaves every key Normal, as set
                        // just above.
                        default:
                            this.m_PrevPage_Btn.KeyState = SoftKeyStates.Normal;
                            this.m_NextPage_Btn.KeyState = SoftKeyStates.Normal;
                            this.m_ScrollUp_Btn.KeyState = SoftKeyStates.Normal;
                            this.m_ScrollDown_Btn.KeyState = SoftKeyStates.Normal;
                            this.m_FirstPage_Btn.KeyState = SoftKeyStates.Normal;
                            this.m_LastPage_Btn.KeyState = SoftKeyStates.Normal;
                            break;

                    }
                }
            }


        }
        #region SoftKey Handlers
        /// <summary>
        /// Index 0 matches the previous-page key's Position and the PrevPage case in
        /// SyncDataObjectsToKey.
        /// </summary>
        private void m_PrevPage_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(0);
        }

        private void m_NextPage_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(1);
        }

        private void m_ScrollUp_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(2);
        }

        private void m_ScrollDown_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(3);
        }

        private void m_FirstPage_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(4);
        }

        private void m_LastPage_Btn_Clicked(object sender, EventArgs e)
        {
            SyncDataObjectsToKey(5);
        }

        #endregion SoftKey Handlers

        /// <summary>
        /// Maps a key index to a PageType value: 0 to PrevPage, 1 NextPage, 2 ScrollUp, 3
        /// ScrollDown, 4 FirstPage and 5 LastPage. For example, index 3 sets ScrollDown and flips
        /// ScrollClicked from false to true. Nothing changes when the dictionary is null or
        /// PageType is not an enum parameter.
        /// </summary>
        private void SyncDataObjectsToKey(int keyData)
        {
            if (_dataDictionary != null)
            {
                IEnumParameter pageType = _dataDictionary["PageType"] as IEnumParameter;
                IBooleanParameter scrollClicked = _dataDictionary["ScrollClicked"] as IBooleanParameter;
                if (pageType != null)
                {
                    switch (keyData)
                    {

                        case 0:
                            pageType.Value = enumPagingType.PrevPage;
                            // Flipping the boolean makes ScrollClicked change on every click, even
                            // when the same key is pressed twice and PageType already holds that
                            // value.
                            scrollClicked.Value = !scrollClicked.Value;
                            break;
                        case 1:
                            pageType.Value = enumPagingType.NextPage;
                            scrollClicked.Value = !scrollClicked.Value;
                            break;
                        case 2:
                            pageType.Value = enumPagingType.ScrollUp;
                            scrollClicked.Value = !scrollClicked.Value;
                            break;
                        case 3:
                            pageType.Value = enumPagingType.ScrollDown;
                            scrollClicked.Value = !scrollClicked.Value;
                            break;
                        case 4:
                            pageType.Value = enumPagingType.FirstPage;
                            scrollClicked.Value = !scrollClicked.Value;
                            break;
                        case 5:
                            pageType.Value = enumPagingType.LastPage;
                            scrollClicked.Value = !scrollClicked.Value;
                            break;

                        // Only reached with an index outside 0 to 5, which the six click handlers
                        // never pass. It sets Idle and writes ScrollClicked back unchanged instead
                        // of flipping it.
                        default:
                            pageType.Value = enumPagingType.Idle;
                            scrollClicked.Value = scrollClicked.Value;
                            break;

                    }
                }
            }
        }
    }
}
