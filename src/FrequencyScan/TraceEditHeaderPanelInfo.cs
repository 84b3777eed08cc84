/*
 * Builds the soft panel for editing the trace header. Title, client, operator and product
 * description each get an On/Off key that branches to an AlphaEditorPanel bound to that field's
 * text parameter, followed by a logo On/Off toggle and a Browse key that imports a logo image.
 * InitializeParameters creates the keys and subscribes to AfterValueChanged on the four text
 * parameters and on the logo state. The text handlers marshal onto the UI thread and show each
 * value, shortened to at most 13 characters, as the key's readback; the logo handler enables
 * Browse only while the logo is on. OpenLogoFile imports the image through the save/recall
 * service, sets the container back to this panel type and stores the selected file name.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Dsp;
using Agilent.SA.Utils.RTI;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class TraceEditHeaderPanelInfo : SoftPanelInfo
    {
        #region Fields
        protected IAutoOneOfNSoftKeyInfo m_title;
        protected IAutoOneOfNSoftKeyInfo m_client;
        protected IAutoOneOfNSoftKeyInfo m_operator;
        protected IAutoOneOfNSoftKeyInfo m_productDesc;
        protected IRotarySoftKeyInfo m_logoState;
        IImmediateActionSoftKeyInfo m_logoOpen;
        /// <summary>
        /// Static, so all instances share it: it is set only when args are supplied, and a panel
        /// built without args keeps whatever an earlier instance stored (null if none did).
        /// </summary>
        private static FreqScanViewContainer m_vc;
        /// <summary>
        /// Cached in InitializeParameters; OnLogoChanged reads it to decide whether Browse is
        /// enabled.
        /// </summary>
        private IBooleanParameter m_traceHeaderLogoState;
        private IStringParameter m_traceHeaderLogo;
        private ISaveRecallService m_saveRecallService;

        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Passes null args, so m_vc is left unchanged.
        /// </summary>
        public TraceEditHeaderPanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        public TraceEditHeaderPanelInfo(IDataDictionary data, object[] args)
            : base(data)
        {
            // args[0] must be a FreqScanViewContainer, or the cast throws InvalidCastException; an
            // empty array throws IndexOutOfRangeException.
            if (args != null)
            {
                m_vc = (FreqScanViewContainer)args[0];
            }
            // Must come after the m_vc assignment, because each text key's BranchContext captures
            // m_vc at the moment it is built.
            InitializeParameters();
        }

        #endregion
        private void InitializeParameters()
        {
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            m_traceHeaderLogoState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderLogoState);
            m_traceHeaderLogo = _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderLogo);
            Name = "TraceEditHeaderPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.EditHeaderTitle;
            HelpContext = 33078;

            // Each text key pairs an On/Off state parameter with a branch to AlphaEditorPanel,
            // which receives the view container and the string parameter to edit.
            m_title = AddAutoOneOfnKey(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TitleLabel);
            m_title.RotaryTexts = new System.Collections.Generic.List<string>() { "On", "Off" };
            m_title.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderTitleState);
            m_title.KeyState = SoftKeyStates.Normal;
            m_title.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc, _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderTitle));
            m_title.HelpContext = 33079;
            m_title.Position = 0;

            m_client = AddAutoOneOfnKey(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Client);
            m_client.RotaryTexts = new System.Collections.Generic.List<string>() { "On", "Off" };
            m_client.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderClientState);
            m_client.KeyState = SoftKeyStates.Normal;
            m_client.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc, _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderClient));
            m_client.HelpContext = 33088;
            m_client.Position = 1;

            m_operator = AddAutoOneOfnKey(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Operator);
            m_operator.RotaryTexts = new System.Collections.Generic.List<string>() { "On", "Off" };
            m_operator.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderOperatorState);
            m_operator.KeyState = SoftKeyStates.Normal;
            m_operator.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc, _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderOperator));
            m_operator.HelpContext = 33080;
            m_operator.Position = 2;

            m_productDesc = AddAutoOneOfnKey(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ProductDesc);
            m_productDesc.RotaryTexts = new System.Collections.Generic.List<string>() { "On", "Off" };
            m_productDesc.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderProductDescState);
            m_productDesc.KeyState = SoftKeyStates.Normal;
            m_productDesc.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_vc, _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderProductDesc));
            m_productDesc.HelpContext = 33081;
            m_productDesc.Position = 3;

            // The logo is a status toggle rather than an auto one-of-N key, with On mapped to true
            // and Off to false on the logo state parameter.
            m_logoState = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.StatusToggle, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Logo);
            m_logoState.HelpContext = 33091;
            m_logoState.AddElement("On", true);
            m_logoState.AddElement("Off", false);
            m_logoState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.TraceHeaderLogoState);
            m_logoState.Position = 5;
            Add(m_logoState);

            // Browse's enabled state is then driven by OnLogoChanged from the logo state.
            m_logoOpen = AddImmediateActionKey(Agilent.SA.AppCommon.ImmediateActionStyle.ValueChange, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Browse);
            m_logoOpen.Position = 6;
            m_logoOpen.HelpContext = 33092;
            m_logoOpen.Click = OpenLogoFile;

            // One AfterValueChanged handler per parameter: the four text handlers refresh their
            // key's readback, and the logo handler toggles Browse.
            AddEventInfo(_dataDictionary[NameStrings.TraceHeaderTitle], OnTitleChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.TraceHeaderClient], OnClientChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.TraceHeaderOperator], OnOperatorChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.TraceHeaderProductDesc], OnProductDescChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.TraceHeaderLogoState], OnLogoChanged, "AfterValueChanged", true);
        }

        #region Private methods

        /// <summary>
        /// Keeps readbacks short: strings of up to 13 characters come back unchanged, and longer
        /// ones are cut to 10 characters plus "...", so a 20-character title becomes 13 characters.
        /// Expects a non-null string.
        /// </summary>
        private string AbbrevString(string s)
        {
            if (s.Length > 13)
                return s.Substring(0, 10) + "...";
            else return s;
        }

        private void OnTitleChanged(object sender, EventArgs e)
        {
            //avoid cross Invoking between GUI and Main thread
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(() =>
            {

                // Reads the current value rather than using the event data, so the readback shows
                // the latest title at the moment the queued call runs.
                string title = _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderTitle).Value;

                m_title.Readback1 = AbbrevString(title);
            }));
        }

        private void OnClientChanged(object sender, EventArgs e)
        {
            //avoid cross Invoking between GUI and Main thread
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(() =>
            {

                string client = _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderClient).Value;

                m_client.Readback1 = AbbrevString(client);
            }));
        }

        private void OnOperatorChanged(object sender, EventArgs e)
        {
            //avoid cross Invoking between GUI and Main thread
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(() =>
            {

                string Operator = _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderOperator).Value;

                m_operator.Readback1 = AbbrevString(Operator);
            }));
        }

        private void OnProductDescChanged(object sender, EventArgs e)
        {
            //avoid cross Invoking between GUI and Main thread
            ControlsHelper.SafeBeginInvoke((Control)ParentControl, new MethodInvoker(() =>
            {

                string productDesc = _dataDictionary.SafeGet<IStringParameter>(NameStrings.TraceHeaderProductDesc).Value;

                m_productDesc.Readback1 = AbbrevString(productDesc);
            }));
        }

        private string traceHeaderTitleState(bool state)
        {
            if (state)
                return "On";
            else
                return "Off";
        }

        /// <summary>
        /// Runs directly on the calling thread, unlike the text handlers; Browse is enabled exactly
        /// when the logo state is true.
        /// </summary>
        private void OnLogoChanged(object sender, EventArgs e)
        {
            m_logoOpen.Enabled = m_traceHeaderLogoState.Value;
        }

        public void OpenLogoFile(object sender, EventArgs e)
        {
            //open dialog for file opening
            m_saveRecallService.ImportDataFromFile(FreqScanMeasurement.LogoImageDataContainerType, 0);
            // Expects the parent to be a SoftPanelContainer and sets its context back to this
            // panel type after the import.
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            container.SetContext(new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo)));

            // The selected file name is read only after the import call and the context change,
            // and is then stored in the logo parameter.
            m_traceHeaderLogo.Value = m_saveRecallService.GetSelectedFileName;
        }
        #endregion
    }
}
