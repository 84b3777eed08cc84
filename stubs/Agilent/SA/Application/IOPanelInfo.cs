// Stand-in for the host's IOPanelInfo: the Input/Output panel; its args are the view and the states of its keys; a plain panel with its title, the Corrections and Output Config branches and Restore Input/Output Defaults.
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class IOPanelInfo : SoftPanelInfo {
        public IOPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "IOPanelInfo";
            Title = "Input/Output";
            _rf = AddBranchKey(BranchStyle.Normal, "RF Input", new SoftPanelActivationInfo(typeof(IoRfSetupPanelInfo)));
            _correctionsBtn = AddBranchKey(BranchStyle.Normal, "Corrections");
            _outputConfigBtn = AddBranchKey(BranchStyle.Normal, "Output Config");
            _aref = AddBranchKey(BranchStyle.Normal, "RF Calibrator");
            _extGainButton = AddBranchKey(BranchStyle.Normal, "External Gain");
            AddImmediateActionKey(ImmediateActionStyle.Normal, "Restore Input/Output Defaults").Click += (s, e) => IORestoreDefaults(s);
            InitializePanel2();
        }

        /// <summary>RF Input: opens the RF input setup (a measurement may point it at its own).</summary>
        protected IBranchSoftKeyInfo _rf;
        protected IBranchSoftKeyInfo _correctionsBtn;
        protected IBranchSoftKeyInfo _outputConfigBtn;
        /// <summary>RF Calibrator and External Gain (a measurement may hide them).</summary>
        protected IBranchSoftKeyInfo _aref;
        protected IBranchSoftKeyInfo _extGainButton;

        /// <summary>Where a measurement adds its own I/O keys (called once the panel's keys are made).</summary>
        protected virtual void InitializePanel2() {
        }

        /// <summary>Restore Input/Output Defaults: the measurement puts its I/O settings back.</summary>
        protected virtual void IORestoreDefaults(object obj) {
        }
    }
}
