/*
 * Builds the View Settings panel for the power timing and phase table, made of six paging keys.
 * The Power Timing key of the Rho view panel opens it and supplies the view container. A press on
 * any key turns the key's PagingType into a PagingEventArgs. That event is passed to the result
 * control of the current view only if that view is a RhoCdma2kTimingPhaseMetricView. With any
 * other view showing, presses do nothing.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.CodeDomainCdma2k;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// This class provides the view settings panel info related to CDE table view.
    /// </summary>
    internal class ViewSettingsCdeTablePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Read on every key press, so paging goes to whichever view is current at that moment, not
        /// the one current at construction.
        /// </summary>
        MeasurementViewContainer _theViewContainer;

        public ViewSettingsCdeTablePanelInfo(IDataDictionary data, MeasurementViewContainer measView)
            : base(data, data, measView)
        {
            _theViewContainer = measView;
            AddKeys();
        }


        #region Private Methods

        private void AddKeys()
        {
            #region Panel
            //Soft keys
            this.Title = "View Settings";
            this.Name = "_viewSettings";
            this.HelpContext = (int)HelpContextEnum.HELP_RHOCDMA2K_VIEW_POWERTIMING_KEY;
            #endregion

            // Each call creates, registers and returns one key, and its PagingType is both the
            // key's ButtonData and the value its click forwards.
            m_keyPrevPage = AddImmediateActionKey("m_keyPrevPage", "Prev Page", PagingEventArgs.PagingType.PrevPage, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_PREVPAGE_KEY);
            m_keyNextPage = AddImmediateActionKey("m_keyNextPage", "Next Page", PagingEventArgs.PagingType.NextPage, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_NEXTPAGE_KEY);
            m_keyScrollUp = AddImmediateActionKey("m_keyScrollUp", "Scroll Up", PagingEventArgs.PagingType.ScrollUp, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_SCROLLUP_KEY);
            m_keyScrollDown = AddImmediateActionKey("m_keyScrollDown", "Scroll Down", PagingEventArgs.PagingType.ScrollDown, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_SCROLLDOWN_KEY);
            m_keyFirstPage = AddImmediateActionKey("m_keyFirstPage", "First Page", PagingEventArgs.PagingType.FirstPage, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_FIRSTPAGE_KEY);
            m_keyLastPage = AddImmediateActionKey("m_keyLastPage", "Last Page", PagingEventArgs.PagingType.LastPage, (int)HelpContextEnum.HELP_RHOCDMA2K_POWERTIMING_LASTPAGE_KEY);

        }

        /// <summary>
        /// Builds a normal immediate-action key, adds it to this panel and returns it. Keys are
        /// added in the order AddKeys calls this method.
        /// </summary>
        private IImmediateActionSoftKeyInfo AddImmediateActionKey(string name, string label, object buttonData, int helpId)
        {
            IImmediateActionSoftKeyInfo info = null;
            info = SoftKeyInfoFactory.CreateInstance(info);
            info.Name = name;
            info.ButtonStyle = ImmediateActionStyle.Normal;
            info.LabelText1 = label;
            info.ButtonData = buttonData;
            info.HelpContext = helpId;

            // The delegate captures buttonData, so each key sends its own PagingType, passed in
            // the sender slot that OnPageSettings casts back.
            info.Click = delegate { OnPageSettings(buttonData, EventArgs.Empty); };
            this.Add(info);
            return info;
        }

        private void OnPageSettings(object sender, EventArgs e)
        {
            // The as cast gives null when another view is showing, and then the press does
            // nothing.
            RhoCdma2kTimingPhaseMetricView timingPhaseView = _theViewContainer.CurrentView as RhoCdma2kTimingPhaseMetricView;
            // Every key built here passes a PagingType as sender, so this cast matches what
            // AddImmediateActionKey supplies.
            PagingEventArgs.PagingType type = (PagingEventArgs.PagingType)sender;
            PagingEventArgs pagingEvt = new PagingEventArgs(type);

            if (null != timingPhaseView)
            {
                // The panel itself is passed as the sender to the control's paging handler.
                timingPhaseView.TimingPhaseResultControl.OnPagingUpdate(this, pagingEvt);
            }
        }


        #endregion

        #region Member Variables

        IImmediateActionSoftKeyInfo m_keyPrevPage;
        IImmediateActionSoftKeyInfo m_keyNextPage;
        IImmediateActionSoftKeyInfo m_keyScrollUp;
        IImmediateActionSoftKeyInfo m_keyScrollDown;
        IImmediateActionSoftKeyInfo m_keyFirstPage;
        IImmediateActionSoftKeyInfo m_keyLastPage;

        #endregion 
    }
}
