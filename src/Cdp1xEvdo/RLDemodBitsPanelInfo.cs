/*
 * Builds a six-key paging soft panel for a view container handed over at construction. Each key,
 * when clicked, writes one PagingType value into the shared PageAction enum parameter taken from
 * the data dictionary. It then calls the container's PageAction_ValueChanged, so that parameter
 * and the container are the only state the handlers touch. All keys are created, configured and
 * added inside the constructor. The panel's name and title both come from the ViewSetting string
 * of a resource set loaded from the executing assembly.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;
    using System.Resources;
    using System.Reflection;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstConfDisplay;
    using Agilent.SA.Instrument;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Meas;
    using Agilent.SA.Meas.Shared;
    using Agilent.SA.MeasFramework;
    using Agilent.SA.MeasPresentation;
    using System.Data;
    using Agilent.SA.Types;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Keysight.SA.Data;

    /// <summary>
    /// Soft panel whose keys carry no values of their own; every click is turned into a PageAction
    /// write followed by a call on the view container.
    /// </summary>
    public class RLDemodBitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Target of every paging notification; it is set once from args[0] and is not reassigned
        /// anywhere in this class.
        /// </summary>
        CdpRL1xEvdoViewContainer m_theViewContainer;
        protected IImmediateActionSoftKeyInfo m_keyPrevPage = null;
        protected IImmediateActionSoftKeyInfo m_keyNextPage = null;
        protected IImmediateActionSoftKeyInfo m_keyScrollUp = null;
        protected IImmediateActionSoftKeyInfo m_keyScrollDown = null;
        protected IImmediateActionSoftKeyInfo m_keyFirstPage = null;
        protected IImmediateActionSoftKeyInfo m_keyLastPage = null;
        /// <summary>
        /// Enum parameter named PageAction, shared by all six click handlers; each handler
        /// overwrites it with its own PagingType before notifying the container.
        /// </summary>
        protected IEnumParameter m_PageAction = null;
        ResourceManager _res;

        #region RLDemodBitsPanelInfo Constructor
        public RLDemodBitsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // The first constructor argument must be a CdpRL1xEvdoViewContainer. A null args
            // throws NullReferenceException, an empty array throws IndexOutOfRangeException, and
            // an object of another type throws InvalidCastException, so construction stops before
            // any key exists.
            m_theViewContainer = (CdpRL1xEvdoViewContainer)args[0];
            
            // Looks up panel strings by base name in the executing assembly; GetString returns
            // null for a key the resource set lacks, so Name and Title would then be null.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                Assembly.GetExecutingAssembly());
            m_PageAction = _dataDictionary.SafeGet<IEnumParameter>("PageAction");
            this.Name = _res.GetString("ViewSetting");
            this.Title = _res.GetString("ViewSetting");

            this.HelpContext = -1;

            // Each factory call receives the key's field while it is still null, and the returned
            // instance replaces it; all six keys are built and configured before any is added to
            // the panel.
            m_keyPrevPage = SoftKeyInfoFactory.CreateInstance(m_keyPrevPage);
            m_keyNextPage = SoftKeyInfoFactory.CreateInstance(m_keyNextPage);
            m_keyScrollUp = SoftKeyInfoFactory.CreateInstance(m_keyScrollUp);
            m_keyScrollDown = SoftKeyInfoFactory.CreateInstance(m_keyScrollDown);
            m_keyFirstPage = SoftKeyInfoFactory.CreateInstance(m_keyFirstPage);
            m_keyLastPage = SoftKeyInfoFactory.CreateInstance(m_keyLastPage);

            // Every key follows the same recipe: label and name from the shared softpanel
            // resources, enabled and visible, key state 0, UserEnabled false, and its own help
            // context (28443 to 28448 in order). Each also gets its click handler and a slot from
            // 0 to 5.
            m_keyPrevPage.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PreviousPage);
            m_keyPrevPage.Enabled = true;
            m_keyPrevPage.HelpContext = 28443;
            m_keyPrevPage.KeyState = 0;
            m_keyPrevPage.Name = ResourceCatalog.SoftpanelResources.PreviousPage;
            m_keyPrevPage.UserEnabled = false;
            m_keyPrevPage.Visible = true;
            m_keyPrevPage.Click += new EventHandler(OnClickPrevPage);
            m_keyPrevPage.Position = 0;

            m_keyNextPage.SetMultilineLabels(ResourceCatalog.SoftpanelResources.NextPage);
            m_keyNextPage.Enabled = true;
            m_keyNextPage.HelpContext = 28444;
            m_keyNextPage.KeyState = 0;
            m_keyNextPage.Name = ResourceCatalog.SoftpanelResources.NextPage;
            m_keyNextPage.UserEnabled = false;
            m_keyNextPage.Visible = true;
            m_keyNextPage.Click += new EventHandler(OnClickNextPage);
            m_keyNextPage.Position = 1;

            m_keyScrollUp.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ScrollUp);
            m_keyScrollUp.Enabled = true;
            m_keyScrollUp.HelpContext = 28445;
            m_keyScrollUp.KeyState = 0;
            m_keyScrollUp.Name = ResourceCatalog.SoftpanelResources.ScrollUp;
            m_keyScrollUp.UserEnabled = false;
            m_keyScrollUp.Visible = true;
            m_keyScrollUp.Click += new EventHandler(OnClickScrollUp);
            m_keyScrollUp.Position = 2;

            m_keyScrollDown.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ScrollDown);
            m_keyScrollDown.Enabled = true;
            m_keyScrollDown.HelpContext = 28446;
            m_keyScrollDown.KeyState = 0;
            m_keyScrollDown.Name = ResourceCatalog.SoftpanelResources.ScrollDown;
            m_keyScrollDown.UserEnabled = false;
            m_keyScrollDown.Visible = true;
            m_keyScrollDown.Click += new EventHandler(OnClickScrollDown);
            m_keyScrollDown.Position = 3;

            m_keyFirstPage.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FirstPage);
            m_keyFirstPage.Enabled = true;
            m_keyFirstPage.HelpContext = 28447;
            m_keyFirstPage.KeyState = 0;
            m_keyFirstPage.Name = ResourceCatalog.SoftpanelResources.FirstPage;
            m_keyFirstPage.UserEnabled = false;
            m_keyFirstPage.Visible = true;
            m_keyFirstPage.Click += new EventHandler(OnClickFirstPage);
            m_keyFirstPage.Position = 4;

            m_keyLastPage.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LastPage);
            m_keyLastPage.Enabled = true;
            m_keyLastPage.HelpContext = 28448;
            m_keyLastPage.KeyState = 0;
            m_keyLastPage.Name = ResourceCatalog.SoftpanelResources.LastPage;
            m_keyLastPage.UserEnabled = false;
            m_keyLastPage.Visible = true;
            m_keyLastPage.Click += new EventHandler(OnClickLastPage);
            m_keyLastPage.Position = 5;

            // Keys are added in the same order as their Position values, previous page at slot 0
            // through last page at slot 5.
            this.Add(m_keyPrevPage);
            this.Add(m_keyNextPage);
            this.Add(m_keyScrollUp);
            this.Add(m_keyScrollDown);
            this.Add(m_keyFirstPage);
            this.Add(m_keyLastPage);


        }
        #endregion // RLDemodBitsPanelInfo Constructor
        /// <summary>
        /// Stores Previous in PageAction before calling the container, so the new value is already
        /// in place when PageAction_ValueChanged runs; the five handlers below repeat this pattern
        /// with their own PagingType.
        /// </summary>
        private void OnClickPrevPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.Previous;
            m_theViewContainer.PageAction_ValueChanged();
        }

        private void OnClickNextPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.Next;
            m_theViewContainer.PageAction_ValueChanged();
        }

        private void OnClickScrollUp(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.ScrollUp;
            m_theViewContainer.PageAction_ValueChanged();
        }

        private void OnClickScrollDown(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.ScrollDown;
            m_theViewContainer.PageAction_ValueChanged();
        }

        private void OnClickFirstPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.First;
            m_theViewContainer.PageAction_ValueChanged();
        }

        private void OnClickLastPage(object sender, EventArgs e)
        {
            // Clicking the same key twice writes the same value again and still calls the
            // container each time; no handler compares against the current value.
            m_PageAction.Value = PagingType.Last;
            m_theViewContainer.PageAction_ValueChanged();
        }
    }
}
