using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.MeasPresentation.Common; 
using Agilent.SA.UIFramework;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for BbiqChannelRangePanelInfo.
    /// </summary>
    public abstract class BbiqChannelRangePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Help contexts for the four range keys, in key order from 1 V down to 0.125 V peak.
        /// </summary>
        private const int HelpContextOne = 0x000074bf;
        private const int HelpContextTwo = 0x000074c0;
        private const int HelpContextThree = 0x000074c1;
        private const int HelpContextFour = 0x000074c2;       
        private const int QSameAsIHelpContext = 0x000074bd;

        /// <summary>
        /// Thresholds GetDBmEquivalent uses to choose between Ω, kΩ and MΩ.
        /// </summary>
        private const double OneKilo = 1000d;
        private const double OneMega = 1e6;

        protected const string OhmSymbol = "\u03A9";
        protected const string OhmSymbolWithSpace = " " + OhmSymbol;
        protected const string OneKiloOhmWithSpace = " k" + OhmSymbol;
        protected const string OneMegaOhmWithSpace = " M" + OhmSymbol;

        /// <summary>
        /// Created only when ShowQSameAsI is true and null otherwise, which is why ConnectEvents
        /// and DisconnectEvents check it.
        /// </summary>
        protected IRotarySoftKeyInfo m_QSameAsI;
        // IMMEDIATE ACTION SOFT KEYS
        protected IOneOfNSelectionSoftKeyInfo m_db0;
        protected IOneOfNSelectionSoftKeyInfo m_db6;
        protected IOneOfNSelectionSoftKeyInfo m_db12;
        protected IOneOfNSelectionSoftKeyInfo m_db18;

        // Subclasses must set this object's Value (not the One of N info objects) in subclass method InitializeRangeParameter(), 
        // and it must not be null.
        protected IEnumParameter m_rangeParameter;

        // OnOff Parameter
        protected IOnOffParameter m_qSameAsIParameter;

        #region abstract methods

        /// <summary>
        /// Runs from the base constructor before any subclass constructor body, so overrides may
        /// only rely on _dataDictionary.
        /// </summary>
        protected abstract void InitializeRangeParameter(); 
        protected abstract string GetPanelTitleResourceString();
        protected abstract int GetPanelHelpId();

        #endregion abstract methods

        protected BbiqChannelRangePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Must come first, because the one-of-N list below binds to m_rangeParameter.
            InitializeRangeParameter();

            // The entry is optional; if it is absent or not an IOnOffParameter,
            // m_qSameAsIParameter stays null and the toggle has no effect.
            if (_dataDictionary["BBIQ Range QSameAsI"] != null)
                m_qSameAsIParameter = _dataDictionary["BBIQ Range QSameAsI"] as IOnOffParameter;

            // Creates the keys, so it has to run before the list below captures their references.
            InitializeComponent();

            // Add items to OneOfNInfoListCollection, used in the base class for UpdateDisplay
            OneOfNInfoList range = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_db0, m_db6, m_db12, m_db18 });
            // Binding lets the base UpdateDisplay mark the key whose ButtonData equals the
            // parameter's current value.
            range.BindParameter = m_rangeParameter;
            OneOfNInfoListCollection.Add(range);

            // Initialize the button data to be the enumeration in the Parameter that this panel modifies
            m_db0.ButtonData = BbiqGainRange.Gain0_dBmVertical; // value=0
            m_db6.ButtonData = BbiqGainRange.Gain6_dBmVertical; // value=1
            m_db12.ButtonData = BbiqGainRange.Gain12_dBmVertical; // value=2
            m_db18.ButtonData = BbiqGainRange.Gain18_dBmVertical; // value=3

            // Only a starting state; UpdateForQSameAsI sets the real state once events are
            // connected or the panel becomes active.
            m_db0.Enabled = true;
            m_db6.Enabled = true;
            m_db12.Enabled = true;
            m_db18.Enabled = true;
        }

        protected virtual bool ShowQSameAsI
        {
            get { return false; }
        }

        /// <summary>
        /// Override from SoftPanelInfo
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The reference impedance is a static shared parameter; when it changes, the dBm
            // labels are rebuilt.
            BBIQGainRangeDBmParameter.BbiqReferenceZ.AfterValueChanged += OnInputImpedance_ValueChanged;
            if (m_QSameAsI != null && m_qSameAsIParameter != null)
            {
                // Binds the rotary key to the parameter so it shows and sets Yes or No.
                m_QSameAsI.SelectedEnumParameter = m_qSameAsIParameter;
                m_qSameAsIParameter.AfterValueChanged += OnQSameAsI_ValueChanged;
            }
            if (m_rangeParameter != null)
            {
                m_rangeParameter.AfterValueChanged += OnRangeData_ValueChanged;
            }

            // Syncs the enabled state of the range keys with the current toggle value at connect
            // time.
            UpdateForQSameAsI();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            BBIQGainRangeDBmParameter.BbiqReferenceZ.AfterValueChanged -= OnInputImpedance_ValueChanged;
            if (m_QSameAsI != null)
            {
                // The binding is cleared even when no parameter was found.
                m_QSameAsI.SelectedEnumParameter = null;
                if (m_qSameAsIParameter != null)
                {
                    m_qSameAsIParameter.AfterValueChanged -= OnQSameAsI_ValueChanged;
                }
            }
            if (m_rangeParameter != null)
            {
                m_rangeParameter.AfterValueChanged -= OnRangeData_ValueChanged;
            }
        }

        /// <summary>
        /// The AmplitudeYScalePanelInfo resource set supplies the toggle's properties and the panel
        /// title.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            // Create the resource manager for the resources in the Resource sub folder
            ResourceManager resources = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.AmplitudeYScalePanelInfo", Assembly.GetExecutingAssembly());
            
            if (ShowQSameAsI)
            {
                // Create Q Same As I Toggle
                m_QSameAsI = SoftKeyInfoFactory.CreateInstance(m_QSameAsI);
                m_QSameAsI.SetPropertiesFromResource("BbiqChannelRange.QSameAsI.", resources);
                m_QSameAsI.ButtonStyle = RotaryStyle.ListSelect;
                m_QSameAsI.Enabled = true;
                m_QSameAsI.HelpContext = QSameAsIHelpContext;
                m_QSameAsI.KeyState = SoftKeyStates.LeftState;
                m_QSameAsI.Name = "m_QSameAsI";
                m_QSameAsI.Position = 0;
                m_QSameAsI.UserEnabled = false;
                m_QSameAsI.Visible = true;
                m_QSameAsI.AddElement("Yes", OnOffValue.On);
                m_QSameAsI.AddElement("No", OnOffValue.Off);
            }

            // Create the immediate action keys
            m_db0 = SoftKeyInfoFactory.CreateInstance(m_db0);
            m_db6 = SoftKeyInfoFactory.CreateInstance(m_db6);
            m_db12 = SoftKeyInfoFactory.CreateInstance(m_db12);
            m_db18 = SoftKeyInfoFactory.CreateInstance(m_db18);  

            // iDb0 Key
            m_db0.ButtonStyle = ImmediateActionStyle.DropArrow;
            m_db0.Enabled = true; 
            m_db0.HelpContext = HelpContextOne;
            m_db0.KeyState = SoftKeyStates.LeftState; 
            m_db0.Name = "m_db0"; 
            m_db0.LabelText1 = "1 V Peak";
            m_db0.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain0_dBmVertical);
            m_db0.Position = 1;
            m_db0.UserEnabled = false;
            m_db0.Visible = true;
            m_db0.Click = OnClick;
            m_db0.DisabledClick = OnDisabledClick;
            ((SoftKeyInfo)m_db0).SetDisabledMessage(ScpiStatusNumber.SettingsConflict,
                                           string.Format(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyTurnedOff), "Q Range"));

            // iDb6 Key
            m_db6.ButtonStyle = ImmediateActionStyle.DropArrow;
            m_db6.Enabled = true;
            m_db6.HelpContext = HelpContextTwo;
            m_db6.KeyState = SoftKeyStates.LeftState;
            m_db6.LabelText1 = "0.5 V Peak";
            m_db6.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain6_dBmVertical);
            m_db6.Name = "m_db6";
            m_db6.Position = 2;
            m_db6.UserEnabled = false;
            m_db6.Visible = true;
            m_db6.Click = OnClick;
            m_db6.DisabledClick = OnDisabledClick;
            ((SoftKeyInfo)m_db6).SetDisabledMessage(ScpiStatusNumber.SettingsConflict,
                                           string.Format(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyTurnedOff), "Q Range"));

            // iDb12 Key
            m_db12.ButtonStyle = ImmediateActionStyle.DropArrow;
            m_db12.Enabled = true;
            m_db12.HelpContext = HelpContextThree;
            m_db12.KeyState = SoftKeyStates.LeftState;
            m_db12.Name = "m_db12";
            m_db12.LabelText1 = "0.25 V Peak";
            m_db12.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain12_dBmVertical);
            m_db12.Position = 3;
            m_db12.UserEnabled = false;
            m_db12.Visible = true;
            m_db12.Click = OnClick;
            m_db12.DisabledClick = OnDisabledClick;
            ((SoftKeyInfo)m_db12).SetDisabledMessage(ScpiStatusNumber.SettingsConflict,
                                           string.Format(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyTurnedOff), "Q Range"));

            // iDb18 Key
            m_db18.ButtonStyle = ImmediateActionStyle.DropArrow;
            m_db18.Enabled = true;
            m_db18.HelpContext = HelpContextFour;
            m_db18.KeyState = SoftKeyStates.LeftState;
            m_db18.LabelText1 = "0.125 V Peak";
            m_db18.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain18_dBmVertical);
            m_db18.Name = "m_db18";
            m_db18.Position = 4;
            m_db18.UserEnabled = false;
            m_db18.Visible = true;
            m_db18.Click = OnClick;
            m_db18.DisabledClick = OnDisabledClick;
            ((SoftKeyInfo)m_db18).SetDisabledMessage(ScpiStatusNumber.SettingsConflict,
                                           string.Format(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyTurnedOff), "Q Range"));

            // Add the Softkeys
            if (ShowQSameAsI)
            {
                Add(m_QSameAsI);
            }
            else
            {
                AddBlankKey();
            }
            Add(m_db0);
            Add(m_db6);
            Add(m_db12);
            Add(m_db18);

            Name = this.GetType().Name;
            Title = resources.GetString(GetPanelTitleResourceString());                        
            HelpContext = GetPanelHelpId();

            // Subscribe to event handler for this panel
            ActiveContext = OnActiveContext;
        }

        void OnClick(object sender, EventArgs e)
        {
            if ((ShowQSameAsI) && (m_qSameAsIParameter != null) && (m_qSameAsIParameter.Value == OnOffValue.On))
            {
                return;
            }
            else
            {
                Previous();
            }
        }

        /// <summary>
        /// Called when the panel becomes active, so the key state matches a toggle value that may
        /// have changed while the panel was hidden.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            UpdateForQSameAsI();
        }

        /// <summary>
        /// Posts the same "Q Range" turned-off text that each key gets as its disabled message.
        /// </summary>
        private void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostAdvisoryMsg(string.Format(ApplicationResourceHelper.GetMessage(CommonResources.SoftkeyTurnedOff), "Q Range"));
        }

        void OnInputImpedance_ValueChanged(object sender, EventArgs e)
        {
            // Relabeling and repainting are queued through SafeBeginInvoke on ParentControl rather
            // than done inside the value-change event.
            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker)delegate
            {
                m_db0.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain0_dBmVertical);
                m_db6.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain6_dBmVertical);
                m_db12.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain12_dBmVertical);
                m_db18.SupplementalText = GetDBmEquivalent(BbiqGainRange.Gain18_dBmVertical);
                if (SoftPanel != null) SoftPanel.Invalidate();
            });
        }

        void OnRangeData_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker)delegate
            {
                if (SoftPanel != null) SoftPanel.Invalidate();
            });
        }

        private void OnQSameAsI_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker)delegate
            {
                UpdateForQSameAsI();
            });
        }

        /// <summary>
        /// Builds "(N dBm @ Z unit)". N is the gain rounded with Math.Round, which rounds halves to
        /// even, so 2.5 becomes 2. For a 50 Ω reference the text ends in "@ 50 Ω)".
        /// </summary>
        private string GetDBmEquivalent(BbiqGainRange rangeValue)
        {
            StringBuilder valueWithDesc = new StringBuilder("(");
            double gainDBm = BBIQGainRangeDBmParameter.BbiqGainRangeToDBm(rangeValue);
            int roundValue = (int)Math.Round(gainDBm);
            valueWithDesc.Append(roundValue);
            valueWithDesc.Append(" dBm");
            valueWithDesc.Append(" @ ");
            double referenceZ = BBIQGainRangeDBmParameter.BbiqReferenceZ.Value;
            // Exactly 1e6 is written as "1 MΩ".
            if (referenceZ == OneMega)
            {
                valueWithDesc.Append("1");
                valueWithDesc.Append(OneMegaOhmWithSpace);
            }
            else
            {
                if (referenceZ >= OneMega)
                {
                    // One decimal at most, with a trailing zero dropped: 2.5e6 gives "2.5 MΩ",
                    // 1234 gives "1.2 kΩ", and 10000 gives "10 kΩ".
                    valueWithDesc.AppendFormat("{0:##0.#}", referenceZ / OneMega);
                    valueWithDesc.Append(OneMegaOhmWithSpace);
                }
                else if (referenceZ >= OneKilo)
                {
                    valueWithDesc.AppendFormat("{0:##0.#}", referenceZ / OneKilo);
                    valueWithDesc.Append(OneKiloOhmWithSpace);
                }
                else
                {
                    // Below 1 kΩ the value is rounded to whole ohms, so 75.6 gives "76 Ω".
                    valueWithDesc.AppendFormat("{0:##0}", referenceZ);
                    valueWithDesc.Append(OhmSymbolWithSpace);
                }
            }
            valueWithDesc.Append(")");
            return valueWithDesc.ToString();
        }

        /// <summary>
        /// UpdateForQSameAsI charge the display state of DesignatedKeys when Q same as I is toggled
        /// </summary>
        private void UpdateForQSameAsI()
        {
            // Stays true unless this panel shows the toggle and its parameter exists.
            bool enable = true;

            if (ShowQSameAsI && m_qSameAsIParameter != null)
            {
                // The range keys are enabled only while Q Same As I is off.
                 enable = (m_qSameAsIParameter.Value == OnOffValue.Off);
            }
 
            m_db0.Enabled = enable;
            m_db6.Enabled = enable;
            m_db12.Enabled = enable;
            m_db18.Enabled = enable;

            // Repaints so the keys' new enabled state shows at once.
            if (SoftPanel != null) SoftPanel.Invalidate();
        }
    }

    /// <summary>
    /// Summary description for BbiqIRangePanelInfo.
    /// </summary>
    public class BbiqIRangePanelInfo : BbiqChannelRangePanelInfo
    {
        public BbiqIRangePanelInfo(IDataDictionary dic) : base(dic) { }
        protected override void InitializeRangeParameter()
        {
            // With "as", a missing or differently typed entry leaves m_rangeParameter null, and
            // ConnectEvents then skips the range subscription.
            m_rangeParameter = _dataDictionary["BBIQ I Range"] as IEnumParameter;
        }

        protected override string GetPanelTitleResourceString()
        {
            return "BbiqIRange.Title";
        }

        protected override int GetPanelHelpId()
        {
            return 0x000074bb;
        }
    }

    /// <summary>
    /// Summary description for BbiqQRangePanelInfo.
    /// </summary>
    public class BbiqQRangePanelInfo : BbiqChannelRangePanelInfo
    {
        public BbiqQRangePanelInfo(IDataDictionary dic) : base(dic) { }
        protected override void InitializeRangeParameter()
        {
            m_rangeParameter = _dataDictionary["BBIQ Q Range"] as IEnumParameter;
        }

        protected override string GetPanelTitleResourceString()
        {
            return "BbiqQRange.Title";
        }

        protected override int GetPanelHelpId()
        {
            return 0x000074be;
        }

        protected override bool ShowQSameAsI
        {
            get { return true; }
        }
    }
}
