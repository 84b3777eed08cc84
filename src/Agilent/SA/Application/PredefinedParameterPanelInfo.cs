/*
 * Builds the LTE predefined-parameter soft-key panel, with keys for analysis slot, measure
 * interval, cyclic prefix length and PRACH format. It also adds a reference-config key for
 * LTE-Advanced and an NB-IoT subcarrier spacing key in FDD. The constructor reads the link type,
 * duplex mode and preset standard once, builds the keys through InitiatePredefinedPanel, then
 * enables or disables them from those saved values. Help contexts, menu members and labels depend
 * on the LTE-A flag, the duplex mode and whether the preset standard is NB-IoT. After
 * construction, ConnectEvents listens to the NB-IoT subcarrier spacing parameter so the PRACH
 * key's enabled state follows it.
 */
using Agilent.SA.App;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Common;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Types;
using System;
using System.Resources;

#pragma warning disable 0612, 0618

namespace Agilent.SA.Application
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public class PredefinedParameterPanelInfo : VsaSoftPanelInfo
    {
        /// <summary>
        /// The constructor sets the enabled state of this branch only in FDD, always opposite to
        /// the NB-IoT spacing key.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo _analysisSlotKeyInfo;

        private IActiveFunctionSoftKeyInfo _measIntervalKeyInfo;

        private IOneOfNMenuSoftKeyInfo _cpLengthKeyInfo;

        private IOneOfNMenuSoftKeyInfo _predefPrachFormatKeyInfo;

        private IOneOfNMenuSoftKeyInfo _relativeCCKeyInfo;

        /// <summary>
        /// Created only when the duplex mode is FDD and null in TDD, which is why the constructor
        /// touches it only inside its FDD branch.
        /// </summary>
        private IRotarySoftKeyInfo _nbIotSubcarrSpacingKeyInfo;

        private IEnumParameter _relativeComponentCarrier;
        private IEnumParameter _nbiotSubCarrSpacingParameter;
        /// <summary>
        /// This field, like the duplex mode and preset standard below, is read once in the
        /// constructor; later changes to the underlying parameters do not update it.
        /// </summary>
        private LteLinkType _radioDevice;
        private IEnumParameter _predefPrachFormat;
        private IIntParameter _measureInterval;
        private LteDuplexDivisionMode _duplexmode;
        private LteBWType _presetToStandard;
        /// <summary>
        /// When true, the keys get LTE-Advanced help contexts and a reference-config key is added.
        /// </summary>
        private bool _isLteA = false;

        /// <summary>
        /// Constructor for the predefined parameter menu.
        /// </summary>
        /// <param name="data">
        /// Catalog of state data uses to retrieve the data objects for constructing the
        /// interface.
        /// </param>
        public PredefinedParameterPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Only a bool in args[0] counts; null args, empty args or any other first entry leave
            // the flag false.
            if (args != null && args.Length != 0 && args[0] is bool)
            {
                _isLteA = (bool)args[0];
            }
            _radioDevice = (LteLinkType)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType")).Value;
            _predefPrachFormat = _dataDictionary.SafeGet<IEnumParameter>("PredefPRACHFormat");
            _measureInterval = _dataDictionary.SafeGet <IIntParameter>("LTEPowerMeasureInterval");
            _duplexmode = (LteDuplexDivisionMode)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode")).Value;
            _presetToStandard = (LteBWType)(_dataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState")).Value;
            _nbiotSubCarrSpacingParameter = _dataDictionary.SafeGet<IEnumParameter>("NbIotSubCarrierSpacing");
            
            // The keys must exist before the enable rules below run, and InitiatePredefinedPanel
            // depends on _isLteA and the values read above.
            InitiatePredefinedPanel();

            // In TDD this block is skipped, so neither the analysis slot key nor the NB-IoT key
            // has its enabled state set here.
            if (_duplexmode == LteDuplexDivisionMode.Fdd)
            {
                if (_presetToStandard == LteBWType.LteNbIot)
                {
                    _nbIotSubcarrSpacingKeyInfo.Enabled = true;
                    _analysisSlotKeyInfo.Enabled = false;
                }
                else
                {
                    _nbIotSubcarrSpacingKeyInfo.Enabled = false;
                    _analysisSlotKeyInfo.Enabled = true;
                }
            }
            // PRACH format is disabled for uplink, and for NB-IoT when the spacing is
            // SubCarrierSpacing15. For example, a downlink NB-IoT setup with SubCarrierSpacing3_75
            // leaves it enabled.
            if (_radioDevice == LteLinkType.Uplink)
            {
                _predefPrachFormatKeyInfo.Enabled = false;
            }
            else if (_presetToStandard == LteBWType.LteNbIot && (NBIoTSubCarrierSpacingMode)_nbiotSubCarrSpacingParameter.Value == NBIoTSubCarrierSpacingMode.SubCarrierSpacing15)
            {
                _predefPrachFormatKeyInfo.Enabled = false;
            }
            else
            {
                _predefPrachFormatKeyInfo.Enabled = true;
            }

            // Measure interval is editable only while the predefined PRACH format is Off.
            PRACHPreambleFormat predefPrachformat = (PRACHPreambleFormat)_predefPrachFormat.Value;
            if (predefPrachformat == PRACHPreambleFormat.Off)
            {
                _measIntervalKeyInfo.Enabled = true;
            }
            else
            {
                _measIntervalKeyInfo.Enabled = false;
            }
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Keeps the PRACH key's enabled state in step with the subcarrier spacing;
            // DisconnectEvents removes the same handler from the same parameter.
            _nbiotSubCarrSpacingParameter.AfterValueChanged += OnSubCarrChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _nbiotSubCarrSpacingParameter.AfterValueChanged -= OnSubCarrChanged;
        }

        /// <summary>
        /// Repeats the NB-IoT part of the constructor's PRACH rule, using the preset standard saved
        /// at construction rather than a fresh read.
        /// </summary>
        private void OnSubCarrChanged(object sender, EventArgs e)
        {
            if (_presetToStandard == LteBWType.LteNbIot && (NBIoTSubCarrierSpacingMode)_nbiotSubCarrSpacingParameter.Value == NBIoTSubCarrierSpacingMode.SubCarrierSpacing15)
            {
                _predefPrachFormatKeyInfo.Enabled = false;
            }
            else
            {
                _predefPrachFormatKeyInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Adds the keys in this order: analysis slot, measure interval, CP length and PRACH
        /// format, then reference config for LTE-A and subcarrier spacing for FDD. Most help
        /// contexts run in a sequence. For example, non-LTE-A FDD gives the panel 40726 and the
        /// four keys 40727 to 40730, while non-LTE-A TDD gives 40456 and 40457 to 40460.
        /// </summary>
        private void InitiatePredefinedPanel()
        {
            // ResourceMgr builds a new ResourceManager on every read, so it is read once here and
            // reused for all labels and menu members.
            ResourceManager resourceMgr = ResourceMgr;
            if (_isLteA)
            {
                HelpContext = 940456; 
            }
            else
            {
                HelpContext = _duplexmode == LteDuplexDivisionMode.Tdd ? 40456 : 40726;
            }
            this._analysisSlotKeyInfo.ButtonStyle = OneOfNBranchStyle.TypicalStyle;
            this._analysisSlotKeyInfo.Param = _dataDictionary.SafeGet<IEnumParameter>("AnalysisSlot");
            this._analysisSlotKeyInfo.MenuTitle = ResString(resourceMgr, "AnalysisSlot");
            this._analysisSlotKeyInfo.LabelText1 = this._analysisSlotKeyInfo.MenuTitle;
            // The branch opens a generic one-of-N menu panel that receives this key as its only
            // argument.
            this._analysisSlotKeyInfo.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[1]
            {
        this._analysisSlotKeyInfo
            });
            // Reads the duplex mode again from the dictionary, overwriting the constructor's value
            // just before the TDD/FDD choice.
            _duplexmode = (LteDuplexDivisionMode)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode")).Value;
            if (_duplexmode == LteDuplexDivisionMode.Tdd)
            {
                // The TDD slot names use DwPTS1 and UpPTS1 where FDD uses S2 and S3. Both modes
                // pass 20 names and 20 values as parallel arrays, and the value arrays are the
                // same.
                base.AddOneOfNMembers(typeof(TddLteAnalysisSlotSelection), new string[] {
          "S0",
          "S1",
          "DwPTS1",
          "UpPTS1",
          "S4",
          "S5",
          "S6",
          "S7",
          "S8",
          "S9",
          "S10",
          "S11",
          "S12",
          "S13",
          "S14",
          "S15",
          "S16",
          "S17",
          "S18",
          "S19"
        }, new int[20]
        {
          (int) sbyte.MaxValue,
          128,
          129,
          130,
          131,
          132,
          133,
          134,
          135,
          136,
          137,
          138,
          139,
          140,
          141,
          142,
          143,
          144,
          145,
          146
        }, this._analysisSlotKeyInfo, resourceMgr);
            }
            else
            {
                base.AddOneOfNMembers(typeof(FddLteAnalysisSlotSelection), new string[] {
          "S0",
          "S1",
          "S2",
          "S3",
          "S4",
          "S5",
          "S6",
          "S7",
          "S8",
          "S9",
          "S10",
          "S11",
          "S12",
          "S13",
          "S14",
          "S15",
          "S16",
          "S17",
          "S18",
          "S19"
        }, new int[20]
        {
          (int) sbyte.MaxValue,
          128,
          129,
          130,
          131,
          132,
          133,
          134,
          135,
          136,
          137,
          138,
          139,
          140,
          141,
          142,
          143,
          144,
          145,
          146
        }, this._analysisSlotKeyInfo, resourceMgr);
            }
            if (_isLteA)
            {
                if (_duplexmode == LteDuplexDivisionMode.Tdd)
                {
                    this._analysisSlotKeyInfo.HelpContext = 940457;
                }
                else
                {
                    this._analysisSlotKeyInfo.HelpContext = 940727;
                }
            }
            else if (_duplexmode == LteDuplexDivisionMode.Tdd)
            {
                this._analysisSlotKeyInfo.HelpContext = 40457;
            }
            else
            {
                this._analysisSlotKeyInfo.HelpContext = 40727;
            }

            this.Add((ISoftKeyInfo)this._analysisSlotKeyInfo);

            this._measIntervalKeyInfo.ButtonStyle = ActiveFunctionStyle.TypicalStyle;
            this._measIntervalKeyInfo.LabelText1 = SoftpanelResources.Methods.MeasInterval();
            if (_isLteA)
            {
                if (_duplexmode == LteDuplexDivisionMode.Tdd)
                {
                    this._measIntervalKeyInfo.HelpContext = 940458;
                }
                else
                {
                    this._measIntervalKeyInfo.HelpContext = 940728;
                }
            }
            else if (_duplexmode == LteDuplexDivisionMode.Tdd)
            {
                this._measIntervalKeyInfo.HelpContext = 40458;
            }
            else
            {
                this._measIntervalKeyInfo.HelpContext = 40728;
            }
            // The constructor fetched this parameter as IIntParameter; here the same key binds it
            // through its numeric interface as the active function.
            this._measIntervalKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("LTEPowerMeasureInterval");
            this.Add((ISoftKeyInfo)this._measIntervalKeyInfo);

            this._cpLengthKeyInfo.ButtonStyle = OneOfNBranchStyle.TypicalStyle;
            this._cpLengthKeyInfo.Param = _dataDictionary.SafeGet<IEnumParameter>("PredefCpLengthMode");
            this._cpLengthKeyInfo.MenuTitle = ResString(resourceMgr, "PreCPLength");
            this._cpLengthKeyInfo.LabelText1 = this._cpLengthKeyInfo.MenuTitle;
            this._cpLengthKeyInfo.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[1]
            {
        this._cpLengthKeyInfo
            });
            // The predefined CP length mode offers two members, Normal and Extended.
            base.AddOneOfNMembers(typeof(PreCpLengthMode), new string[2]
            {
        "Normal",
        "Extended"
            }, new int[2], this._cpLengthKeyInfo, resourceMgr);

            if (_isLteA)
            {
                if (_duplexmode == LteDuplexDivisionMode.Tdd)
                {
                    this._cpLengthKeyInfo.HelpContext = 940459;
                }
                else
                {
                    this._cpLengthKeyInfo.HelpContext = 940729;
                }
                
            }
            else if (_duplexmode == LteDuplexDivisionMode.Tdd)
            {
                this._cpLengthKeyInfo.HelpContext = 40459;
            }
            else
            {
                this._cpLengthKeyInfo.HelpContext = 40729;
            }
            
            this.Add((ISoftKeyInfo)this._cpLengthKeyInfo);

            // Uses the popup style, unlike the analysis slot and CP length keys, which use the
            // typical branch style.
            this._predefPrachFormatKeyInfo.ButtonStyle = OneOfNBranchStyle.PopupStyle;
            this._predefPrachFormatKeyInfo.Param = _dataDictionary.SafeGet<IEnumParameter>("PredefPRACHFormat");
            this._predefPrachFormatKeyInfo.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[1]
            {
        this._predefPrachFormatKeyInfo
            });
            if (_isLteA)
            {
                if (_duplexmode == LteDuplexDivisionMode.Tdd)
                {
                    this._predefPrachFormatKeyInfo.HelpContext = 940460;
                }
                else
                {
                    // LTE-A FDD uses 53026, outside the sequence followed by the other LTE-A
                    // contexts.
                    this._predefPrachFormatKeyInfo.HelpContext = 53026;
                }
                
            }
            else if (_duplexmode == LteDuplexDivisionMode.Tdd)
            {
                this._predefPrachFormatKeyInfo.HelpContext = 40460;
            }
            else
            {
                this._predefPrachFormatKeyInfo.HelpContext = 40730;
            }
            

            // NB-IoT offers three formats (Off, P0, P1) under a two-line NPRACH label. Otherwise
            // TDD offers eight formats including SRS and DSRS, and FDD offers six including SRS.
            if (_presetToStandard == LteBWType.LteNbIot)
            {
                this._predefPrachFormatKeyInfo.MenuTitle = ResString(resourceMgr, "NPRACHFormat");
                this._predefPrachFormatKeyInfo.LabelText1 = ResString(resourceMgr, "Measure");
                this._predefPrachFormatKeyInfo.LabelText2 = ResString(resourceMgr, "NPRACH");
                base.AddOneOfNMembers(typeof(PRACHPreambleFormat), new string[3]
                {
          "Off",
          "P0",
          "P1"
                }, new int[3], this._predefPrachFormatKeyInfo, resourceMgr);
            }
            else
            {
                this._predefPrachFormatKeyInfo.MenuTitle = ResString(resourceMgr, "PRACHFormat");
                this._predefPrachFormatKeyInfo.LabelText1 = ResString(resourceMgr, "MeasurePRACH");
                this._predefPrachFormatKeyInfo.LabelText2 = this._predefPrachFormatKeyInfo.MenuTitle;
                if (_duplexmode == LteDuplexDivisionMode.Tdd)
                {
                    base.AddOneOfNMembers(typeof(PRACHPreambleFormat), new string[8]
                    {
                      "Off",
                      "P0",
                      "P1",
                      "P2",
                      "P3",
                      "P4",
                      "SRS",
                      "DSRS"
                    }, new int[8]
                    {
                      (int) sbyte.MaxValue,
                      128,
                      129,
                      130,
                      131,
                      132,
                      133,
                      134
                    }, this._predefPrachFormatKeyInfo, resourceMgr);
                }
                else
                {
                    base.AddOneOfNMembers(typeof(PRACHPreambleFormat), new string[6]
                    {
                      "Off",
                      "P0",
                      "P1",
                      "P2",
                      "P3",
                      "SRS"
                    }, new int[6]
                    {
                      (int) sbyte.MaxValue,
                      128,
                      129,
                      130,
                      131,
                      132
                    }, this._predefPrachFormatKeyInfo, resourceMgr);
                }
            }

            this.Add((ISoftKeyInfo)this._predefPrachFormatKeyInfo);
            if (_isLteA)
            {
                _relativeComponentCarrier = _dataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier");
                // The reference-config popup is created through the shared LTE helper, bound to
                // TddConfigRelativeToComponentCarrier and given help context 53005.
                _relativeCCKeyInfo = LteSoftPanelInfoExtend.AddEnumMenuKey(this, OneOfNBranchStyle.PopupStyle, "Reference\r\nConfig", _relativeComponentCarrier, "Ref Config", -1, null);
                _relativeCCKeyInfo.HelpContext = 53005;
            }

            if (_duplexmode == LteDuplexDivisionMode.Fdd)
            {
                // The rotary key offers the SubCarrierSpacing15 and SubCarrierSpacing3_75 members
                // bound to NbIotSubCarrierSpacing; the constructor and OnSubCarrChanged test
                // against the first of these.
                _nbIotSubcarrSpacingKeyInfo = this.AddRotaryKey(RotaryStyle.Typical, SoftpanelResources.Methods.NbIoTSubCarrSpacing_Legacy());
                _nbIotSubcarrSpacingKeyInfo.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("NbIotSubCarrierSpacing");
                _nbIotSubcarrSpacingKeyInfo.HelpContext = -1;
                _nbIotSubcarrSpacingKeyInfo.AddElement(SoftpanelResources.Methods.S15K(), NBIoTSubCarrierSpacingMode.SubCarrierSpacing15);
                _nbIotSubcarrSpacingKeyInfo.AddElement(SoftpanelResources.Methods.S3K75(), NBIoTSubCarrierSpacingMode.SubCarrierSpacing3_75);
            }
        }

        /// <summary>
        /// Returns a new manager for the LTE measurement resources, found in the assembly that
        /// defines LteResources, on every read.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(
                    "Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources", typeof(Measurements.Lte.LteResources).Assembly);
            }
        }
    }
}
