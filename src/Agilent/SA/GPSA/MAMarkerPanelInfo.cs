/*
 * Builds the Measure At Marker soft panel. The constructor takes the marker group from the
 * platform hashtable in args[0] and builds five keys plus a blank key in InitializePage. It then
 * sets the Center Presel key's visibility and the run key's enabled state. The run key's Enabled
 * follows the "SpectrogramResultState" boolean, updated on the SoftPanel's thread through
 * UpdateMAMarkerEnabled. Clicking the run key invokes the group's MeasureAtMarker callback and
 * refreshes the Window key's "[state, position]" text. Clicking it while disabled posts a
 * settings-conflict error if the spectrogram is on.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

using System.Collections;
using Agilent.SA.Utils;
using IDataObject = Keysight.SA.Data.IDataObject;

namespace Agilent.SA.GPSA
{
    using Common = global::Agilent.SA.Application.ResourceCatalog.files.Common;

    /// <summary>
    /// MAMarkerPanelInfo derives from SoftPanelInfo and provides information about the content of
    /// this panel such as the title and which SoftKeys are included on this panel. 
    /// </summary>
    public class MAMarkerPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Run key; its Enabled is recomputed from the spectrogram state, while UserEnabled stays
        /// true.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_mamBtn;
        private IBranchSoftKeyInfo m_mamWindowBtn;
        private IBranchSoftKeyInfo m_mamDetectors;
        private IOneOfNMenuSoftKeyInfo m_mamBwAndAverageTypeBtn;
        /// <summary>
        /// Created in InitializePage; the constructor then shows or hides it according to the
        /// platform's PreselHwExists flag.
        /// </summary>
        protected IRotarySoftKeyInfo m_mamCenterPreselBtn;

        // setup common model variables
        private IDataDictionary m_data;
        /// <summary>
        /// Holds args[0]; read only for the "MAMMarkerGroup" lookup.
        /// </summary>
        private Hashtable m_platform;
        private IBooleanParameter m_spectrogramOn;

        /// <summary>
        /// Source of the MeasureAtMarker command; the "as" cast leaves it null if the entry is
        /// absent or of another type.
        /// </summary>
        private MaMarkerGroup m_mamParamFactory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public MAMarkerPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            // args must have at least one element, and a direct cast throws InvalidCastException
            // if args[0] is not a Hashtable.
            m_platform = (Hashtable)args[0];

            m_mamParamFactory = m_platform["MAMMarkerGroup"] as MaMarkerGroup;

            // initialize the page with common measurement settings
            this.InitializePage();

            Name = "_measureatmarker";
            Title = SoftpanelResources.MeasureAtMarkerTitle;
            ActiveContext = null; // No active function
            HelpContext = 3816;

            // Center Presel visiblity should be based on whether PreselHwExists
            var platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing throws if the key is missing or the value is not a bool.
            bool preselHwExists = (bool)platformDB["PreselHwExists"];

            // Must run after InitializePage, which is where m_mamCenterPreselBtn is created.
            if (preselHwExists)
            {
                m_mamCenterPreselBtn.Visible = true;
            }
            else
            {
                m_mamCenterPreselBtn.Visible = false;
            }

            // Measure At Marker is disabled if a Spectrogram View is open, since it commands measurements and you can't do that.
            m_spectrogramOn = m_data.SafeGet<IBooleanParameter>("SpectrogramResultState");

            m_mamBtn.UserEnabled = true;
            // Sets the starting state, e.g. spectrogram already on gives a disabled run key.
            UpdateMAMarkerEnabled();

            m_spectrogramOn.AfterValueChanged += OnSpectrogramViewOnChanged;
        }

        /// <summary>
        /// Reattaches the spectrogram handler when the base panel connects events; the null check
        /// skips it if the parameter was not found.
        /// </summary>
        protected override void ConnectEvents()
        {
            if (m_spectrogramOn != null)
            {
                m_spectrogramOn.AfterValueChanged += OnSpectrogramViewOnChanged;
            }
            base.ConnectEvents();
        }

        /// <summary>
        /// Removes the handler added in ConnectEvents before the base detaches its own events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            if (m_spectrogramOn != null)
            {
                m_spectrogramOn.AfterValueChanged -= OnSpectrogramViewOnChanged;
            }
            base.DisconnectEvents();
        }

        private void InitializePage()
        {
            // Measure At Marker Soft Key
            m_mamBtn = SoftKeyInfoFactory.CreateInstance(m_mamBtn);
            m_mamBtn.ButtonStyle = ImmediateActionStyle.IndicatorStyle;
            m_mamBtn.SetMultilineLabels(SoftpanelResources.MeasureAtMarker);
            m_mamBtn.UserEnabled = true;
            m_mamBtn.Click += new EventHandler(this.MeasureAtMarkerBtn_Click);
            // Fires for presses on the disabled key; its handler explains the spectrogram
            // conflict.
            m_mamBtn.DisabledClick += new EventHandler(this.MeasureAtMarkerBtn_DisabledClick);
            m_mamBtn.HelpContext = 3817;

            m_mamWindowBtn = SoftKeyInfoFactory.CreateInstance(m_mamWindowBtn);
            m_mamWindowBtn.ButtonStyle = BranchStyle.BranchRightStyle;
            m_mamWindowBtn.SetMultilineLabels(SoftpanelResources.MeasureAtMarkerWindow);

            // Set the supplemental text to the current state
            bool run = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("MAMWindow")).Value;
            string runString = run ? SoftpanelResources.On : SoftpanelResources.Off;

            // The enum value is cast to LeftRight, so the text shows that enum member's name.
            string lrString = ((LeftRight)(((IDataObject)m_data.SafeGet<IEnumParameter>("MAMPosition")).Value)).ToString();
            m_mamWindowBtn.SupplementalText = "[" + runString + ", " + lrString + "]";

            // Opens MAMarkerWindowPanelInfo, which edits the same MAMWindow and MAMPosition
            // parameters shown in this key's supplemental text.
            m_mamWindowBtn.BranchContext = new SoftPanelActivationInfo(typeof(MAMarkerWindowPanelInfo));
            m_mamWindowBtn.HelpContext = 3818;

            m_mamDetectors = SoftKeyInfoFactory.CreateInstance(m_mamDetectors);
            m_mamDetectors.ButtonStyle = BranchStyle.BranchStyle;
            m_mamDetectors.SetMultilineLabels(SoftpanelResources.Detectors);
            m_mamDetectors.BranchContext = new SoftPanelActivationInfo(typeof(MAMarkerDetectorPanelInfo));
            m_mamDetectors.HelpContext = 3821;

            // Bandwidth and Average Type box
            m_mamBwAndAverageTypeBtn = SoftKeyInfoFactory.CreateInstance(m_mamBwAndAverageTypeBtn);
            m_mamBwAndAverageTypeBtn.ButtonStyle = OneOfNBranchStyle.ParentStyle;
            m_mamBwAndAverageTypeBtn.SetMultilineLabels(SoftpanelResources.BWAndAvgType);

            // A missing or differently typed "MAMCoupling" entry makes this null.
            var paramCoupling = m_data["MAMCoupling"] as IEnumParameter;
            m_mamBwAndAverageTypeBtn.Param = paramCoupling;

            // New Menu GUI setup
            m_mamBwAndAverageTypeBtn.MenuTitle = SoftpanelResources.BWAndAvgTypeTitle;
            // Each Add maps one BwAndAverageType value to a menu label; only Autocoupled supplies
            // its own readback text.
            m_mamBwAndAverageTypeBtn.Add(BwAndAverageType.Autocoupled, SoftpanelResources.BWAvgTypeAutocoupled, null, SoftpanelResources.BWAvgTypeAutocoupledReadback);
            // Use BWAvgAsSet as the readback string instead of the autocoupled bandwidth and average type
            m_mamBwAndAverageTypeBtn.Add(BwAndAverageType.AsSet, SoftpanelResources.BWAvgTypeAsSet, null, null);
            m_mamBwAndAverageTypeBtn.HelpContext = 3828;

            m_mamCenterPreselBtn = SoftKeyInfoFactory.CreateInstance(m_mamCenterPreselBtn);
            m_mamCenterPreselBtn.ButtonStyle = RotaryStyle.On_OffStyle;
            m_mamCenterPreselBtn.SetMultilineLabels(SoftpanelResources.CenterPresel);

            var paramCenterPresel = m_data["MAMCenterPresel"] as IBooleanParameter;
            m_mamCenterPreselBtn.SelectedBooleanParameter = paramCenterPresel;

            m_mamCenterPreselBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);

            m_mamCenterPreselBtn.HelpContext = 3829;

            // add all of the soft keys to the panel
            this.Add(m_mamBtn);
            // The order of these Add calls sets the order of the keys on the panel.
            this.Add(m_mamWindowBtn);
            this.Add(m_mamDetectors);
            this.Add(m_mamBwAndAverageTypeBtn);
            this.Add(m_mamCenterPreselBtn);

            // add a blank menu key
            this.AddBlankKey();
        }

        private void InitializePage2(ResourceManager res)
        {
        }

        private void MeasureAtMarkerBtn_Click(object sender, EventArgs e)
        {
            // The key shows Active while the callback runs synchronously. If the callback throws,
            // DynamicInvoke wraps the exception in TargetInvocationException, and the Off state
            // and text refresh are skipped.
            m_mamBtn.KeyState = SoftKeyStates.Active;

            // Measure at Marker command
            var diCmd = m_mamParamFactory.MeasureAtMarker;
            // An empty argument array means the callback must take no parameters.
            diCmd.CallbackDelegate.DynamicInvoke(new object[] {});

            m_mamBtn.KeyState = SoftKeyStates.Off;

            // Set the supplemental text to the current state
            bool run = ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("MAMWindow")).Value;
            // Uses literal "On"/"Off" here, whereas InitializePage uses the resource strings.
            string runString = run ? "On" : "Off";
            string lrString = ((LeftRight)(((IDataObject)m_data.SafeGet<IEnumParameter>("MAMPosition")).Value)).ToString();

            // E.g. MAMWindow true gives "[On, " followed by the MAMPosition member name and "]".
            m_mamWindowBtn.SupplementalText = "[" + runString + ", " + lrString + "]";
        }

        private void MeasureAtMarkerBtn_DisabledClick(object sender, EventArgs e)
        {
            // Posts nothing when the spectrogram is off or its parameter is missing.
            if (m_spectrogramOn != null && m_spectrogramOn.Value)
            {
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusNumber.settings_conflict, Common.CommonResources.MeasureAtMarker_DisabledSpectrogram);
            }
        }

        private void OnSpectrogramViewOnChanged(object sender, EventArgs e)
        {
            MethodInvoker onSpectrogramViewOnChangedDelegate = delegate
                                                {
                                                    UpdateMAMarkerEnabled();
                                                };
            // Queues the update asynchronously onto the SoftPanel control's thread, so Enabled is
            // changed there rather than on the thread that raised the event.
            ControlsHelper.SafeBeginInvoke(SoftPanel, onSpectrogramViewOnChangedDelegate);
        }

        private void UpdateMAMarkerEnabled()
        {
            // A null parameter counts as spectrogram off, so the key is enabled.
            if (m_spectrogramOn != null && m_spectrogramOn.Value)
            {
                m_mamBtn.Enabled = false;
            } 
            else 
            {
                m_mamBtn.Enabled = true;
            }
        }
    }
}
