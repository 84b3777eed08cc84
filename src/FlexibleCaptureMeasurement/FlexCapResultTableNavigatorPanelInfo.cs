/*
 * Builds a soft-key panel with two immediate-action keys, Prev Page and Next Page, that page the
 * flexible capture result table up and down. The constructor takes the view container from the
 * first activation argument, then creates and adds both keys. ConnectEvents wires their Click
 * events to handlers that forward to the container, and DisconnectEvents removes those handlers
 * again.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Summary description for  FlexCapResultTableNavigatorPanelInfo.
    /// </summary>
    class FlexCapResultTableNavigatorPanelInfo : SoftPanelInfo
    {
        #region Constructor
        public FlexCapResultTableNavigatorPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            if (args != null)
            {
                // The first argument must be a FlexibleCaptureMeasViewContainer or this cast
                // throws; FlexCapViewDisplayPanelInfo passes its _measView here. When args is null
                // the field stays null.
                _flexCapViewContainer = (FlexibleCaptureMeasViewContainer)args[0];
            }
            // ConnectEvents reads both key fields, so the keys have to be created here, before
            // events are connected.
            CreatSoftKeys();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Both properties return the same key instances this panel added and wired, so changes
        /// made through them act on the shown keys.
        /// </summary>
        internal IImmediateActionSoftKeyInfo PrevPageButton
        {
            get { return _prevPage; }
        }

        internal IImmediateActionSoftKeyInfo NextPageButton
        {
            get { return _nextPage; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Create softkeys.
        /// </summary>
        private void CreatSoftKeys() 
        {
            _prevPage = SoftKeyInfoFactory.CreateInstance(_prevPage);
            _prevPage.ButtonStyle = ImmediateActionStyle.Normal;
            _prevPage.KeyState = SoftKeyStates.Enabled;
            _prevPage.Name = "_prevPage";
            _prevPage.UserEnabled = false;
            _prevPage.Visible = true;
            _prevPage.LabelText1 = "Prev Page";
            _prevPage.ButtonData = false;
            _prevPage.HelpContext = -1;
            this.Add(_prevPage);

            _nextPage = SoftKeyInfoFactory.CreateInstance(_nextPage);
            _nextPage.ButtonStyle = ImmediateActionStyle.Normal;
            _nextPage.KeyState = SoftKeyStates.Enabled;
            _nextPage.Name = "_nextPage";
            _nextPage.UserEnabled = false;
            _nextPage.Visible = true;
            _nextPage.LabelText1 = "Next Page";
            _nextPage.ButtonData = false;
            _nextPage.HelpContext = -1;
            this.Add(_nextPage);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Connect Events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Each Click goes straight to a handler that calls the container; no page limits are
            // checked in this class.
            _prevPage.Click += new EventHandler(OnPrevPage);
            _nextPage.Click += new EventHandler(OnNextPage);
        }

        /// <summary>
        /// Disconnect Events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a newly built delegate works because delegates are equal when they wrap the
            // same method on the same object.
            _prevPage.Click -= new EventHandler(OnPrevPage);
            _nextPage.Click -= new EventHandler(OnNextPage);
        }
        /// <summary>
        /// PreviousPage
        /// </summary>
        private void OnPrevPage(object sender, EventArgs e)
        {
            // Previous page process.
            _flexCapViewContainer.ResultTablePageUp();
        }

        /// <summary>
        /// Next Page
        /// </summary>
        private void OnNextPage(object sender, EventArgs e)
        {
            // Next page process.
            _flexCapViewContainer.ResultTablePageDown();
        }
        #endregion

        #region Fields
        IImmediateActionSoftKeyInfo _prevPage;
        IImmediateActionSoftKeyInfo _nextPage;
        //The parent FlexCapViewContainer. 
        FlexibleCaptureMeasViewContainer _flexCapViewContainer;
        #endregion
    }
}
