/*
 * Builds the measurement setup soft-key menu: four numeric entry keys in positions 0 to 3 and a
 * Meas Preset key in position 6. The constructor first takes the measurement from the view
 * container passed in args, then creates and labels the keys. The numeric keys are bound to their
 * integer parameters only in ConnectEvents and unbound in DisconnectEvents, so they are tied to
 * data only while the panel's events are connected. Pressing Meas Preset calls Preset on the
 * stored measurement and does nothing when no measurement was supplied.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TdCdp
{
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _resultLength;
        private IActiveFunctionSoftKeyInfo _analysisSubFrame;
        private IActiveFunctionSoftKeyInfo _spreadCodeLength;
        private IActiveFunctionSoftKeyInfo _codeChannel;
        private IGreenSoftKeyInfo _measPreset;

        /// <summary>
        /// Holds the measurement taken from args[0]. It stays null when args is null or empty, and
        /// Meas Preset then has no effect.
        /// </summary>
        IMeasurement _meas;

        public MeasSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            ExtractArgs(args);
            InitializePanel();
        }

        /// <summary>
        /// Convert objects from args[]
        /// </summary>
        /// <param name="args"></param>
        void ExtractArgs(object[] args)
        {
            // Only args[0] is read; any further elements are ignored.
            if (args != null && args.Length >= 1)
            {
                TdCdpViewContainer viewContainer = args[0] as TdCdpViewContainer;
                _meas = viewContainer.Measurement;
            }
        }

        private void InitializePanel()
        {
            // Each field is still null here, so the call gets nothing from its value beyond the
            // field's declared type.
            _resultLength = SoftKeyInfoFactory.CreateInstance(_resultLength);
            _analysisSubFrame = SoftKeyInfoFactory.CreateInstance(_analysisSubFrame);
            _spreadCodeLength = SoftKeyInfoFactory.CreateInstance(_spreadCodeLength);
            _codeChannel = SoftKeyInfoFactory.CreateInstance(_codeChannel);
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);

            // Keys with a two-line label (Analysis/Subframe, Spread/Code Length) use LabelStyle2.
            // Keys with a single-line label use LabelStyle1.
            _resultLength.ButtonStyle = ActiveFunctionStyle.LabelStyle1;
            _resultLength.Enabled = true;
            _resultLength.KeyState = SoftKeyStates.Normal;
            _resultLength.LabelText1 = "Result Length";
            _resultLength.Name = "_resultLength";
            // The four numeric keys fill positions 0 to 3, which leaves positions 4 and 5 empty
            // before Meas Preset at 6.
            _resultLength.Position = 0;
            _resultLength.UserEnabled = false;
            _resultLength.Visible = true;
            _resultLength.DataText = "NNNNNN AAA";
            _resultLength.HelpContext = 26644;

            _analysisSubFrame.ButtonStyle = ActiveFunctionStyle.LabelStyle2;
            _analysisSubFrame.Enabled = true;
            _analysisSubFrame.KeyState = SoftKeyStates.Normal;
            _analysisSubFrame.LabelText1 = "Analysis";
            _analysisSubFrame.LabelText2 = "Subframe";
            _analysisSubFrame.Name = "_analysisSubFrame";
            _analysisSubFrame.Position = 1;
            _analysisSubFrame.UserEnabled = false;
            _analysisSubFrame.Visible = true;
            _analysisSubFrame.DataText = "NNNNNN AAA";
            _analysisSubFrame.HelpContext = 26645;

            _spreadCodeLength.ButtonStyle = ActiveFunctionStyle.LabelStyle2;
            _spreadCodeLength.Enabled = true;
            _spreadCodeLength.KeyState = SoftKeyStates.Normal;
            _spreadCodeLength.LabelText1 = "Spread";
            _spreadCodeLength.LabelText2 = "Code Length";
            _spreadCodeLength.Name = "_spreadCodeLength";
            _spreadCodeLength.Position = 2;
            _spreadCodeLength.UserEnabled = false;
            _spreadCodeLength.Visible = true;
            _spreadCodeLength.DataText = "NNNNNN AAA";
            _spreadCodeLength.HelpContext = 26646;

            _codeChannel.ButtonStyle = ActiveFunctionStyle.LabelStyle1;
            _codeChannel.Enabled = true;
            _codeChannel.KeyState = SoftKeyStates.Normal;
            _codeChannel.LabelText1 = "Code Channel";
            _codeChannel.Name = "_codeChannel";
            _codeChannel.Position = 3;
            _codeChannel.UserEnabled = false;
            _codeChannel.Visible = true;
            _codeChannel.DataText = "NNNNNN AAA";
            _codeChannel.HelpContext = 26647;


            _measPreset.LabelText1 = "Meas Preset";
            // The click handler is attached once for the panel's lifetime. The parameter bindings,
            // by contrast, are attached and removed with ConnectEvents and DisconnectEvents.
            _measPreset.Click += OnMeasPreset;
            _measPreset.ButtonStyle = GreenButtonStyle.LabelStyle1;
            _measPreset.Enabled = true;
            _measPreset.KeyState = SoftKeyStates.Normal;
            _measPreset.Name = "_measPreset";
            _measPreset.Position = 6;
            _measPreset.UserEnabled = false;
            _measPreset.Visible = true;
            _measPreset.HelpContext = 26648;
            // Add Soft Keys
            Add(_resultLength);
            Add(_analysisSubFrame);
            Add(_spreadCodeLength);
            Add(_codeChannel);
            Add(_measPreset);
            HelpContext = 26643;
            Name = "MeasSetupPanelInfo";
            Title = SoftpanelResources.MeasSetupTitle;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Each key is looked up by its data dictionary name. The as-cast hands the key a null
            // parameter when the entry is not an IIntParameter.
            _resultLength.SelectedDataParameter = _dataDictionary["Result Length"] as IIntParameter;
            _spreadCodeLength.SelectedDataParameter = _dataDictionary["Cdp Spread Code Len"] as IIntParameter;
            _codeChannel.SelectedDataParameter = _dataDictionary["Cdp Code Channel"] as IIntParameter;
            _analysisSubFrame.SelectedDataParameter = _dataDictionary["Analysis Subframe"] as IIntParameter;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Clearing the bindings detaches the four keys while the panel is disconnected.
            // _measPreset has no parameter binding, so it is left as it is.
            _resultLength.SelectedDataParameter = null;
            _analysisSubFrame.SelectedDataParameter = null;
            _spreadCodeLength.SelectedDataParameter = null;
            _codeChannel.SelectedDataParameter = null;
        }

        /// <summary>
        /// The sender and event arguments are not used; the handler acts only on _meas.
        /// </summary>
        private void OnMeasPreset(object sender, System.EventArgs e)
        {
            if (_meas != null)
            {
                _meas.Preset();
            }
        }
    }
}
