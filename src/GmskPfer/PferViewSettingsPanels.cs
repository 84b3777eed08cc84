/*
 * Defines two "View Settings" panels with one key each. IqErrorViewSettingPanelInfo holds a Bit
 * Dots on/off rotary key bound to the "BitDots" boolean parameter, with "On" mapped to true and
 * "Off" to false. IqPolarViewSettingPanelInfo holds an I/Q Polar branch key bound to the
 * "VectConstln" enum, which opens VecConstlnPanelInfo. Each constructor builds its key through
 * InitializePanel, and a read-only property exposes that key afterwards.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.GmskPfer
{
    public class IqErrorViewSettingPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo _bitDots = null;

        public IqErrorViewSettingPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            _bitDots = SoftKeyInfoFactory.CreateInstance(_bitDots);

            _bitDots = SoftKeyInfoFactory.CreateInstance(_bitDots);
            _bitDots.ButtonStyle = RotaryStyle.OnOff;
            _bitDots.KeyState = SoftKeyStates.Enabled;
            _bitDots.Name = "_bitDots";
            _bitDots.UserEnabled = false;
            _bitDots.AddElement("On", true);
            _bitDots.AddElement("Off", false);
            // The `as` cast yields null when the entry is not an IBooleanParameter, which leaves
            // the key unbound instead of throwing.
            _bitDots.SelectedBooleanParameter = this._dataDictionary["BitDots"] as IBooleanParameter;
            _bitDots.LabelText1 = "Bit Dots";
            _bitDots.HelpContext = 14519;

            this.Add(_bitDots);
            this.Title = "View Settings";
            this.Name = "IqErrorViewSettingPanel";
            this.HelpContext = 14537;
        }

        /// <summary>
        /// Exposes the key built in InitializePanel so other code can reach it after construction.
        /// </summary>
        public IRotarySoftKeyInfo BitDots
        {
            get
            {
                return _bitDots;
            }
        }
    }

    public class IqPolarViewSettingPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo _iqPolarVecConstln = null;

        public IqPolarViewSettingPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        private void InitializePanel()
        {
            _iqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(_iqPolarVecConstln);
            _iqPolarVecConstln.ButtonStyle = OneOfNBranchStyle.Default;
            _iqPolarVecConstln.Name = "_iqPolarVecConstln";
            _iqPolarVecConstln.KeyState = SoftKeyStates.Enabled;
            _iqPolarVecConstln.UserEnabled = false;
            // Pressing this key branches to the VecConstlnPanelInfo panel, activated with no extra
            // arguments.
            _iqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof(VecConstlnPanelInfo));
            _iqPolarVecConstln.LabelText1 = "I/Q Polar";
            _iqPolarVecConstln.LabelText2 = "Vect/Constln";
            // As with Bit Dots, a missing or mismatched entry leaves the selection unbound rather
            // than throwing.
            _iqPolarVecConstln.SelectedEnumParameter = this._dataDictionary["VectConstln"] as IEnumParameter;

            _iqPolarVecConstln.HelpContext = 14518;

            this.Add(_iqPolarVecConstln);
            this.Title = "View Settings";
            this.Name = "IqPolarViewSettingPanel";
            this.HelpContext = 14535;
        }

        public IOneOfNBranchSoftKeyInfo IqPolarVecConstln
        {
            get
            {
                return _iqPolarVecConstln;
            }
        }
    }
}
