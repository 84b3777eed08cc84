/*
 * Builds the measurement-setup soft-key panel for the mobile-station code-domain measurement and
 * keeps several keys in step with the settings they depend on. The constructor looks up six
 * parameters from the data dictionary and registers change handlers for four of them. It then
 * builds the keys once in AddKeys and sets an ActiveContext delegate that replays all four
 * handlers. The sync type read while the keys are built decides which keys exist: PRACH adds a
 * preamble-signature key, and any other type adds a slot-format key. SetHelpIds reads the same
 * value, so it touches only the key that was created. The handlers write to key fields, so they
 * rely on AddKeys having run.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    #region Using Directives
    using System;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.PlatformDatabase;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    using SA = Agilent.SA.Measurements.WcdmaEnums;

    using Keysight.SA.Data;
    #endregion

    /// <summary>
    /// Key fields such as m_keySyncType, m_keySlotFormat and m_keyUplinkDpchConfig are not declared
    /// in this class and come through MeasSetupPanelInfo.
    /// </summary>
    class MeasSetupMsPanelInfo : MeasSetupPanelInfo
    {
        #region Private data
        /// <summary>
        /// Read at build time to choose which keys to create, and on change to refresh the
        /// sync-type key text and the DPCH config key's enabled state.
        /// </summary>
        protected IEnumParameter _syncType;
        /// <summary>
        /// Gates whether the uplink DPCH config key is enabled.
        /// </summary>
        protected IBooleanParameter _hsdpsEnable;

        protected IEnumParameter _uplinkDpch;
        protected IEnumParameter _symbolBoundary;
        protected IBooleanParameter _preambleSigAuto; // Preamble signature
        /// <summary>
        /// Manual preamble signature value; its key shows it only while _preambleSigAuto is false.
        /// </summary>
        protected IIntParameter _preambleSig;
        #endregion
        #region Constructor
        public MeasSetupMsPanelInfo(IDataDictionary data, MeasurementViewContainer measView)
            : base( data, measView )
        {
            _hsdpsEnable = _dataDictionary.SafeGet<IBooleanParameter>("Hsdpa Enable") as IBooleanParameter;
            _syncType = data.SafeGet<IEnumParameter>(NameStrings.SyncTypeMs) as IEnumParameter;
            _uplinkDpch = data.SafeGet<IEnumParameter>(NameStrings.ULDpchConfig) as IEnumParameter;
            _symbolBoundary = _dataDictionary.SafeGet<IEnumParameter>("Symbol Boundary MS") as IEnumParameter;
            _preambleSigAuto = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.PrachPreambleSignatureAuto) as IBooleanParameter;
            _preambleSig = _dataDictionary.SafeGet<IIntParameter>(NameStrings.PrachPreambleSignature) as IIntParameter;
            // Each handler is attached to its parameter's AfterValueChanged event; the same four
            // handlers are also run together by ActiveContext below.
            AddEventInfo(_syncType, OnSyncTypeChanged, "AfterValueChanged", true);

            AddEventInfo(_uplinkDpch, OnUplinkDpchChanged, "AfterValueChanged", true);
            AddEventInfo(_preambleSigAuto, OnPreambleSigAutoChanged, "AfterValueChanged", true);
            AddEventInfo(_hsdpsEnable, OnHsdpEnableChanged, "AfterValueChanged", true);
            // AddKeys must come after the lookups above, since it reads _syncType to choose keys
            // and binds keys to _preambleSigAuto, _preambleSig, _uplinkDpch and _symbolBoundary.
            AddKeys();

            // Order matters for m_keyUplinkDpchConfig.Enabled: OnSyncTypeChanged may set it, but
            // OnUplinkDpchChanged and OnHsdpEnableChanged run afterwards and overwrite it from
            // HSDPA Enable alone. For example, with PRACH sync and HSDPA on, the first handler
            // disables the key and the second enables it again, so it ends up enabled.
            ActiveContext = delegate( Object sender, System.EventArgs e )
            {
                OnSyncTypeChanged( sender, e );
                OnUplinkDpchChanged(sender, e);
                OnPreambleSigAutoChanged( sender, e );
                OnHsdpEnableChanged(sender, e);
            };
        }
        #endregion

        /// <summary>
        /// Enables the uplink DPCH config key when HSDPA Enable is true. Otherwise it disables the
        /// key and sets its supplemental text to match the Config 1 menu entry.
        /// </summary>
        private void OnHsdpEnableChanged(object sender, System.EventArgs e)
        {
            if (((IParameter<Boolean>)(_hsdpsEnable)).Value)
            {
                m_keyUplinkDpchConfig.Enabled = true;
            }
            else
            {
                m_keyUplinkDpchConfig.SupplementalText = "1 (no E-DPCH)";
                m_keyUplinkDpchConfig.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same rule as OnHsdpEnableChanged and reads only HSDPA Enable, not
        /// _uplinkDpch, so a configuration change just re-evaluates the HSDPA gate.
        /// </summary>
        private void OnUplinkDpchChanged(object sender, System.EventArgs e)
        {
            if (((IParameter<Boolean>)(_hsdpsEnable)).Value)
            {
                m_keyUplinkDpchConfig.Enabled = true;
            }
            else
            {
                m_keyUplinkDpchConfig.SupplementalText = "1 (no E-DPCH)";
                m_keyUplinkDpchConfig.Enabled = false;
                
           }
        }

        /// <summary>
        /// Shows "---" on the preamble-signature key while Auto is on, otherwise the current manual
        /// value.
        /// </summary>
        private void OnPreambleSigAutoChanged( object sender, System.EventArgs e )
        {
            // m_keyPreambleSig exists only when the panel was built with PRACH sync type, so for
            // other sync types this handler does nothing, including when ActiveContext runs it.
            if (m_keyPreambleSig == null)
            {
                return;
            }
            if (((IParameter<Boolean>)(_preambleSigAuto)).Value)
            {
                m_keyPreambleSig.DataText = "---";
            }
            else
            {
                // Get the actual dataText here, since regular active function keys just
                // show "Auto" for the datatext when it is in "Auto".
                int iData = ((IParameter<Int32>)(_dataDictionary.SafeGet<IIntParameter>( NameStrings.PrachPreambleSignature ))).Value;
                // The value is fetched again from the dictionary by name; it is the same parameter
                // held in _preambleSig.
                m_keyPreambleSig.DataText = iData.ToString();
            }
        }

        /// <summary>
        /// Sets the sync-type key's two supplemental text lines from the selected sync type and
        /// updates the DPCH config key. DPCCH and E-DPCCH enable that key only when HSDPA Enable is
        /// true, and PRACH disables it. These paths leave the DPCH key's supplemental text
        /// unchanged.
        /// </summary>
        private void OnSyncTypeChanged( object sender, System.EventArgs e )
        {
            switch ((DemodSyncTypeMs)((IDataObject)_syncType).Value)
            {
               
                default:
                    // Should never happen but code complains about missing case
                    break;
                case DemodSyncTypeMs.Dpcch:
                    m_keySyncType.SupplementalText = "DPCCH";
                    m_keySyncType.SupplementalText2 = "";
                    
                            if (((IParameter<Boolean>)(_hsdpsEnable)).Value)
                            {
                                m_keyUplinkDpchConfig.Enabled = true;
                            }
                            else
                            {
                                m_keyUplinkDpchConfig.Enabled = false;

                            }
                    
                    break;
                // PRACH disables the DPCH config key regardless of HSDPA Enable, but a later HSDPA
                // or DPCH change, or activation, can enable it again.
                case DemodSyncTypeMs.Prach:
                    m_keySyncType.SupplementalText = "PRACH";
                    m_keySyncType.SupplementalText2 = "Message";                
                    m_keyUplinkDpchConfig.Enabled = false;
                    break;
                case DemodSyncTypeMs.Edpcch:
                    m_keySyncType.SupplementalText = "E-DPCCH";
                    m_keySyncType.SupplementalText2 = "C8(1):I";

                            if (((IParameter<Boolean>)(_hsdpsEnable)).Value)
                            {
                                m_keyUplinkDpchConfig.Enabled = true;
                            }
                            else
                            {
                                m_keyUplinkDpchConfig.Enabled = false;

                            }

                    break;
            }
        }

        /// <summary>
        /// Builds the panel's keys once, in this sequence. Whether the preamble-signature key or
        /// the slot-format key is created is chosen here from the sync type at build time, so that
        /// choice does not follow later sync-type changes.
        /// </summary>
        private void AddKeys()
        {
            AddMeasType();
            AddSymbolRate();
            AddCodeNumber();
            // Rotary key offering I, Q and combined I/Q, bound to the IqBranch enum parameter.
            m_keyIqBranch = GetRotaryKey("m_keyIqBranch", RotaryStyle.TripletLabelStyle, "I/Q Branch", null, null);
            m_keyIqBranch.AddElement(
                "I",
                Agilent.SA.Measurements.WcdmaEnums.DemodIqBranchType.I );
            m_keyIqBranch.AddElement(
                "Q",
                Agilent.SA.Measurements.WcdmaEnums.DemodIqBranchType.Q );
            m_keyIqBranch.AddElement(
                "IQC",
                Agilent.SA.Measurements.WcdmaEnums.DemodIqBranchType.IqCombined );
            m_keyIqBranch.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>( NameStrings.IqBranch ) as IEnumParameter;
            m_keyIqBranch.HelpContext = 16601;
            Add(m_keyIqBranch);
            AddMeasInterval();
            AddMeasOffset();               
            AddSyncType();
            // Pressing the sync-type key branches to the CdpSyncTypeMsPanelInfo panel.
            m_keySyncType.BranchContext = new SoftPanelActivationInfo(typeof(CdpSyncTypeMsPanelInfo));
                       
            // PRACH gets the preamble-signature key and every other sync type gets the slot-format
            // key; SetHelpIds and OnPreambleSigAutoChanged depend on this choice.
            if ((DemodSyncTypeMs)((IDataObject)_syncType).Value == DemodSyncTypeMs.Prach)
            {
                // Binary Auto/Man active-function key: _preambleSigAuto selects the mode and
                // _preambleSig holds the manual value, whose displayed text
                // OnPreambleSigAutoChanged manages.
                m_keyPreambleSig = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_keyPreambleSig);
                m_keyPreambleSig.Name = "m_keyPreambleSig"; // Not localizable
                m_keyPreambleSig.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryRight;
                m_keyPreambleSig.LabelText1 = "Preamble Sig";
                m_keyPreambleSig.BinaryLeftText = "Auto";
                m_keyPreambleSig.BinaryRightText = "Man";
                m_keyPreambleSig.SelectedBooleanParameter = _preambleSigAuto;
                m_keyPreambleSig.SelectedDataParameter = _preambleSig;

                Add(m_keyPreambleSig);
            }
            else
            {
                // Slot format only applies to E-DPDCH
                IEnumParameter slotFormatParameter = _dataDictionary.SafeGet<IEnumParameter>( NameStrings.SlotFormat ) as IEnumParameter;
                // Slot-format key with an auto-expanding menu of Auto and SF0 through SF5; the key
                // and the menu share the SlotFormat parameter as their state.
                m_keySlotFormat = GetOneOfNBranchKey("m_keySlotFormat", OneOfNBranchStyle.TripletLabelStyle, "Slot Format", null, null);
                m_keySlotFormat.SelectedEnumParameter = slotFormatParameter;
                Add( m_keySlotFormat );
                OneOfNMenuInfo keySubMenuSlotFormat = new OneOfNMenuInfo { HelpContext = 16610, Title = "Slot Format", StateObject = slotFormatParameter };
                keySubMenuSlotFormat.Add( SlotFormatType.Automatic, "Auto" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf0, "SF0" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf1, "SF1" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf2, "SF2" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf3, "SF3" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf4, "SF4" );
                keySubMenuSlotFormat.Add( SlotFormatType.Sf5, "SF5" );
                m_keySlotFormat.OneOfNMenuInfo = keySubMenuSlotFormat;
                m_keySlotFormat.AutoExpandOneOfNMenu = true;
            }
            // The scramble code is edited as a hex string: the key shows the "Scramble Code Hex"
            // parameter, and its click opens a hex input panel for that parameter.
            m_keyScrambleCode = GetActiveFunctionKey( "m_keyScrambleCode", ActiveFunctionStyle.Default, "Scramble Code", null, null, null );
            m_keyScrambleCode.SelectedDataParameter = _dataDictionary.SafeGet<IStringParameter>( "Scramble Code Hex" ) as IStringParameter;
            m_keyScrambleCode.Click = delegate
            {
                // If the parent control is not a SoftPanelContainer, the click does nothing.
                SoftPanelContainer softPanel = ParentControl as SoftPanelContainer;
                if (null != softPanel)
                {
                    softPanel.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo),_dataDictionary, _measView, "Scramble Code Hex", "Scramble Code",-1,6));

                }
            };
            Add( m_keyScrambleCode );
                        
            // m_keyUplinkDpchConfig must be set after this call, since the next lines attach its
            // menu and the handlers above change its state.
            AddUplickDpchConfig();

            // Four DPCH configurations bound to _uplinkDpch; the two Config 2 entries differ only
            // in their second text line.
            OneOfNMenuInfo keySubMenu = new OneOfNMenuInfo { HelpContext = 16684, Title = "DPCH Config", StateObject = _uplinkDpch };
            keySubMenu.Add(UplinkDpchConfigType.Config1, "Config 1", "(no E-DPCH)");
            keySubMenu.Add(UplinkDpchConfigType.Config2WithDpdch, "Config 2", "(w/ DPDCH)");
            keySubMenu.Add(UplinkDpchConfigType.Config2NoDpdch, "Config 2", "(w/o DPDCH)");
            keySubMenu.Add(UplinkDpchConfigType.Config3, "Config 3", "(no DPDCH)");
           
            m_keyUplinkDpchConfig.OneOfNMenuInfo = keySubMenu;
            m_keyUplinkDpchConfig.AutoExpandOneOfNMenu = true;

            // The symbol boundary, capture interval and symbol analysis keys each branch to their
            // own panel; symbol analysis opens SymbolAnalysisMsPanelInfo.
            AddSymbolBoundary();
            m_keySymbolBoundary.SelectedEnumParameter = _symbolBoundary;
            m_keySymbolBoundary.BranchContext = new SoftPanelActivationInfo(typeof(CdpSymbolBoundaryMsPanelInfo), new object[] { null });
            AddCaptureInterval();
            m_keyCaptureInterval.BranchContext = new SoftPanelActivationInfo(typeof(CaptureIntervalPanelInfo));
            AddSymbolAnalysis();
            m_keySymbolAnalysis.BranchContext = new SoftPanelActivationInfo(typeof(SymbolAnalysisMsPanelInfo));
            AddBlankKey();
            AddSyncStartSlt();
            AddSpectrum();
            AddMeasPreset();
            AddAdvanced();
            // Help IDs are set last because they need the keys created above.
            SetHelpIds();
        }

        /// <summary>
        /// Sets help contexts from the same sync type that AddKeys read. The PRACH case touches
        /// m_keyPreambleSig and the other cases touch m_keySlotFormat, which in each case is the
        /// key that was created. DPCCH and E-DPCCH assign identical IDs.
        /// </summary>
        private void SetHelpIds()
        {
            switch ((DemodSyncTypeMs)((IDataObject)_syncType).Value)
            {
                default:
                    // Should never happen but code complains about missing case
                    break;
                case DemodSyncTypeMs.Dpcch:
                    m_keySyncType.HelpContext = 16606;
                    m_keySlotFormat.HelpContext = 16610;
                    m_keyScrambleCode.HelpContext = 16613;
                    m_keySymbolBoundary.HelpContext = 16622;
                    m_keyCaptureInterval.HelpContext = 16673;
                    break;
                case DemodSyncTypeMs.Prach:
                    m_keySyncType.HelpContext = 16606;
                    m_keyPreambleSig.HelpContext = 16611;                   
                    m_keyScrambleCode.HelpContext = 16613;
                    m_keySymbolBoundary.HelpContext = 16622;
                    m_keyCaptureInterval.HelpContext = 16673;
                    break;
                case DemodSyncTypeMs.Edpcch:
                    m_keySyncType.HelpContext = 16606;
                    m_keySlotFormat.HelpContext = 16610;
                    m_keyScrambleCode.HelpContext = 16613;
                    m_keySymbolBoundary.HelpContext = 16622;
                    m_keyCaptureInterval.HelpContext = 16673;
                    break;
            }
        }

    }
}
