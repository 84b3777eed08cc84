/*
 * Builds the "View Settings" soft-key panel for the code-domain measurement, choosing its keys
 * from the selected view, the radio device, the window type in the current view, and whether the
 * capture interval is above 3 (long mode). The constructor reads its parameters from the data
 * dictionary and calls AddKeys once, so a panel's key set stays fixed while it is shown. A change
 * of the view switch or radio device leaves this panel and activates a new ViewSettingsPanelInfo,
 * which runs AddKeys again against the new state. A capture interval change only enables or
 * disables the composite key, and the demod paging keys forward their clicks to the DemodBitsTable
 * in the current window.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Interfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.CollectionUtility;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.InstConfInterfaces;
using System;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// ViewSettingsPanelInfo class.
    /// </summary>
    internal class ViewSettingsPanelInfo : SoftPanelInfo
    { 
        /// <summary>
        /// Created by AddSymbolRateKey, which runs only from AddCdpCdeKeys; it stays null in every
        /// other layout.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_keySymbolRate;

        /// <summary>
        /// Created by AddCompositeKey from both AddCdpCdeKeys and AddSymbolPowerKeys; it stays null
        /// when neither ran, which ToggleCompositeChip checks before using it.
        /// </summary>
        private IRotarySoftKeyInfo m_keyComposite;

        /// <summary>
        /// The six paging keys are set only by AddDemodKeys; each key's click reaches
        /// OnDemodBitsPageClick with its own paging type.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_keyPrevPage;

        private IImmediateActionSoftKeyInfo m_keyNextPage;

        private IImmediateActionSoftKeyInfo m_keyScrollUp;

        private IImmediateActionSoftKeyInfo m_keyScrollDown;

        private IImmediateActionSoftKeyInfo m_keyFirstPage;

        private IImmediateActionSoftKeyInfo m_keyLastPage;

        /// <summary>
        /// Format key created by AddDemodKeys and bound to the DemodBitsFormat enum parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_keyDemodBitsFormat;
        
        /// <summary>
        /// Its value, cast to ViewSelect, picks the key layout in AddKeys, and a change to it
        /// rebuilds the panel through OnRadioDeviceChanged.
        /// </summary>
        private IEnumParameter _viewSwitch;

        /// <summary>
        /// Compared with RadioDevice.Base by IsBase to choose between the CodeDomainBarGraph and
        /// CodeDomainBarGraphIqPhase window checks.
        /// </summary>
        private IEnumParameter<RadioDevice> _radioDevice;

        /// <summary>
        /// The view container of the measurement.
        /// </summary>
        private CdpWcdmaViewContainer _measurementView;
        
        /// <summary>
        /// CDP CDE Scpi parameter.
        /// </summary>
        private IBooleanParameter _cdpCdeBool;

        /// <summary>
        /// Cdp cde int parameter.
        /// </summary>
        private IIntParameter _cdpCdeInt;

        /// <summary>
        /// Chip Power Scpi parameter.
        /// </summary>
        private IBooleanParameter _chipBool;

        /// <summary>
        /// Scpi capture interval info.
        /// </summary>
        private IDoubleParameter _captureIntervalScpi;

        /// <summary>
        /// Initializes a new instance of the ViewSettingsPanelInfo class.
        /// </summary>
        /// <param name="data">Dictionary holding the instrument data.</param>
        /// <param name="view">The view object which contains all four view.</param>
        /// <param name="helpid">The view's help id.</param>
        public ViewSettingsPanelInfo(IDataDictionary data, CdpWcdmaViewContainer view, int helpid) : base(data, new object[] { data, view, helpid }) 
        {
            // Kept so AddKeys, the capture interval handler and the paging handler can read
            // CurrentView.CurrentWindow, and so a rebuilt panel gets the same container.
            this._measurementView = view;

            // The view switch and radio device together pick the layout, and both are watched in
            // ConnectEvents for rebuilds.
            this._viewSwitch = data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
            this._radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // The composite boolean and the symbol rate integer are bound to the CDP/CDE keys,
            // while the chip boolean is bound to the composite key in the symbol power layout.
            this._cdpCdeBool = _dataDictionary.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.CodeDomainWcdma.DisplayNameStrings.CodeDomainComposite);
            this._cdpCdeInt = _dataDictionary.SafeGet<IIntParameter>(Agilent.SA.Measurements.CodeDomainWcdma.DisplayNameStrings.CodeDomainCompositeSymbolRate);
            this._chipBool = _dataDictionary.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.CodeDomainWcdma.DisplayNameStrings.ChipPowerComposite);
            // Read by IsLongMode (above 3) and by the composite enable rule (3 or less).
            this._captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainWcdma.NameStrings.CaptureIntervalScpi);
            // These run before AddKeys so that AddDemodKeys can replace HelpContext with its own
            // id when the demod layout is built.
            Title = "View Settings";
            Name = "_viewSettings";
            HelpContext = helpid;

            // The only place keys are added; later state changes reach the user through a new
            // panel instance, not by editing this one.
            AddKeys();
        }

        /// <summary>
        /// Method to add event.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            // One handler serves both parameters, because a change to either can need a different
            // key layout and so a full rebuild.
            var action = new EventHandler(this.OnRadioDeviceChanged);
            if (this._viewSwitch != null)
            {
                this._viewSwitch.AfterValueChanged += action;
            }

            if (this._radioDevice != null)
            {
                this._radioDevice.AfterValueChanged += action;
            }

            if (this._captureIntervalScpi != null)
            {
                // Capture interval changes are handled without a rebuild; they only adjust whether
                // the existing composite key is enabled.
                this._captureIntervalScpi.AfterValueChanged += this.OnCaptureIntervalScpiChanged;
            }            
        }

        /// <summary>
        /// Method to remove event.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // A new delegate for the same instance and method compares equal to the one added in
            // ConnectEvents, so this removal detaches it.
            var action = new EventHandler(this.OnRadioDeviceChanged);
            if (this._viewSwitch != null)
            {
                this._viewSwitch.AfterValueChanged -= action;
            }

            if (this._radioDevice != null)
            {
                this._radioDevice.AfterValueChanged -= action;
            }

            if (this._captureIntervalScpi != null)
            {
                this._captureIntervalScpi.AfterValueChanged -= this.OnCaptureIntervalScpiChanged;
            }
        }

        /// <summary>
        /// Returns early when no composite key exists in this layout; otherwise the key is enabled
        /// when the interval is 3 or less, so 3 gives enabled and 3.5 gives disabled.
        /// </summary>
        private void ToggleCompositeChip()
        {
            if (this.m_keyComposite == null)
            {
                return;
            }

            if (this._captureIntervalScpi.Value <= 3)
            {
                this.m_keyComposite.Enabled = true;
            }
            else
            {
                this.m_keyComposite.Enabled = false;
            }
        }

        /// <summary>
        /// Handler for the capture interval scpi.
        /// </summary>
        /// <param name="sender">Parameter value.</param>
        /// <param name="e">Empty event argument.</param>
        private void OnCaptureIntervalScpiChanged(object sender, EventArgs e)
        {
            // The work is queued through the parent control instead of running inside the
            // parameter's change event, so state is read when the delegate runs.
            ControlsHelper.SafeBeginInvoke(
                (Control)ParentControl,
                new MethodInvoker(delegate
                    {
                        ViewSelect childvie = (ViewSelect)this._viewSwitch.Value;
                        IResultControl view = this._measurementView.CurrentView.CurrentWindow;

                        // The toggle runs only in the cases where AddKeys built the composite key
                        // from the chip boolean, that is, when the current window is a
                        // SymbolPowerInChipGraph.
                        switch (childvie)
                        {
                            // The composite key in the CDP/CDE, metrics and I/Q error views is
                            // left as it is.
                            case ViewSelect.CdpAndCde:
                                break;
                            case ViewSelect.IqSymbolPolar:
                                // Both radio devices take the same action here, because the symbol
                                // power window type does not depend on the device.
                                if (IsBase)
                                {
                                    if (view is SymbolPowerInChipGraph)
                                    {
                                        this.ToggleCompositeChip();
                                    }
                                }
                                else
                                {
                                    if (view is SymbolPowerInChipGraph)
                                    {
                                        this.ToggleCompositeChip();
                                    }
                                }

                                break;
                            case ViewSelect.CdpAndDemodBits:
                                // In long mode AddKeys adds no keys for this view, so there is
                                // nothing to toggle.
                                if (IsLongMode())
                                {
                                    break;
                                }
                                else
                                {
                                    if (IsBase)
                                    {
                                        if (view is SymbolPowerInChipGraph)
                                        {
                                            this.ToggleCompositeChip();
                                        }
                                    }
                                    else
                                    {
                                        if (view is SymbolPowerInChipGraph)
                                        {
                                            this.ToggleCompositeChip();
                                        }
                                    }
                                }

                                break;
                            case ViewSelect.CdpAndMetricsView:
                                break;
                            case ViewSelect.IqError:
                                break;
                            case ViewSelect.DemodBits:
                                // The DemodBits view has keys only in long mode, which matches the
                                // check here.
                                if (this.IsLongMode() && view is SymbolPowerInChipGraph)
                                {
                                    this.ToggleCompositeChip();
                                }

                                break;
                            default:
                            break;
                        }
                    }));
        }

        /// <summary>
        /// Add softkeys according to current context.
        /// </summary>
        private void AddKeys()
        {
            ViewSelect childvie = (ViewSelect)this._viewSwitch.Value;
            IResultControl view = this._measurementView.CurrentView.CurrentWindow;

            // With Base the CDP/CDE keys belong to a CodeDomainBarGraph window, and with any other
            // device to a CodeDomainBarGraphIqPhase window; symbol power and demod keys depend
            // only on the window type.
            switch (childvie)
            {
                case ViewSelect.CdpAndMetricsView:
                    if (IsBase)
                    {
                        if (view is CodeDomainBarGraph)
                        {
                            this.AddCdpCdeKeys();
                        }
                    }
                    else
                    {
                        if (view is CodeDomainBarGraphIqPhase)
                        {
                            this.AddCdpCdeKeys();
                        }
                    }

                    break;
                // The I/Q error view gets no keys, so the panel shows only its title.
                case ViewSelect.IqError:
                    break;
                case ViewSelect.CdpAndCde:
                    if (IsBase)
                    {
                        if (view is CodeDomainBarGraph)
                        {
                            this.AddCdpCdeKeys();
                        }
                    }
                    else
                    {
                        if (view is CodeDomainBarGraphIqPhase)
                        {
                            this.AddCdpCdeKeys();
                        }
                    }

                    break;
                case ViewSelect.IqSymbolPolar:
                    if (IsBase)
                    {
                        if (view is CodeDomainBarGraph)
                        {
                            this.AddCdpCdeKeys();
                        }
                        else if (view is SymbolPowerInChipGraph)
                        {
                            this.AddSymbolPowerKeys();
                        }
                    }
                    else
                    {
                        if (view is CodeDomainBarGraphIqPhase)
                        {
                            this.AddCdpCdeKeys();
                        }
                        else if (view is SymbolPowerInChipGraph)
                        {
                            this.AddSymbolPowerKeys();
                        }
                    }

                    break;
                case ViewSelect.CdpAndDemodBits:
                    // Example: with a capture interval of 5 this view gets no keys, while the
                    // DemodBits view with a DemodBitsTable window gets the paging and format keys.
                    if (IsLongMode())
                    {
                        break;
                    }
                    else
                    {
                        if (IsBase)
                        {
                            if (view is CodeDomainBarGraph)
                            {
                                this.AddCdpCdeKeys();
                            }
                            else if (view is SymbolPowerInChipGraph)
                            {
                                this.AddSymbolPowerKeys();
                            }
                            else if (view is DemodBitsTable)
                            {
                                this.AddDemodKeys();
                            }
                        }
                        else
                        {
                            if (view is CodeDomainBarGraphIqPhase)
                            {
                                this.AddCdpCdeKeys();
                            }
                            else if (view is SymbolPowerInChipGraph)
                            {
                                this.AddSymbolPowerKeys();
                            }
                            else if (view is DemodBitsTable)
                            {
                                this.AddDemodKeys();
                            }
                        }
                    }

                    break;
                case ViewSelect.DemodBits:
                    if (this.IsLongMode())
                    {
                        if (view is SymbolPowerInChipGraph)
                        {
                            this.AddSymbolPowerKeys();
                        }
                        else if (view is DemodBitsTable)
                        {
                            this.AddDemodKeys();
                        }
                    }

                    break;
                default:
                    break;
            }
        }                     

        /// <summary>
        /// Handles both view switch and radio device changes: Previous leaves this panel, then
        /// SetContext activates a new ViewSettingsPanelInfo with the same dictionary and view,
        /// whose constructor runs AddKeys against the new values.
        /// </summary>
        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                (Control)this.ParentControl,
                new MethodInvoker(delegate
                    {
                        this.Previous();
                        SoftPanelContainer container = this.ParentControl as SoftPanelContainer;
                        container.SetContext(
                            new SoftPanelActivationInfo(
                                typeof(ViewSettingsPanelInfo), new object[] { this._dataDictionary, this._measurementView, 16572 }));
                    }));
        }

        /// <summary>
        /// Add keys for cdp cde mode.
        /// </summary>
        private void AddCdpCdeKeys()
        {
            // The composite key is added before the symbol rate key, which sets their order on the
            // panel.
            this.AddCompositeKey();
            this.AddSymbolRateKey();
            
            this.m_keyComposite.HelpContext = 16582;
            this.m_keySymbolRate.HelpContext = 16583;
            // Binds the keys to the CDP/CDE parameters; the symbol power layout binds the same
            // composite field to the chip parameter instead.
            this.m_keyComposite.SelectedBooleanParameter = this._cdpCdeBool;
            this.m_keySymbolRate.SelectedDataParameter = _cdpCdeInt;
        }

        /// <summary>
        /// add keys for symbol power mode.
        /// </summary>
        private void AddSymbolPowerKeys()
        {
            // Reuses the composite key created the usual way, then relabels it and binds it to the
            // chip boolean.
            this.AddCompositeKey();
            
            this.m_keyComposite.HelpContext = 16586;
            this.m_keyComposite.SelectedBooleanParameter = this._chipBool;

            this.m_keyComposite.ButtonStyle = RotaryStyle.StackedText;
            this.m_keyComposite.LabelText1 = "Composite Chip";
            this.m_keyComposite.LabelText2 = "Power";
            // UserEnabled is set to true while Enabled follows the interval rule below, the same
            // rule ToggleCompositeChip applies later.
            this.m_keyComposite.UserEnabled = true;

            if (this._captureIntervalScpi.Value <= 3)
            {
                this.m_keyComposite.Enabled = true;
            }
            else
            {
                this.m_keyComposite.Enabled = false;  
            }
        }

        /// <summary>
        /// Add symbol rate key.
        /// </summary>
        private void AddSymbolRateKey()
        {
            this.m_keySymbolRate = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_keySymbolRate);
            this.m_keySymbolRate.Name = "m_keySymbolRate";
            this.m_keySymbolRate.ButtonStyle = ActiveFunctionStyle.Normal;
            this.m_keySymbolRate.LabelText1 = "Symbol Rate";
            this.Add(this.m_keySymbolRate);
        }

        /// <summary>
        ///  add composite key.
        /// </summary>
        private void AddCompositeKey()
        {
            // A new key is created on each call, so each layout gets its own composite key.
            this.m_keyComposite = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_keyComposite);
            this.m_keyComposite.Name = "m_keyComposite";
            this.m_keyComposite.ButtonStyle = RotaryStyle.Normal;
            this.m_keyComposite.LabelText1 = "Composite";
            this.m_keyComposite.AddElement("On", "Off");
            this.Add(this.m_keyComposite);
        }

        /// <summary>
        ///  Add demod keys.
        /// </summary>
        private void AddDemodKeys()
        {
            // Replaces the panel help id set in the constructor while the demod keys are shown.
            this.HelpContext = 16588;

            // Each paging key carries its PagingType as ButtonData, which its click delegate turns
            // into a PagingEventArgs.
            this.m_keyPrevPage = this.AddImmdiateActionKey("m_keyPrevPage", "Prev Page", 16589, PagingEventArgs.PagingType.Prev);
            this.m_keyNextPage = this.AddImmdiateActionKey("m_keyNextPage", "Next Page", 16590, PagingEventArgs.PagingType.Next);
            this.m_keyScrollUp = this.AddImmdiateActionKey("m_keyScrollUp", "Scroll Up", 16591, PagingEventArgs.PagingType.ScrollUp);
            this.m_keyScrollDown = this.AddImmdiateActionKey("m_keyScrollDown", "Scroll Down", 16592, PagingEventArgs.PagingType.ScrollDown);
            this.m_keyFirstPage = this.AddImmdiateActionKey("m_keyFirstPage", "First Page", 16593, PagingEventArgs.PagingType.First);
            this.m_keyLastPage = this.AddImmdiateActionKey("m_keyLastPage", "Last Page", 16594, PagingEventArgs.PagingType.Last);

            this.m_keyDemodBitsFormat = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(this.m_keyDemodBitsFormat);
            this.m_keyDemodBitsFormat.Name = "m_keyDemodBitsFormat";
            this.m_keyDemodBitsFormat.ButtonStyle = RotaryStyle.StackedText;
            this.m_keyDemodBitsFormat.LabelText1 = "Demod Bits";
            this.m_keyDemodBitsFormat.LabelText2 = "Format";
            this.m_keyDemodBitsFormat.HelpContext = 16595;

            // Offers binary and hex formats; the key's selection follows the DemodBitsFormat
            // parameter.
            this.m_keyDemodBitsFormat.AddElement(
                "Binary", DemodBitsFormatType.Binary);
            this.m_keyDemodBitsFormat.AddElement(
                "Hex", DemodBitsFormatType.Hex);
            this.m_keyDemodBitsFormat.SelectedEnumParameter =
                _dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.CodeDomainWcdma.NameStrings.DemodBitsFormat);

            this.Add(this.m_keyDemodBitsFormat);
    }

        /// <summary>
        /// Add Immediate action key.
        /// </summary>
        /// <param name="name">The key name.</param>
        /// <param name="label">The key label.</param>
        /// <param name="helpid">The key help id.</param>
        /// <param name="btnData">The key data.</param>
        /// <returns>A immediate action key.</returns>
        private IImmediateActionSoftKeyInfo AddImmdiateActionKey(string name, string label, int helpid, object btnData)
        {
            IImmediateActionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(key);
            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.Normal;
            key.LabelText1 = label;
            key.HelpContext = helpid;
            ((IOneOfNSelectionInfo)key).ButtonData = btnData;
            // The delegate captures the key itself, so each key sends its own ButtonData; a value
            // that is not a PagingType would fail this cast at click time.
            key.Click = delegate(object sender, EventArgs e) { this.OnDemodBitsPageClick(sender, new PagingEventArgs((PagingEventArgs.PagingType)((IOneOfNSelectionInfo)key).ButtonData)); };
            this.Add(key);
            return key;
        }

        /// <summary>
        /// Get the current radio device mode.
        /// </summary>
        private bool IsBase
        {
            get
            {
                // Any device value other than Base counts as not base.
                return this._radioDevice.Value == RadioDevice.Base;
            }
        }

        /// <summary>
        /// Judge whether this mode is long mode.
        /// </summary>
        /// <returns>True if this is long mode.</returns>
        private bool IsLongMode()
        {
            // Long mode means an interval above 3: 3 gives false and 3.01 gives true, the exact
            // opposite of the 3-or-less rule that enables the composite key.
            if (this._captureIntervalScpi.Value > 3)
                    {
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Demod clicked.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arg.</param>
        private void OnDemodBitsPageClick(object sender, PagingEventArgs e)
        {
            // A click is ignored when the current window is not a DemodBitsTable.
            DemodBitsTable demodTable = this._measurementView.CurrentView.CurrentWindow as DemodBitsTable;
            if (demodTable != null)
            {
                // Every branch passes this panel as sender to the same OnPagingUpdate, so the
                // table gets the event whatever the mode or radio device.
                if (!this.IsLongMode())
                {
                    if (this.IsBase)
                    {
                        demodTable.OnPagingUpdate(this, e);
                    }
                    else
                    {
                        demodTable.OnPagingUpdate(this, e);
                    }
                }
                else
                {
                    //// Base and iq both use same presenter.
                    demodTable.OnPagingUpdate(this, e);
                }
            }
        }
    }
}
