/*
 * Provides two panels for the downlink CRS antenna-port settings of the selected component
 * carrier. TxAntennaPanel binds five keys to per-carrier parameters and dims the detect-threshold
 * and PSS/SSS-port keys when the port count is one. It also shows the current analysis port as a
 * readback and branches to TxAntennaPortPanelInfo. On a carrier change it rebinds every key and
 * moves its port-count listener to the new carrier's parameter. TxAntennaPortPanelInfo offers Auto
 * plus four port choices bound as a one-of-N list to the antenna-port enum, and enables only the
 * ports the configured count allows. On activation TxAntennaPanel returns to the previous panel
 * for UL; TxAntennaPortPanelInfo sets the Auto key's state from a boolean.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using LTE = Agilent.SA.Measurements.Lte;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	class TxAntennaPanel : SoftPanelInfo
    {
        #region Fields
        IOneOfNMenuSoftKeyInfo _NumTXAntenna;
        IAutoOneOfNSoftKeyInfo _TXAntennaPort;
        IActiveFunctionSoftKeyInfo _AntDetectThreshold;
        IOneOfNMenuSoftKeyInfo _SSAntennaPort;
        IRotarySoftKeyInfo _IncludeInactveAntPath;
        /// <summary>
        /// Selected-carrier enum; its int value indexes LteAdvParamSet to find the per-carrier
        /// dictionary.
        /// </summary>
        IEnumParameter _SelectedCC;
        /// <summary>
        /// Per-carrier dictionary that all key bindings and the readback use; it is swapped on a
        /// carrier change.
        /// </summary>
        IDataDictionary _dataDictionaryCC;
        #endregion
        #region Constructor

        public TxAntennaPanel(IDataDictionary data) : base(data)
        {
            // SelectedCC
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            // Number of TX
            _NumTXAntenna = SoftKeyInfoFactory.CreateInstance(_NumTXAntenna);
            _NumTXAntenna.ButtonStyle = OneOfNBranchStyle.Menu;
            _NumTXAntenna.LabelText1 = LTE.LteResources.NumberOf;
            _NumTXAntenna.LabelText2 = LTE.LteResources.CrsPorts;
            // The port-count listener is attached to this exact parameter object, so rebinding it
            // must also move the handler.
            _NumTXAntenna.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            _NumTXAntenna.MenuTitle = LTE.LteResources.NumCrsPorts;
            // Only three port counts are offered: 1, 2 and 4.
            _NumTXAntenna.Add(LTE.LteNumTxAntenna.Antenna1, 930754);
            _NumTXAntenna.Add(LTE.LteNumTxAntenna.Antenna2, 930755);
            _NumTXAntenna.Add(LTE.LteNumTxAntenna.Antenna4, 930756);
            _NumTXAntenna.HelpContext = 929092;
            this.Add(_NumTXAntenna);

            // Analysis Port
            _TXAntennaPort = SoftKeyInfoFactory.CreateInstance(_TXAntennaPort);
            _TXAntennaPort.LabelText1 = LTE.LteResources.RefCrsPort;
            // The boolean parameter drives the Auto state of the key, and pressing the key
            // branches to the port-choice panel.
            _TXAntennaPort.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal");
            _TXAntennaPort.BranchContext = new SoftPanelActivationInfo(typeof(TxAntennaPortPanelInfo));
            _TXAntennaPort.HelpContext = 929093;
            this.Add(_TXAntennaPort);
            
            // Antenna Detect Threshold
            _AntDetectThreshold = SoftKeyInfoFactory.CreateInstance(_AntDetectThreshold);
            _AntDetectThreshold.ButtonStyle = ActiveFunctionStyle.ActiveNotSelectable;
            _AntDetectThreshold.LabelText1 = LTE.LteResources.AntennaDetect;
            _AntDetectThreshold.LabelText2 = LTE.LteResources.Threshold;
            _AntDetectThreshold.SelectedDataParameter = _dataDictionaryCC.SafeGet<IRelativeAmplitudeParameter>("DemodLTEAntDetThresh");
            _AntDetectThreshold.HelpContext = 930757;
            // User-enabled; whether the key is dimmed is set separately through Enabled in
            // AdjustButtonsEnabled.
            _AntDetectThreshold.UserEnabled = true;

            this.Add(_AntDetectThreshold);

            // Sync Signal Antenna Port
            _SSAntennaPort = SoftKeyInfoFactory.CreateInstance(_SSAntennaPort);
            _SSAntennaPort.ButtonStyle = OneOfNBranchStyle.Button;
            _SSAntennaPort.LabelText1 = LTE.LteResources.PssSssAnt;
            _SSAntennaPort.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTESyncSigAntennaPort");
            _SSAntennaPort.MenuTitle = LTE.LteResources.PssSssAnt;
            _SSAntennaPort.UserEnabled = true;
            _SSAntennaPort.Add(LTE.LteSyncSigAntennaPort.Antenna1, 940751);
            _SSAntennaPort.Add(LTE.LteSyncSigAntennaPort.Antenna2, 940752);
            _SSAntennaPort.Add(LTE.LteSyncSigAntennaPort.Antenna3, 940753);
            _SSAntennaPort.Add(LTE.LteSyncSigAntennaPort.Antenna4, 940754);
            _SSAntennaPort.Add(LTE.LteSyncSigAntennaPort.Antenna5, 940755);
            _SSAntennaPort.HelpContext = 940750;

            this.Add(_SSAntennaPort);

            // Include/Exclude Inactive Antenna/Path
            _IncludeInactveAntPath = SoftKeyInfoFactory.CreateInstance(_IncludeInactveAntPath);
            _IncludeInactveAntPath.ButtonStyle = RotaryStyle.Rotary;
            _IncludeInactveAntPath.LabelText1 = LTE.LteResources.Inactive;
            _IncludeInactveAntPath.LabelText2 = LTE.LteResources.AntennaPath;
            _IncludeInactveAntPath.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("InactiveAntPathInclude");
            // Reuses the include/exclude member list defined on ChanProfileSetupPanel.
            _IncludeInactveAntPath.AddElement(ChanProfileSetupPanel.LteIncludeEnums);
            _IncludeInactveAntPath.HelpContext = 929083;

            this.Add(_IncludeInactveAntPath);

            this.Title = LTE.LteResources.CrsPorts;
            this.HelpContext = 930753;
            this.ActiveContext = new EventHandler(OnActiveContext);

            // Runs once here so the dimming and the port readback match the initial values before
            // the panel is first shown.
            AdjustButtonsEnabled();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Attached to whatever object Param holds at connect time.
            _NumTXAntenna.Param.AfterValueChanged += NumTXAntennaParam_ValueChanged;
            // Selection of CC changed
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // This must detach from the same parameter object that the handler is attached to.
            // When Param is rebound in between, UpdatePanelContextParams moves the handler along.
            _NumTXAntenna.Param.AfterValueChanged -= NumTXAntennaParam_ValueChanged;
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        void OnActiveContext(object sender, EventArgs e)
        {
            // If link is UL, we should bounce
            if ((LteLinkType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.UL)
            {
                // Leaves this panel on activation when the carrier's link is UL.
                Previous();
            }
        }

        /// <summary>
        /// Sets the dimming from the current port count, then refreshes the analysis-port readback.
        /// In this file it runs from the constructor, on a port-count change and on a carrier
        /// change, not on a change of the port itself.
        /// </summary>
        private void AdjustButtonsEnabled()
        {
            // For example, a port count of 1 dims both keys, while 2 or 4 enables both.
            if ((LTE.LteNumTxAntenna)_NumTXAntenna.Param.Value == LTE.LteNumTxAntenna.Antenna1)
            {
                _AntDetectThreshold.Enabled = false;
                _SSAntennaPort.Enabled = false;
            }
            else
            {
                _AntDetectThreshold.Enabled = true;
                _SSAntennaPort.Enabled = true;
            }

            IEnumParameter enumAntPort = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEAntennaPort");
            // The readback is the display name of the enum member that matches the port value
            // currently selected.
            _TXAntennaPort.Readback1 = enumAntPort.Members[(LTE.LteAntennaPort)enumAntPort.Value].DisplayName;
        }

        void NumTXAntennaParam_ValueChanged(object sender, EventArgs e)
        {
            AdjustButtonsEnabled();
        }
        
        void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The sender is _SelectedCC, the only parameter this handler is attached to.
            IEnumParameter param = sender as IEnumParameter;
            int carrier = (int)param.Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[carrier]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            // Detaches from the old carrier's parameter before Param is replaced, so later count
            // changes on that carrier no longer reach this panel.
            _NumTXAntenna.Param.AfterValueChanged -= NumTXAntennaParam_ValueChanged;
            _NumTXAntenna.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            // Attaches to the new parameter even when events are not connected.
            _NumTXAntenna.Param.AfterValueChanged += NumTXAntennaParam_ValueChanged;
            _TXAntennaPort.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal");
            _AntDetectThreshold.SelectedDataParameter = _dataDictionaryCC.SafeGet<IRelativeAmplitudeParameter>("DemodLTEAntDetThresh");
            _SSAntennaPort.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTESyncSigAntennaPort");
            _IncludeInactveAntPath.SelectedEnumParameter = _dataDictionaryCC.SafeGet<IEnumParameter>("InactiveAntPathInclude");
            // The new carrier may have a different port count and port, so the dimming and the
            // readback are recomputed.
            AdjustButtonsEnabled();
        }
        #endregion
    }

    /// <summary>
    /// Port-choice panel reached from the reference CRS port key. It reads the carrier dictionary
    /// once in its constructor and has no carrier-change listener.
    /// </summary>
    class TxAntennaPortPanelInfo : SoftPanelInfo
    {
        #region Fields
        IAutoSoftKeyInfo _auto;
        IOneOfNSelectionSoftKeyInfo _port0;
        IOneOfNSelectionSoftKeyInfo _port1;
        IOneOfNSelectionSoftKeyInfo _port2;
        IOneOfNSelectionSoftKeyInfo _port3;
        IEnumParameter _SelectedCC;
        IDataDictionary _dataDictionaryCC;
        #endregion

        #region Constructor
        public TxAntennaPortPanelInfo(IDataDictionary data)
            : base(data)
        {
            // SelectedCC
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            // Analysis Antenna Port
            IEnumParameter enumAntPort = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEAntennaPort");

            // Create the buttons
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _port0 = SoftKeyInfoFactory.CreateInstance(_port0);
            _port1 = SoftKeyInfoFactory.CreateInstance(_port1);
            _port2 = SoftKeyInfoFactory.CreateInstance(_port2);
            _port3 = SoftKeyInfoFactory.CreateInstance(_port3);

            _auto.LabelText1 = LTE.LteResources.Auto;
            _auto.Name = _auto.ToString();
            // Every key on this panel returns to the previous panel after it is pressed.
            _auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _auto.HelpContext = 929093;

            this.Add(_auto);

            // Each port label uses the enum member's display name, so it matches the readback
            // shown on TxAntennaPanel.
            _port0.LabelText1 = enumAntPort.Members[LTE.LteAntennaPort.Antenna1].DisplayName;
            _port0.Name = _port0.ToString();
            _port0.ButtonData = LTE.LteAntennaPort.Antenna1;
            _port0.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _port0.HelpContext = 929104;

            this.Add(_port0);

            _port1.LabelText1 = enumAntPort.Members[LTE.LteAntennaPort.Antenna2].DisplayName;
            _port1.Name = _port1.ToString();
            _port1.ButtonData = LTE.LteAntennaPort.Antenna2;
            _port1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _port1.HelpContext = 929105;

            this.Add(_port1);

            _port2.LabelText1 = enumAntPort.Members[LTE.LteAntennaPort.Antenna3].DisplayName;
            _port2.Name = _port2.ToString();
            _port2.ButtonData = LTE.LteAntennaPort.Antenna3;
            _port2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _port2.HelpContext = 929106;

            this.Add(_port2);

            _port3.LabelText1 = enumAntPort.Members[LTE.LteAntennaPort.Antenna4].DisplayName;
            _port3.Name = _port3.ToString();
            _port3.ButtonData = LTE.LteAntennaPort.Antenna4;
            _port3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _port3.HelpContext = 929107;

            this.Add(_port3);

            this.Title = LTE.LteResources.RefCrsPort;
            this.HelpContext = 929093;

            // So that the page will update selections automatically using RefreshUIComponents:
            OneOfNInfoList _port = new OneOfNInfoList(new IOneOfNSelectionSoftKeyInfo[] { _port0, _port1, _port2, _port3 });
            _port.BindParameter = enumAntPort;
            this.OneOfNInfoListCollection.Add(_port);

            // The port count is read once here; a later change of count is not reflected until the
            // panel is built again.
            LTE.LteNumTxAntenna numTXAnt = (LTE.LteNumTxAntenna)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value;
            // Dim the buttons depending on the TX Antenna selection:
            // For the 1x1 case, only 1 button is allowed.
            enumAntPort.Members[LTE.LteAntennaPort.Antenna1].Enabled = true;
            // For the 1x2, 2x2 case, only 1 and 2 buttons are allowed.
            enumAntPort.Members[LTE.LteAntennaPort.Antenna2].Enabled = (numTXAnt == LTE.LteNumTxAntenna.Antenna2 || numTXAnt == LTE.LteNumTxAntenna.Antenna4);
            // For the 1x4, 2x4, 4x4 case, all 4 buttons are allowed.
            enumAntPort.Members[LTE.LteAntennaPort.Antenna3].Enabled = (numTXAnt == LTE.LteNumTxAntenna.Antenna4);
            enumAntPort.Members[LTE.LteAntennaPort.Antenna4].Enabled = (numTXAnt == LTE.LteNumTxAntenna.Antenna4);
            this.ActiveContext = new EventHandler(OnActiveContext);
        }

        void OnActiveContext(object sender, EventArgs e)
        {
            // Read again on each activation, so the Auto key reflects the current value rather
            // than the value at construction.
            IBooleanParameter paramBool = _dataDictionaryCC.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal");
            // Set the Auto Key state here, since it won't happen through RefreshUI--there's only
            // boolean into this.
            if (paramBool.Value == true)
                _auto.KeyState = SoftKeyStates.User;
            else
                _auto.KeyState = SoftKeyStates.Normal;
        }
        #endregion
    }
}
