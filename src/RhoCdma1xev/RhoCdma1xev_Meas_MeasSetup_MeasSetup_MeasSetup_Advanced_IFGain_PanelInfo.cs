/*
 * Builds the IF gain soft panel: an Auto key plus Low Gain and High Gain keys that write two
 * boolean parameters, IFGainAuto and IFGain, bound from the data dictionary. Each click writes
 * those parameters and then calls Previous(). A change to either parameter, or activation of the
 * panel, queues UpdateKeyState through ParentControl.SafeBeginInvoke, and UpdateKeyState repaints
 * all three key states from the current values. The low and high keys are also grouped in a
 * OneOfNInfoList bound to IFGain. The parameters must be bound before InitializePanel runs, and
 * the keys must exist before the group is built.
 */
using Agilent.SA.Application;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    public class RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _ifGainAuto;
        private IOneOfNSelectionSoftKeyInfo _lowGain;
        private IOneOfNSelectionSoftKeyInfo _highGain;

        /// <summary>
        /// _ifGainAutoMan holds IFGainAuto, where true means automatic, as OnClickAuto writes it;
        /// _ifGainState holds IFGain, where false is low gain and true is high gain, matching what
        /// the two gain click handlers write.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter _ifGainAutoMan;
        private Keysight.SA.Data.IBooleanParameter _ifGainState;


        public RhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_IFGain_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            // Both parameters are bound before InitializePanel and before ConnectEvents can
            // subscribe to them; SafeBind receives the expected interface type, and its result is
            // cast to that type.
            _ifGainAutoMan = (Keysight.SA.Data.IBooleanParameter)_dataDictionary.SafeBind ("IFGainAuto", typeof (Keysight.SA.Data.IBooleanParameter));
            _ifGainState = (Keysight.SA.Data.IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof (Keysight.SA.Data.IBooleanParameter));
            InitializePanel();
            HelpContext = 28337;

            // This must follow InitializePanel, because until then _lowGain and _highGain are null
            // and the array would hold two nulls; the group binds to IFGain, the same parameter
            // the click handlers write.
            var grp = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lowGain, _highGain })
            {
                BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("IFGain")
            };

            OneOfNInfoListCollection.Add(grp);
        }

        private void InitializePanel()
        {
            // Each field is still null when it is passed in; the returned instance replaces it, so
            // the keys exist only after these calls.
            _ifGainAuto = SoftKeyInfoFactory.CreateInstance(_ifGainAuto);
            _lowGain = SoftKeyInfoFactory.CreateInstance(_lowGain);
            _highGain = SoftKeyInfoFactory.CreateInstance(_highGain);

            _ifGainAuto.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Auto);
            _ifGainAuto.Enabled = true;
            _ifGainAuto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
            _ifGainAuto.Name = ResourceCatalog.SoftpanelResources.Auto;
            _ifGainAuto.UserEnabled = false;
            _ifGainAuto.Visible = true;
            _ifGainAuto.Click = OnClickAuto;
            _ifGainAuto.Position = 0;
            _ifGainAuto.HelpContext = 28338;

            _lowGain.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LowGain);
            _lowGain.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestforLargeSignals);
            _lowGain.Enabled = true;
            _lowGain.HelpContext = 28339;
            _lowGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
            _lowGain.Name = ResourceCatalog.SoftpanelResources.LowGain;
            _lowGain.UserEnabled = false;
            _lowGain.Visible = true;
            // ButtonData false matches the IFGain value that OnClickLowGain writes; the high key
            // below uses true.
            _lowGain.ButtonData = false;
            _lowGain.Click = OnClickLowGain;
            _lowGain.Position = 1;

            _highGain.SetMultilineLabels(ResourceCatalog.SoftpanelResources.HighGain);
            _highGain.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.BestNoiseLevelSupp);
            _highGain.Enabled = true;
            _highGain.HelpContext = 28339;
            _highGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
            _highGain.Name = ResourceCatalog.SoftpanelResources.HighGain;
            _highGain.UserEnabled = false;
            _highGain.Visible = true;
            _highGain.ButtonData = true;
            _highGain.Click = OnClickHighGain;
            _highGain.Position = 2;

            Add(_ifGainAuto);
            Add(_lowGain);
            Add(_highGain);
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            Title = ResourceCatalog.SoftpanelResources.IfGainTitle;
            Name = ResourceCatalog.SoftpanelResources.IfGainTitle;
            ActiveContext = OnActiveContext;
        }

        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // The handler ignores its sender and arguments, so a null sender is fine; this queues
            // UpdateKeyState on each activation, so the highlight matches values that changed
            // while events were disconnected.
            IfGainAutoManState_ValueChanged(null, System.EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both parameters share one handler because UpdateKeyState reads both values anyway;
            // DisconnectEvents removes the same two subscriptions.
            _ifGainAutoMan.AfterValueChanged += IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged += IfGainAutoManState_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents ();
            _ifGainAutoMan.AfterValueChanged -= IfGainAutoManState_ValueChanged;
            _ifGainState.AfterValueChanged -= IfGainAutoManState_ValueChanged;
        }

        private void IfGainAutoManState_ValueChanged (object sender, System.EventArgs e)
        {
            // The repaint is queued on ParentControl instead of running inline, so the handler
            // returns at once and the key states are set through that control.
            ParentControl.SafeBeginInvoke (()=> UpdateKeyState());
        }

        private void OnClickAuto(object sender, System.EventArgs e)
        {
            // Only IFGainAuto is written and IFGain keeps its last value, so UpdateKeyState still
            // highlights the last manual gain alongside Auto.
            _ifGainAutoMan.Value = true;
            Previous();
        }

        private void OnClickLowGain(object sender, System.EventArgs e)
        {
            // Auto is turned off before IFGain is written; each write that raises
            // AfterValueChanged queues its own UpdateKeyState, and the last one to run sees both
            // new values.
            _ifGainAutoMan.Value = false;
            _ifGainState.Value = false;
            Previous();
        }

        private void OnClickHighGain(object sender, System.EventArgs e)
        {
            _ifGainAutoMan.Value = false;
            _ifGainState.Value = true;
            Previous();
        }

        private void UpdateKeyState()
        {
            // With Auto on, the Auto key and the gain key that matches IFGain both show
            // KeyActiveStateWithInfo; with Auto off, Auto shows normal and only the matching gain
            // key is active. Example: IFGainAuto false and IFGain true give Auto normal, Low
            // normal and High active.
            if(_ifGainAutoMan.Value)
            {
                _ifGainAuto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyActiveStateWithInfo;
                if(_ifGainState.Value)
                {
                    _lowGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                    _highGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyActiveStateWithInfo;
                }
                else
                {
                    _lowGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyActiveStateWithInfo;
                    _highGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                }
            }
            else
            {
                if(_ifGainState.Value)
                {
                    _ifGainAuto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                    _lowGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                    _highGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyActiveStateWithInfo;
                }
                else
                {
                    _ifGainAuto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                    _lowGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyActiveStateWithInfo;
                    _highGain.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyNormalState;
                }
            }
        }
    }
}
