/*
 * Builds the view-setting panel for the demodulated-bits display: six immediate-action paging keys
 * (previous, next, scroll up, scroll down, first, last) plus a rotary key for the demod-bits
 * format. The constructor takes the view container from args[0] and caches the ChannelType,
 * ViewSwitch, DemodBitsFormat and PageAction parameters. Each paging click writes a PagingType
 * into PageAction and then calls PageActionValueChanged on the container, so the container is told
 * only after the new action is stored. Whether the format key can be used is decided once, from
 * the view and channel type current at construction.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Cdma1xEvdoRLAPI;
using Agilent.SA.Application.ResourceCatalog;
using System.Reflection;
using System.Resources;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class DemodBitsPanelInfo : SoftPanelInfo
    {
        private Cdp1xEvdoViewContainer m_theViewContainer;
        private IEnumParameter m_ChanTypeValue;
        private IEnumParameter m_DemoBitsFormatValue;
        private IEnumParameter m_ViewSelect;
        protected IImmediateActionSoftKeyInfo m_keyPrevPage;
        protected IImmediateActionSoftKeyInfo m_keyNextPage;
        protected IImmediateActionSoftKeyInfo m_keyScrollUp;
        protected IImmediateActionSoftKeyInfo m_keyScrollDown;
        protected IImmediateActionSoftKeyInfo m_keyFirstPage;
        protected IImmediateActionSoftKeyInfo m_keyLastPage;
        protected IEnumParameter m_PageAction;
        protected IRotarySoftKeyInfo m_keyDemodBitsFormat;
        private System.Resources.ResourceManager _res;

        public DemodBitsPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
        {
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // args[0] must be a Cdp1xEvdoViewContainer: any other type throws
            // InvalidCastException, and an empty array throws IndexOutOfRangeException.
            m_theViewContainer = (Cdp1xEvdoViewContainer)args[0];
            m_ChanTypeValue = _dataDictionary.SafeGet<IEnumParameter>("ChannelType");
            m_ViewSelect = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            m_DemoBitsFormatValue = _dataDictionary.SafeGet<IEnumParameter>("DemodBitsFormat");
            // PageAction is the single parameter that all six paging handlers write; the container
            // learns of each write through PageActionValueChanged.
            m_PageAction = _dataDictionary.SafeGet<IEnumParameter>("PageAction");

            Name = _res.GetString("ViewSetting");
            Title = _res.GetString("ViewSetting");
            HelpContext = -1;


            // All seven keys are created first, configured block by block, and added to the panel
            // only at the end, in Position order 0 to 6.
            m_keyPrevPage = SoftKeyInfoFactory.CreateInstance(m_keyPrevPage);
            m_keyNextPage = SoftKeyInfoFactory.CreateInstance(m_keyNextPage);
            m_keyScrollUp = SoftKeyInfoFactory.CreateInstance(m_keyScrollUp);
            m_keyScrollDown = SoftKeyInfoFactory.CreateInstance(m_keyScrollDown);
            m_keyFirstPage = SoftKeyInfoFactory.CreateInstance(m_keyFirstPage);
            m_keyLastPage = SoftKeyInfoFactory.CreateInstance(m_keyLastPage);
            m_keyDemodBitsFormat = SoftKeyInfoFactory.CreateInstance(m_keyDemodBitsFormat);

            // Previous Page
            m_keyPrevPage.SetMultilineLabels(SoftpanelResources.PreviousPage);
            // The six paging keys share identical settings (Enabled and Visible true, KeyState
            // Normal, UserEnabled false); only label, name, handler, position and help context
            // differ between them.
            m_keyPrevPage.Enabled = true;
            m_keyPrevPage.KeyState = SoftKeyStates.Normal;
            m_keyPrevPage.Name = SoftpanelResources.PreviousPage;
            m_keyPrevPage.UserEnabled = false;
            m_keyPrevPage.Visible = true;
            m_keyPrevPage.Click += new EventHandler(OnClickPrevPage);
            m_keyPrevPage.Position = 0;
            m_keyPrevPage.HelpContext = 28141;

            // Next Page
            m_keyNextPage.SetMultilineLabels(SoftpanelResources.NextPage);
            m_keyNextPage.Enabled = true;
            m_keyNextPage.KeyState = SoftKeyStates.Normal;
            m_keyNextPage.Name = SoftpanelResources.NextPage;
            m_keyNextPage.UserEnabled = false;
            m_keyNextPage.Visible = true;
            m_keyNextPage.Click += new EventHandler(OnClickNextPage);
            m_keyNextPage.Position = 1;
            m_keyNextPage.HelpContext = 28142;

            // Scroll Up
            m_keyScrollUp.SetMultilineLabels(SoftpanelResources.ScrollUp);
            m_keyScrollUp.Enabled = true;
            m_keyScrollUp.KeyState = SoftKeyStates.Normal;
            m_keyScrollUp.Name = SoftpanelResources.ScrollUp;
            m_keyScrollUp.UserEnabled = false;
            m_keyScrollUp.Visible = true;
            m_keyScrollUp.Click += new EventHandler(OnClickScrollUp);
            m_keyScrollUp.Position = 2;
            m_keyScrollUp.HelpContext = 28143;

            // Scroll Down
            m_keyScrollDown.SetMultilineLabels(SoftpanelResources.ScrollDown);
            m_keyScrollDown.Enabled = true;
            m_keyScrollDown.KeyState = SoftKeyStates.Normal;
            m_keyScrollDown.Name = SoftpanelResources.ScrollDown;
            m_keyScrollDown.UserEnabled = false;
            m_keyScrollDown.Visible = true;
            m_keyScrollDown.Click += new EventHandler(OnClickScrollDown);
            m_keyScrollDown.Position = 3;
            m_keyScrollDown.HelpContext = 28144;

            // First Page
            m_keyFirstPage.SetMultilineLabels(SoftpanelResources.FirstPage);
            m_keyFirstPage.Enabled = true;
            m_keyFirstPage.KeyState = SoftKeyStates.Normal;
            m_keyFirstPage.Name = SoftpanelResources.FirstPage;
            m_keyFirstPage.UserEnabled = false;
            m_keyFirstPage.Visible = true;
            m_keyFirstPage.Click += new EventHandler(OnClickFirstPage);
            m_keyFirstPage.Position = 4;
            m_keyFirstPage.HelpContext = 28145;

            // Last Page
            m_keyLastPage.SetMultilineLabels(SoftpanelResources.LastPage);
            m_keyLastPage.Enabled = true;
            m_keyLastPage.KeyState = SoftKeyStates.Normal;
            m_keyLastPage.Name = SoftpanelResources.LastPage;
            m_keyLastPage.UserEnabled = false;
            m_keyLastPage.Visible = true;
            m_keyLastPage.Click += new EventHandler(OnClickLastPage);
            m_keyLastPage.Position = 5;
            m_keyLastPage.HelpContext = 28146;
            // In DemodBitsView_5 the format key is usable only when the channel type is Arq_Mod4,
            // and in any other view it is always usable. For example, with ViewSwitch at
            // DemodBitsView_5 and any other burst type, the key and the parameter are both
            // disabled. The soft key's UserEnabled and Enabled and the DemodBitsFormat parameter's
            // Enabled are always set together, so the key and its value stay in the same state.
            // This check runs only in the constructor.
            if ((Agilent.SA.Measurements.Cdma1xEvdoRLAPI.ViewSelect)m_ViewSelect.Value == Agilent.SA.Measurements.Cdma1xEvdoRLAPI.ViewSelect.DemodBitsView_5)
            {
                // ChannelType is read as a BurstType value; only Arq_Mod4 counts as a match.
                if ((Agilent.SA.Measurements.Cdma1xEvdoRLAPI.BurstType)m_ChanTypeValue.Value != Agilent.SA.Measurements.Cdma1xEvdoRLAPI.BurstType.Arq_Mod4)
                {
                    m_keyDemodBitsFormat.UserEnabled = false;
                    m_keyDemodBitsFormat.Enabled = false;
                    m_DemoBitsFormatValue.Enabled = false;
                }
                else
                {
                    m_keyDemodBitsFormat.UserEnabled = true;
                    m_keyDemodBitsFormat.Enabled = true;
                    m_DemoBitsFormatValue.Enabled = true;
                }
            }
            else
            {
                m_keyDemodBitsFormat.UserEnabled = true;
                m_keyDemodBitsFormat.Enabled = true;
                m_DemoBitsFormatValue.Enabled = true;
            }

            // Demod Bits Format
            m_keyDemodBitsFormat.SetMultilineLabels(_res.GetString("DemodBitsFormat"));
            // The rotary key is pointed at DemodBitsFormat through a second lookup of the same
            // key, not through m_DemoBitsFormatValue.
            m_keyDemodBitsFormat.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("DemodBitsFormat");
            m_keyDemodBitsFormat.Position = 6;
            m_keyDemodBitsFormat.HelpContext = 28147;

            Add(m_keyPrevPage);
            Add(m_keyNextPage);
            Add(m_keyScrollUp);
            Add(m_keyScrollDown);
            Add(m_keyFirstPage);
            Add(m_keyLastPage);
            Add(m_keyDemodBitsFormat);
        }

        /// <summary>
        /// Each paging handler stores its PagingType before notifying the container. Swapping the
        /// two calls would notify the container while PageAction still holds the previous action.
        /// </summary>
        private void OnClickPrevPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.Prev;
            m_theViewContainer.PageActionValueChanged();
        }

        private void OnClickNextPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.Next;
            m_theViewContainer.PageActionValueChanged();
        }

        private void OnClickScrollUp(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.ScrollUp;
            m_theViewContainer.PageActionValueChanged();
        }

        private void OnClickScrollDown(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.ScrollDown;
            m_theViewContainer.PageActionValueChanged();
        }

        private void OnClickFirstPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.First;
            m_theViewContainer.PageActionValueChanged();
        }

        /// <summary>
        /// Like the other five handlers, this keeps no state of its own, so repeated clicks store
        /// the same PagingType again and notify the container each time.
        /// </summary>
        private void OnClickLastPage(object sender, EventArgs e)
        {
            m_PageAction.Value = PagingType.Last;
            m_theViewContainer.PageActionValueChanged();
        }
    }
}
