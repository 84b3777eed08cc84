/*
 * Adds a data-source branch key to the input/output menu and keeps it in step with the playback
 * parameters. InitializePanel2 hides the output-config key and creates the branch, which opens
 * DataSourcePanel. ConnectEvents subscribes to PlaybackOn and runs the handler once so the key
 * starts in the right state. The handler shows the key only while PlaybackEnabled is true, and
 * labels it with the recording or RF text according to PlaybackOn. Restoring defaults turns
 * playback off.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Utils;
using System.Resources;
using Agilent.SA.UI.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    internal class InputOutputPanel : IOPanelInfo
    {
        public InputOutputPanel(IDataDictionary dic, object[] args) : base(dic, args) { }
        /// <summary>
        /// Only the single-argument constructor hides the corrections key. The constructor that
        /// takes args leaves it as the base class set it.
        /// </summary>
        public InputOutputPanel(IDataDictionary dic) : base(dic) { _correctionsBtn.Visible = false; }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter port = _dataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                port.AfterValueChanged += OnDataSourceChanged;
                // The handler is called directly once so the key's visibility and label match the
                // current parameter values before any change event fires.
                OnDataSourceChanged(port, null);
            }
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                IBooleanParameter port = _dataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                // Unlike ConnectEvents, this path checks for a missing parameter before
                // unsubscribing.
                if (port != null)
                    port.AfterValueChanged -= OnDataSourceChanged;
            }
        }

        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            _outputConfigBtn.Visible = false;

            ResourceManager rm = new ResourceManager(this.GetType());

            _dataSrc = SoftKeyInfoFactory.CreateInstance(_dataSrc);
            _dataSrc.ButtonStyle = BranchStyle.UnderDeveloped;
            // Position 0 puts the data-source branch first on the panel.
            _dataSrc.Position = 0;
            _dataSrc.BranchContext = new SoftPanelActivationInfo(typeof(DataSourcePanel));
            _dataSrc.LabelText1 = rm.GetString("_dataSrc_LabelText1");
            _dataSrc.HelpContext = -1;
            Add(_dataSrc);
        }

        private void OnDataSourceChanged(object sender, System.EventArgs e)
        {
            // Visibility follows PlaybackEnabled, while the label below follows the sender, which
            // is PlaybackOn. When PlaybackEnabled is false the label is left unchanged.
            IBooleanParameter port = _dataDictionary[NameStringApp.PlaybackEnabled] as IBooleanParameter;

            _dataSrc.Visible = port.Value;      
            if (port.Value) 
            {
                ResourceManager rm = new ResourceManager(this.GetType());
                IBooleanParameter param = sender as IBooleanParameter;
                if (param.Value)       _dataSrc.SupplementalText = rm.GetString("_rec_LabelText1");
                else                   _dataSrc.SupplementalText = rm.GetString("_rf_LabelText1");
            }
        }

        protected override void IORestoreDefaults(object obj)
        {
            base.IORestoreDefaults(obj);
            IBooleanParameter port = _dataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
            // PlaybackOn is written only when it is currently true, so a restore with playback
            // already off writes nothing.
            if (port.Value) port.Value = false;
        }

        private IBranchSoftKeyInfo _dataSrc;
    } // InputOutputPanel
} // namespace
