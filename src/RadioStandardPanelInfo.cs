/*
 * Builds a three-page soft-key menu of seventeen radio-standard keys, groups them as one one-of-N
 * selection bound to the RadioStandard parameter, and keeps their labels and enabled states
 * current. The constructor fills the pages, hangs sub-panels or pick menus on some keys and
 * subscribes to RadioStandard and EnableNonStdMeasurements. It builds the group last, since that
 * needs every key. Static fields shared by all instances remember the last WLAN, DVB-T and LTE
 * choices until OnModePreset resets them. A RadioStandard change refreshes the matching family
 * key; a non-standard toggle re-enables all keys, then disables some per measurement name.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using RadioStandard=Agilent.SA.Types.RadioStandard;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Contains SoftKeyInfo, etc.
    /// </summary>
    public class RadioStandardPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Plain selection key; this one and the FCC Part15, S-DMB and UWB keys never get a
        /// sub-panel or pick menu, unlike the branch keys.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _noneButton;
        /// <summary>
        /// Branch keys can carry a BranchContext sub-panel or a OneOfNMenuInfo pick menu; each
        /// field stays null until its page method creates it.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _gsmEdgeButton;
        private IOneOfNSelectionBranchSoftKeyInfo _wcdmaButton;
        private IOneOfNSelectionBranchSoftKeyInfo _lteButton;
        private IOneOfNSelectionBranchSoftKeyInfo _cdma2000Button;
        private IOneOfNSelectionBranchSoftKeyInfo _is95aButton;
        private IOneOfNSelectionBranchSoftKeyInfo _jStd008Button;
        private IOneOfNSelectionBranchSoftKeyInfo _is97d98dButton;
        private IOneOfNSelectionBranchSoftKeyInfo _nadcButton;
        private IOneOfNSelectionBranchSoftKeyInfo _pdcButton;
        private IOneOfNSelectionBranchSoftKeyInfo _bluetoothButton;
        private IOneOfNSelectionBranchSoftKeyInfo _wlanButton;
        private IOneOfNSelectionBranchSoftKeyInfo _tetraButton;
        private IOneOfNSelectionBranchSoftKeyInfo _dvbTButton;
        private IOneOfNSelectionSoftKeyInfo _fccPart15Button;
        private IOneOfNSelectionSoftKeyInfo _sDmbButton;
        private IOneOfNSelectionSoftKeyInfo _uwbButton;

     
        /// <summary>
        /// The args are passed straight to the base constructor; InitializePanel then runs with the
        /// inherited _dataDictionary, which the event subscriptions and the one-of-N binding read.
        /// </summary>
        public RadioStandardPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Every button field is null until this call has run, and both change handlers and
            // UpdateRadioStandardSoftkeys depend on the buttons it creates.
            InitializePanel();
        }

        /// <summary>
        /// RadioStandardPanelInfo constructor.
        /// </summary>
        public RadioStandardPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }


        /// <summary>
        /// Initialize the IBranchInfo instances that make up the soft menus.
        /// </summary>
        private void InitializePanel()
        {
            // Page order follows call order, with a page break between pages: page one holds six
            // keys (None to IS-95A), page two six (J-STD-008 to W-LAN) and page three five (TETRA
            // to UWB).
            InitializePanel1();
            AddPageBreak();
            InitializePanel2();
            AddPageBreak();
            InitializePanel3();

            // Name is taken from Title, so both read "Radio Std".
            Title = "Radio Std";
            Name = Title;
            HelpContext = 4002;


            // These assignments must come after the page methods because the buttons only exist
            // once those have run. Choosing one of these keys opens the named panel: IS-97D/98D,
            // W-LAN and LTE each get their own panel, and the other eight share
            // StdSetupDevicePanelInfo. Bluetooth and DVB-T use pick menus instead.
            _is95aButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _jStd008Button.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _is97d98dButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupIs97dPanelInfo));
            _gsmEdgeButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _wcdmaButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _cdma2000Button.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _nadcButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _pdcButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _tetraButton.BranchContext = new SoftPanelActivationInfo(typeof(StdSetupDevicePanelInfo));
            _wlanButton.BranchContext = new SoftPanelActivationInfo(typeof(RadioStandardForWlanPanelInfo));
            _lteButton.BranchContext = new SoftPanelActivationInfo(typeof(RadioStandardForLtePanelInfo));

            // Subscribes to the AfterValueChanged event of both parameters; each handler reads the
            // new value from the sender.
            AddEventInfo(_dataDictionary[Names.EnableNonStdMeasurements], OnEnableNonStdMeasChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[Names.RadioStandard], OnRadioStandardChanged, "AfterValueChanged", true);
            // Runs last because the group list takes all seventeen buttons, which only exist once
            // the three pages are built.
            InitializeOneOfNSelection();
        }

         /// <summary>
         /// These fields are static, so they are shared by every panel instance. A family key built
         /// in a new panel starts on the last WLAN, DVB-T or LTE standard chosen rather than the
         /// default, until OnModePreset runs.
         /// </summary>
         private static   RadioStandard _wlanSelection = RadioStandard.Wlan80211a;
         private static   RadioStandard _dvbtSelection = RadioStandard.DvbTvSystemI;
         private static   RadioStandard _lteSelection = RadioStandard.Lte3gppFdd;

        //resets the remembered WLAN, DVB-T and LTE selections to their defaults.
        public static void OnModePreset()
        {
            // Keys already built are not relabelled here; the defaults show on keys built
            // afterwards.
            _wlanSelection = RadioStandard.Wlan80211a;
            _dvbtSelection = RadioStandard.DvbTvSystemI;
            _lteSelection = RadioStandard.Lte3gppFdd;
        }

        /// <summary>
        /// Sorts the new RadioStandard value into the WLAN, DVB-T or LTE family. For a match it
        /// records the value in the static field, shows its GUI name as the key's supplemental text
        /// and stores it as ButtonData, so the family key stands for that standard. Example:
        /// Wlan80211b sets _wlanSelection to Wlan80211b and the W-LAN key shows its name. A value
        /// outside these families, such as Gsm, changes nothing, and a sender that is not an
        /// IEnumParameter is ignored.
        /// </summary>
        private void OnRadioStandardChanged(object sender, EventArgs ea)
        {

           IEnumParameter e = sender as IEnumParameter;


           if (e != null)
           {
               RadioStandard radioStd = (RadioStandard) e.Value;

               if (radioStd == RadioStandard.Wlan80211a
                   || radioStd == RadioStandard.Wlan80211b
                   || radioStd == RadioStandard.Wlan80211g
                   || radioStd == RadioStandard.Wlan80211abgMixed

                   || radioStd == RadioStandard.Wlan80211p_10MHz
                   || radioStd == RadioStandard.Wlan80211j_5MHz
                   || radioStd == RadioStandard.Wlan80211j_10MHz
                   || radioStd == RadioStandard.Wlan80211p_5MHz
                   || radioStd == RadioStandard.Wlan80211Ac
                   || radioStd == RadioStandard.Wlan80211Ad
                   || radioStd == RadioStandard.WlanOFDMUser)
               {
                   _wlanSelection = radioStd;//record the selection
                   _wlanButton.SupplementalText = EnumUtils.GetGuiName(radioStd);
                   _wlanButton.ButtonData = radioStd;
               }
               else if (radioStd == RadioStandard.DvbTvSystemI
                   || radioStd == RadioStandard.DvbTvSystemG
                   || radioStd == RadioStandard.DvbTvSystemL
                   )
               {
                   _dvbtSelection = radioStd;//record the selection
                   _dvbTButton.SupplementalText = EnumUtils.GetGuiName(radioStd);
                   _dvbTButton.ButtonData = radioStd;
               }
               else if (radioStd == RadioStandard.Lte3gppFdd
                        || radioStd == RadioStandard.Lte3gppTddTest
                        || radioStd == RadioStandard.Lte3gppTddBandAB
                        || radioStd == RadioStandard.Lte3gppTddBandAll
                        || radioStd == RadioStandard.Lte3gppTddBandF
                        || radioStd == RadioStandard.Lte3gppTddBandE
                   )
               {
                   // set the LTE selection
                   _lteSelection = radioStd;
                   // shorten the GUI name by removing the prefix "LTE"
                   String lteGuiName = EnumUtils.GetGuiName(radioStd);
                   // Replace removes every occurrence of "LTE " including the trailing space; a
                   // name without it is shown unchanged. InitializePanel1 uses the same rule.
                   _lteButton.SupplementalText = lteGuiName.Replace("LTE ", "");
                   _lteButton.ButtonData = radioStd;
               }
           }
        }

        /// <summary>
        /// Does not touch the keys directly: SafeBeginInvoke queues UpdateRadioStandardSoftkeys on
        /// the thread that owns SoftPanel, so the key states change there, after this handler
        /// returns. With no SoftPanel nothing is queued, and the enabled states stay as they were.
        /// </summary>
        private void OnEnableNonStdMeasChanged(object sender, EventArgs e)
        {         
               if (SoftPanel != null)
               {
                   ControlsHelper.SafeBeginInvoke(SoftPanel, new MethodInvoker(UpdateRadioStandardSoftkeys));       
           
               }
         }
        /// <summary>
        /// Fix up the soft key info with panel 1 stuff. 
        /// </summary>
        private void InitializePanel1()
        {
            // Each field is still null when passed to the factory, since these page methods are
            // only called once from InitializePanel; the returned instance is then configured and
            // added.
            _noneButton = SoftKeyInfoFactory.CreateInstance(_noneButton);
            _gsmEdgeButton = SoftKeyInfoFactory.CreateInstance(_gsmEdgeButton);
            _wcdmaButton = SoftKeyInfoFactory.CreateInstance(_wcdmaButton);
            _lteButton = SoftKeyInfoFactory.CreateInstance(_lteButton);
            _cdma2000Button = SoftKeyInfoFactory.CreateInstance(_cdma2000Button);
            _is95aButton = SoftKeyInfoFactory.CreateInstance(_is95aButton);

            _noneButton.HelpContext = 4002;
            _noneButton.LabelText1 = "None";
            _noneButton.SelectedKeyState = false;
            _noneButton.UserEnabled = false;
            // ButtonData is the RadioStandard value this key stands for in the one-of-N group
            // bound to Names.RadioStandard.
            _noneButton.ButtonData = RadioStandard.None;
            _noneButton.UserEnabled = true;

            _gsmEdgeButton.HelpContext = 4016;
            _gsmEdgeButton.LabelText1 = "GSM/EDGE";
            _gsmEdgeButton.ButtonData = RadioStandard.Gsm;
            _gsmEdgeButton.UserEnabled = true;

            _wcdmaButton.ButtonStyle = BranchStyle.TwoLinesBranch;
            _wcdmaButton.HelpContext = 4017;
            _wcdmaButton.LabelText1 = "3GPP";
            _wcdmaButton.LabelText2 = "W-CDMA";
            _wcdmaButton.ButtonData = RadioStandard.Wcdma;
            _wcdmaButton.UserEnabled = true;

            // The LTE key uses three lines: the label from SetMultilineLabels, and the remembered
            // _lteSelection as supplemental text. After OnModePreset a newly built key shows the
            // Lte3gppFdd name without the "LTE " prefix.
            _lteButton.ButtonStyle = BranchStyle.ThreeLinesBranch;
            _lteButton.HelpContext = 4052;
            _lteButton.Visible = true;
            _lteButton.SetMultilineLabels("3GPP LTE");
            // shorten the GUI name by removing the prefix "LTE"
            String lteGuiName = EnumUtils.GetGuiName(_lteSelection);
            _lteButton.SetMultilineSupplemental(lteGuiName.Replace("LTE ",""));
            _lteButton.ButtonData = _lteSelection;
            _lteButton.UserEnabled = true;

            _cdma2000Button.HelpContext = 4018;
            _cdma2000Button.LabelText1 = "cdma2000 1x";
            _cdma2000Button.Visible = true;
            _cdma2000Button.ButtonData = RadioStandard.Cdma2000_1x;
            _cdma2000Button.UserEnabled = true;

            _is95aButton.HelpContext = 4013;
            _is95aButton.LabelText1 = "IS-95A";
            _is95aButton.ButtonData = RadioStandard.Cdma2000_1x_IS95A;
            _is95aButton.UserEnabled = true;

            Add(_noneButton);
            Add(_gsmEdgeButton);
            Add(_wcdmaButton);
            Add(_lteButton);
            Add(_cdma2000Button);
            Add(_is95aButton);
        }


        /// <summary>
        /// Fix up the soft key info with panel 2 stuff. 
        /// </summary>
        private void InitializePanel2()
        {
            _jStd008Button = SoftKeyInfoFactory.CreateInstance(_jStd008Button);
            _is97d98dButton = SoftKeyInfoFactory.CreateInstance(_is97d98dButton);
            _nadcButton = SoftKeyInfoFactory.CreateInstance(_nadcButton);
            _pdcButton = SoftKeyInfoFactory.CreateInstance(_pdcButton);
            _bluetoothButton = SoftKeyInfoFactory.CreateInstance(_bluetoothButton);
            _wlanButton = SoftKeyInfoFactory.CreateInstance(_wlanButton);

            _jStd008Button.HelpContext = 4014;
            _jStd008Button.LabelText1 = "J-STD-008";
            _jStd008Button.ButtonData = RadioStandard.Cdma2000_1x_JSTD008;
            _jStd008Button.UserEnabled = true;

            _is97d98dButton.HelpContext = 4015;
            _is97d98dButton.LabelText1 = "IS-97D/98D";
            _is97d98dButton.ButtonData = RadioStandard.Cdma2000_1x_IS2000;
            _is97d98dButton.UserEnabled = true;

            _nadcButton.HelpContext = 4019;
            _nadcButton.LabelText1 = "NADC";
            _nadcButton.ButtonData = RadioStandard.Nadc;
            _nadcButton.UserEnabled = true;

            _pdcButton.HelpContext = 4020;
            _pdcButton.LabelText1 = "PDC";
            _pdcButton.Visible = true;
            _pdcButton.ButtonData = RadioStandard.Pdc;
            _pdcButton.UserEnabled = true;

            _bluetoothButton.HelpContext = 4036;
            _bluetoothButton.ButtonStyle = BranchStyle.ThreeLinesBranch;
            _bluetoothButton.LabelText1 = "Bluetooth";
            _bluetoothButton.Visible = true;   
            _bluetoothButton.ButtonData = RadioStandard.Bluetooth;
            _bluetoothButton.UserEnabled = true;

            // Bluetooth's pick menu lists three packet types and is bound to the
            // BluetoothPacketType parameter, not to RadioStandard. Choosing an entry sets the
            // packet type, and OnBtPacketTypeChanged then shows it on the key.
            OneOfNMenuInfo oneOfNMenu = new OneOfNMenuInfo
                                            {
                                                HelpContext = 4002,
                                                Title = "Std Setup"
                                            };
            // Each entry passes the enum value, its label and help context 4037; the other
            // arguments are left null.
            oneOfNMenu.Add(Types.BluetoothPacketType.Dh1, "DH1", null, null, 4037, null);
            oneOfNMenu.Add(Types.BluetoothPacketType.Dh3, "DH3", null, null, 4037, null);
            oneOfNMenu.Add(Types.BluetoothPacketType.Dh5, "DH5", null, null, 4037, null);
            oneOfNMenu.StateObject = _dataDictionary[Names.BluetoothPacketType] as IEnumParameter;
            _bluetoothButton.OneOfNMenuInfo = oneOfNMenu;
            _bluetoothButton.AutoExpandOneOfNMenu = true;
            AddEventInfo(oneOfNMenu.StateObject, OnBtPacketTypeChanged, "AfterValueChanged", true);


            // The W-LAN key starts from the remembered _wlanSelection, both as supplemental text
            // and as ButtonData.
            _wlanButton.ButtonStyle = BranchStyle.ThreeLinesBranch;
            _wlanButton.HelpContext = 4022;
            _wlanButton.Visible = true;
            _wlanButton.SetMultilineLabels("W-LAN");
            _wlanButton.SetMultilineSupplemental(EnumUtils.GetGuiName(_wlanSelection));
            _wlanButton.ButtonData = _wlanSelection;
            _wlanButton.UserEnabled = true;


            Add(_jStd008Button);
            Add(_is97d98dButton);
            Add(_nadcButton);
            Add(_pdcButton);
            Add(_bluetoothButton);
            Add(_wlanButton);
        }

        /// <summary>
        /// Shows the GUI name of the new packet type as the Bluetooth key's supplemental text; a
        /// sender that is not an IEnumParameter is ignored.
        /// </summary>
        private void OnBtPacketTypeChanged(object sender, EventArgs ea)
        {     
            IEnumParameter e = sender as IEnumParameter;
            if (e != null)
            {
                _bluetoothButton.SupplementalText = EnumUtils.GetGuiName(e.Value as Enum);
            }
        }

        /// <summary>
        /// Fix up the soft key info with panel 3 stuff. 
        /// </summary>
        private void InitializePanel3()
        {
            _tetraButton = SoftKeyInfoFactory.CreateInstance(_tetraButton);
            _dvbTButton = SoftKeyInfoFactory.CreateInstance(_dvbTButton);
            _fccPart15Button = SoftKeyInfoFactory.CreateInstance(_fccPart15Button);
            _sDmbButton = SoftKeyInfoFactory.CreateInstance(_sDmbButton);
            _uwbButton = SoftKeyInfoFactory.CreateInstance(_uwbButton);

            _tetraButton.HelpContext = 4021;
            _tetraButton.LabelText1 = "TETRA";
            _tetraButton.Visible = true;
            _tetraButton.ButtonData = RadioStandard.Tetra;
            _tetraButton.UserEnabled = true;

            // The DVB-T key starts from the remembered _dvbtSelection for both ButtonData and
            // supplemental text, and it auto-expands its pick menu.
            _dvbTButton.ButtonStyle = BranchStyle.ThreeLinesBranch;
            _dvbTButton.LabelText1 = "DVB-T";
            _dvbTButton.Visible = true;
            _dvbTButton.HelpContext = 4023;
            _dvbTButton.ButtonData = _dvbtSelection;
            _dvbTButton.SupplementalText = EnumUtils.GetGuiName(_dvbtSelection);
            _dvbTButton.UserEnabled = true;
            _dvbTButton.AutoExpandOneOfNMenu = true;


            OneOfNMenuInfo oneOfNMenu = new OneOfNMenuInfo
                                            {
                                                HelpContext = 4002,
                                                Title = "Std Setup"
                                            };
            // Add returns the created entry, which is made a two-line key so "L/SECAM/" and
            // "NICAM" sit on separate lines.
            var L_item = oneOfNMenu.Add(RadioStandard.DvbTvSystemL, "L/SECAM/", null, null, 4002, null);
            L_item.ButtonStyle = ImmediateActionStyle.TwoLines;
            L_item.LabelText2 = "NICAM";

            oneOfNMenu.Add(RadioStandard.DvbTvSystemG, "G/PAL/NICAM", null, null, 4002, null);
            oneOfNMenu.Add(RadioStandard.DvbTvSystemI, "I/PAL/NICAM", null, null, 4002, null);
            oneOfNMenu.StateObject = _dataDictionary[Names.RadioStandard] as IEnumParameter;

            _dvbTButton.OneOfNMenuInfo = oneOfNMenu;


            // FCC Part15, S-DMB and UWB use the immediate-action two-line style, with no sub-panel
            // or pick menu attached.
            _fccPart15Button.ButtonStyle = ImmediateActionStyle.TwoLines;
            _fccPart15Button.LabelText1 = "FCC Part15";
            _fccPart15Button.LabelText2 = "Subpart F";
            _fccPart15Button.Visible = true;
            _fccPart15Button.HelpContext = 4024;
            _fccPart15Button.ButtonData = RadioStandard.FccPart15SubpartF;
            _fccPart15Button.UserEnabled = true;

            _sDmbButton.ButtonStyle = ImmediateActionStyle.TwoLines;
            _sDmbButton.LabelText1 = "S-DMB";
            _sDmbButton.LabelText2 = "System E";
            _sDmbButton.Visible = true;
            _sDmbButton.HelpContext = 4025;
            _sDmbButton.ButtonData = RadioStandard.SdmbSystemE;
            _sDmbButton.UserEnabled = true;

            _uwbButton.ButtonStyle = ImmediateActionStyle.TwoLines;
            _uwbButton.LabelText1 = "UWB";
            _uwbButton.LabelText2 = "Indoor";
            _uwbButton.Visible = true;
            _uwbButton.HelpContext = 4026;
            _uwbButton.ButtonData = RadioStandard.UwbIndoor;
            _uwbButton.UserEnabled = true;

            Add(_tetraButton);
            Add(_dvbTButton);
            Add(_fccPart15Button);
            Add(_sDmbButton);
            Add(_uwbButton);
        }

        /// <summary>
        /// Call up OneOfNManager to combine One-of-N related soft keys.
        /// Supply a parameter to map the combined group of DataObjects.
        /// </summary>
        private void InitializeOneOfNSelection()
        {
            // Lists all seventeen keys across the three pages. Binding the list to RadioStandard
            // ties the group's selection to that parameter through each key's ButtonData.
            // OneOfNInfoListCollection is inherited.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
                                                               {
                                                                   _noneButton,
                                                                   _gsmEdgeButton,
                                                                   _wcdmaButton,
                                                                   _lteButton,
                                                                   _cdma2000Button,
                                                                   _is95aButton,
                                                                   _jStd008Button,
                                                                   _is97d98dButton,
                                                                   _nadcButton,
                                                                   _pdcButton,
                                                                   _bluetoothButton,
                                                                   _wlanButton,
                                                                   _tetraButton,
                                                                   _dvbTButton,
                                                                   _fccPart15Button,
                                                                   _sDmbButton,
                                                                   _uwbButton
                                                               });
            oneOfNInfoList.BindParameter = _dataDictionary[Names.RadioStandard] as IEnumParameter;

            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// First enables all seventeen keys, then returns if non-standard measurements are
        /// Disabled, leaving everything enabled. Otherwise the measurement name decides which keys
        /// to switch off, and a name matching none of the seven cases leaves all of them enabled.
        /// Example: for "TXP" eight keys go off, and None, IS-95A, J-STD-008, GSM/EDGE, W-CDMA,
        /// cdma2000, NADC, PDC and Bluetooth remain.
        /// </summary>
        private void UpdateRadioStandardSoftkeys()
        {
            IEnumParameter param = _dataDictionary.SafeGet<IEnumParameter>(Names.EnableNonStdMeasurements);

            _noneButton.Enabled = true;
            _is95aButton.Enabled = true;
            _jStd008Button.Enabled =  true;
            _is97d98dButton.Enabled =  true;
            _gsmEdgeButton.Enabled = true;
            _wcdmaButton.Enabled =  true;
            _cdma2000Button.Enabled =  true;
            _nadcButton.Enabled =  true;
            _pdcButton.Enabled =  true;
            _bluetoothButton.Enabled = true;
            _tetraButton.Enabled =  true;
            _wlanButton.Enabled =  true;
            _dvbTButton.Enabled = true;
            _fccPart15Button.Enabled =  true;
            _sDmbButton.Enabled = true;
            _uwbButton.Enabled = true;
            _lteButton.Enabled = true;

            // The value is cast to Types.EnableNonStdMeasurements; any value other than Disabled
            // goes on to the per-measurement cases.
            if ((Types.EnableNonStdMeasurements)param.Value == Types.EnableNonStdMeasurements.Disabled)
            {
                return;
            }

            // The name comes from the data dictionary viewed as an ISaveRecallable, so each
            // measurement's own dictionary picks the case; string comparison here is exact and
            // case-sensitive.
            string measName = ((ISaveRecallable)_dataDictionary).Name;

            if (measName == "ACP")
            {
                // ACP switches off six keys: GSM/EDGE, Bluetooth, W-LAN, DVB-T, FCC Part15 and
                // UWB.
                _gsmEdgeButton.Enabled = false;
                _bluetoothButton.Enabled =  false;
                _wlanButton.Enabled = false;
                _dvbTButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _uwbButton.Enabled = false;
            }
            else if (measName == "CHP")
            {
                _gsmEdgeButton.Enabled = false;
                _bluetoothButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _uwbButton.Enabled = false;

                // CHP, OBW and PST point the W-LAN key at 802.11g regardless of _wlanSelection,
                // which stays untouched. The reset at the top only restores Enabled, so the key
                // keeps 802.11g until OnRadioStandardChanged sees another WLAN value.
                _wlanButton.ButtonData = RadioStandard.Wlan80211g;
                _wlanButton.SupplementalText = EnumUtils.GetGuiName(RadioStandard.Wlan80211g);

            }
            else if (measName == "OBW")
            {
                _gsmEdgeButton.Enabled = false;
                _bluetoothButton.Enabled = false;
                _tetraButton.Enabled = false;
                _dvbTButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _uwbButton.Enabled = false;

                _wlanButton.ButtonData = RadioStandard.Wlan80211g;
                _wlanButton.SupplementalText = EnumUtils.GetGuiName(RadioStandard.Wlan80211g);
            }
            else if (measName == "PST")
            {
                _tetraButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _sDmbButton.Enabled = false;
                _uwbButton.Enabled = false;

                _wlanButton.ButtonData = RadioStandard.Wlan80211g;
                _wlanButton.SupplementalText = EnumUtils.GetGuiName(RadioStandard.Wlan80211g);
            }
            else if (measName == "TXP")
            {
                _is97d98dButton.Enabled = false;
                _tetraButton.Enabled =  false;
                _wlanButton.Enabled = false;
                _dvbTButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _sDmbButton.Enabled = false;
                _uwbButton.Enabled =  false;
                _lteButton.Enabled = false;

            }
            else if (measName == "SPUR")
            {
                // SPUR switches off fourteen keys, leaving only None, FCC Part15 and UWB.
                _is95aButton.Enabled = false;
                _jStd008Button.Enabled = false;
                _is97d98dButton.Enabled = false;
                _gsmEdgeButton.Enabled = false;
                _wcdmaButton.Enabled = false;
                _cdma2000Button.Enabled = false;
                _nadcButton.Enabled =  false;
                _pdcButton.Enabled =  false;
                _bluetoothButton.Enabled = false;
                _tetraButton.Enabled = false;
                _wlanButton.Enabled = false;
                _dvbTButton.Enabled = false;
                _sDmbButton.Enabled = false;
                _lteButton.Enabled = false;
            }
            else if (measName == "SEM")
            {
                // SEM switches off thirteen keys, leaving only None, W-CDMA, W-LAN and LTE.
                _is95aButton.Enabled = false;
                _jStd008Button.Enabled = false;
                _is97d98dButton.Enabled = false;
                _gsmEdgeButton.Enabled = false;
                _cdma2000Button.Enabled =  false;
                _nadcButton.Enabled = false;
                _pdcButton.Enabled = false;
                _bluetoothButton.Enabled = false;
                _tetraButton.Enabled = false;
                _dvbTButton.Enabled = false;
                _fccPart15Button.Enabled = false;
                _sDmbButton.Enabled = false;
                _uwbButton.Enabled = false;
            }
        }
    }
}
