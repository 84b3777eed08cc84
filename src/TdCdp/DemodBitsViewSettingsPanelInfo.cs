/*
 * Extends the summary view-settings panel with a Demod Bit Format toggle key offering Binary and
 * Hex, and gives the panel its own root and page-navigation help ids. The key is bound to the
 * "Demod Bits Format" enum parameter only between ConnectEvents and DisconnectEvents.
 */
namespace Agilent.SA.Measurements.TdCdp
{
    #region Using Directives


    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Drawing;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.Tdscdma;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    #endregion Using Directives

    internal class DemodBitsViewSettingsPanelInfo : TdscdmaSummaryViewSettingsPanelInfo
    {
        /// <summary>
        /// Rotary key with two elements, added in order: Binary, then Hex.
        /// </summary>
        private IRotarySoftKeyInfo _demodBitFmt;

        public DemodBitsViewSettingsPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
        {
            _demodBitFmt = SoftKeyInfoFactory.CreateInstance(_demodBitFmt);
            _demodBitFmt.AddElement("Binary", DemodBitsFormatType.Binary);
            _demodBitFmt.AddElement("Hex", DemodBitsFormatType.Hex);
            // The toggle-check style cycles between the two elements added above.
            _demodBitFmt.ButtonStyle = RotaryStyle.ToggleCheckButton;
            _demodBitFmt.Enabled = true;
            _demodBitFmt.HelpContext = (int)HelpId.ResultView_DemodBitsVSettings_DemodBitFmt;
            _demodBitFmt.KeyState = SoftKeyStates.Up;
            _demodBitFmt.LabelText1 = "Demod Bit";
            _demodBitFmt.LabelText2 = "Format";
            _demodBitFmt.Name = "_demodBitFmt";            
            _demodBitFmt.UserEnabled = true;
            _demodBitFmt.Visible = true;
            _demodBitFmt.Position = 6;

            Add(_demodBitFmt);

            HelpContext = (int)HelpId.ResultView_DemodBitsVSettings_Root;
            Name = "DemodBitsViewSettings";

            // The navigation keys use the same TdscdmaResultsViewSettings help ids that
            // CdpViewDisplayPanelInfo passes to the summary panel for the CDP and CDE views.
            Prev.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_Prev;
            Next.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_Next;
            ScrollUp.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_ScrollUp;
            ScrollDown.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_ScrollDown;
            FirstPage.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_FirstPage;
            LastPage.HelpContext = (int)HelpId.TdscdmaResultsViewSettings_LastPage;
        }

        protected override void ConnectEvents()
        {
            // The base connects first, then the format key is bound. If the dictionary has no
            // IEnumParameter under "Demod Bits Format", the key keeps its current binding, which
            // is null after a disconnect.
            base.ConnectEvents();

            IEnumParameter demodBitFmt = this._dataDictionary.SafeGet("Demod Bits Format") as IEnumParameter;
            if (demodBitFmt != null)
            {
                _demodBitFmt.SelectedEnumParameter = demodBitFmt;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Clears the binding after the base disconnects, so the key stops following the
            // parameter while the panel is inactive.
            _demodBitFmt.SelectedEnumParameter = null;
        }
    }
}
