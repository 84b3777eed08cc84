/*
 * Builds the top-level MSR Format panel, which has one branching key for each of seven radio
 * formats. Each key opens that format's panel type, and its activation info carries the
 * application view. A key is visible only when MsrLicenseUtil reports that its format is licensed.
 * All keys are still created and added whatever their license state. The panel binds no parameters
 * and subscribes to no events.
 */
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.GraphPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Msr;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Util;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// This class implements the MSR Mode's Setup/Format panel.
	/// </summary>
	public class MsrModeSetupFormatPanelInfo : SoftPanelInfo
	{
        private IBranchSoftKeyInfo _lteFddKey;
        private IBranchSoftKeyInfo _wcdmaKey;
        private IBranchSoftKeyInfo _gsmKey;
        private IBranchSoftKeyInfo _cdma2kKey;
        private IBranchSoftKeyInfo _evdoKey;
        private IBranchSoftKeyInfo _lteTddKey;
        private IBranchSoftKeyInfo _tdscdmaKey;
        /// <summary>
        /// Null when no constructor arguments are given or when the first argument is not an
        /// IApplicationView, and it is still passed into every branch context.
        /// </summary>
        private IApplicationView _appView;

		public MsrModeSetupFormatPanelInfo(IDataDictionary dic) : this(dic, null) {}
		/// <summary>
		/// Creates the MSR Mode's Setup/Format panel.
		/// </summary>
		/// <param name="dic">A reference to the data container</param>
		/// <param name="constructorArgs">optional; the first element is the application view</param>
        public MsrModeSetupFormatPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
            if (constructorArgs != null && constructorArgs.Length > 0)
            {
                // The as cast yields null for an argument of any other type, so no exception is
                // thrown here.
                _appView = constructorArgs[0] as IApplicationView;
            }

            Title = "Format";

            // Help id of this panel, and each key below carries its own.
            this.HelpContext = 45056;

            // Create our SoftKey objects. We use factory methods to create our soft key with the best type for
            //  the keys hardware type.
            _lteFddKey = SoftKeyInfoFactory.CreateInstance(_lteFddKey);
            _wcdmaKey = SoftKeyInfoFactory.CreateInstance(_wcdmaKey);
            _gsmKey = SoftKeyInfoFactory.CreateInstance(_gsmKey);
            _cdma2kKey = SoftKeyInfoFactory.CreateInstance(_cdma2kKey);
            _evdoKey = SoftKeyInfoFactory.CreateInstance(_evdoKey);
            _lteTddKey = SoftKeyInfoFactory.CreateInstance(_lteTddKey);
            _tdscdmaKey = SoftKeyInfoFactory.CreateInstance(_tdscdmaKey);

            //
            // Initialize each Key
            //
            _lteFddKey.HelpContext = 45057;
            // The LTE FDD and LTE TDD ids match the HelpContext that those panels assign in their
            // own constructors.
            _wcdmaKey.HelpContext = 45062;
            _gsmKey.HelpContext = 45066;
            _cdma2kKey.HelpContext = 45079;
            _evdoKey.HelpContext = 45083;
            _lteTddKey.HelpContext = 45100;
            _tdscdmaKey.HelpContext = 45104;

            // Pressing a Branching key opens the named panel type, and _appView goes with it in
            // the activation info.
            _lteFddKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrLteFddFormatPanelInfo), _appView);
            _lteFddKey.ButtonStyle = BranchStyle.Branching;
            _lteFddKey.LabelText1 = "LTE FDD";

            _wcdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrWcdmaFormatPanelInfo), _appView);
            _wcdmaKey.ButtonStyle = BranchStyle.Branching;
            _wcdmaKey.LabelText1 = "W-CDMA";

            _gsmKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrGsmFormatPanelInfo), _appView);
            _gsmKey.ButtonStyle = BranchStyle.Branching;
            _gsmKey.LabelText1 = "GSM/EDGE";

            _cdma2kKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrCdma2kFormatPanelInfo), _appView);
            _cdma2kKey.ButtonStyle = BranchStyle.Branching;
            _cdma2kKey.LabelText1 = "cdma2000";

            _evdoKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrEvdoFormatPanelInfo), _appView);
            _evdoKey.ButtonStyle = BranchStyle.Branching;
            _evdoKey.LabelText1 = "1xEV-DO";

            _lteTddKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrLteTddFormatPanelInfo), _appView);
            _lteTddKey.ButtonStyle = BranchStyle.Branching;
            _lteTddKey.LabelText1 = "LTE TDD";

            _tdscdmaKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrTdscdmaFormatPanelInfo), _appView);
            _tdscdmaKey.ButtonStyle = BranchStyle.Branching;
            _tdscdmaKey.LabelText1 = "TD-SCDMA";

            // Visibility is read once from the license flags while the panel is built and is not
            // refreshed later in this class.
            _lteFddKey.Visible = MsrLicenseUtil.IsLteFddLicensed;
            _wcdmaKey.Visible = MsrLicenseUtil.IsWcdmaLicensed;
            _gsmKey.Visible = MsrLicenseUtil.IsGsmLicensed;
            _cdma2kKey.Visible = MsrLicenseUtil.IsCdma2kLicensed;
            _evdoKey.Visible = MsrLicenseUtil.IsEvdoLicensed;
            _lteTddKey.Visible = MsrLicenseUtil.IsLteTddLicensed;
            _tdscdmaKey.Visible = MsrLicenseUtil.IsTdscdmaLicensed;

            // Add references to soft keys to this panel
            Add(_lteFddKey);
            // Hidden keys are added as well, so the panel always holds all seven keys, in this
            // order.
            Add(_wcdmaKey);
            Add(_gsmKey);
            Add(_cdma2kKey);
            Add(_evdoKey);
            Add(_lteTddKey);
            Add(_tdscdmaKey);
		}
	}
}
