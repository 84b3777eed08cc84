using Agilent.SA.Application;
using Agilent.SA.Measurements.Msr;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Mode setup panel
    /// </summary>
    public class MsrModeSetupPanelInfo : ModeSetupPanelBaseInfo
    {
        #region members
        private IBranchSoftKeyInfo _radioKey;
        private IBranchSoftKeyInfo _formatKey;
        /// <summary>
        /// Stays null unless args[0] is an application view; it is passed on to the format panel as
        /// is.
        /// </summary>
        private Agilent.SA.Application.Controls.IApplicationView _appView = null;
        #endregion // members

        /// <summary>
        /// initializes a new instance of the <see cref="MsrModeSetupPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">IDataDictionary</param>
        public MsrModeSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// initializes a new instance of the <see cref="MsrModeSetupPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">IDataDictionary</param>
        /// <param name="args">args</param>
        public MsrModeSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args, false)
        {
            this.HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeys;

            // A missing or empty args array, or a first item of another type, leaves _appView
            // null, and the format panel then receives a null view.
            if ((args != null) && (args.Length > 0))
            {
                this._appView = args[0] as Agilent.SA.Application.Controls.IApplicationView;
            }

            // Create keys
            _radioKey = SoftKeyInfoFactory.CreateInstance(_radioKey);
            _formatKey = SoftKeyInfoFactory.CreateInstance(_formatKey);

            // Config keys
            _radioKey.LabelText1 = "Radio";
            _radioKey.Name = "Radio";
            _radioKey.Position = 0;
            // Both branch keys start with UserEnabled false, so something outside this constructor
            // must enable them before the user can press them.
            _radioKey.UserEnabled = false;
            _radioKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrRadioPanelInfo));
            _radioKey.HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysRadio;

            // Format panel may be context dependent. Pass the application view to it.
            _formatKey.LabelText1 = "Format";
            _formatKey.Name = "Format";
            _formatKey.Position = 1;
            _formatKey.UserEnabled = false;
            // The view is captured when this panel is built; a view set later does not reach the
            // format panel.
            _formatKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrModeSetupFormatPanelInfo), new object[] { _appView });
            // Config common panel keys
            _formatKey.HelpContext = (int)SAHelpIds.LteMeasSetupSoftkeysFormat;

            // Add keys to the list.
            Add(_radioKey);
            Add(_formatKey);
        }  // constructor

        /// <summary>
        /// Gets the RadioKey.
        /// </summary>
        virtual public IBranchSoftKeyInfo RadioKey
        {
            get { return _radioKey; }
        }  // RadioKey

        /// <summary>
        /// Gets the FormatKey.
        /// </summary>
        virtual public IBranchSoftKeyInfo FormatKey
        {
            get { return _formatKey; }
        }  // FormatKey
    } // class
} // namespace
