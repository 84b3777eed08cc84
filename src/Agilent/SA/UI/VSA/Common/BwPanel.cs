/*
 * Builds the bandwidth soft-key panel. For digital demodulation measurements, blank keys take the
 * places of the resolution bandwidth and coupling keys. Otherwise resolution bandwidth becomes the
 * initial active function and coupling offers three choices. The FFT window key is always added
 * last. ConnectEvents and DisconnectEvents pair a subscription to the RBW coupling parameter,
 * whose changes refresh the coupling key's readback.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Panel for bandwidth
    /// </summary>
    internal class BwPanel : VsaPanelBase
    {
        //panel items, for external use
        IActiveFunctionSoftKeyInfo _resBW;
        IOneOfNMenuSoftKeyInfo _coupling;
        IOneOfNMenuSoftKeyInfo _window;

        public BwPanel(IDataDictionary data)
            : base(data)
        {
            // do nothing
        }

        /// <summary>
        /// Called when the panel is created
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;

            // Read once, so the layout chosen here holds for the lifetime of the panel.
            bool measIsDigDemod = this.Measurement.IsDigitalDemod;
            this.HelpContext = 25888;
            
            //==== resBW
            if (measIsDigDemod)
            {
                // A blank key holds this slot so the remaining keys keep their positions.
                AddBlankKey();
            }
            else
            {
                _resBW.ButtonStyle = ActiveFunctionStyle.Style0;
                _resBW.SelectedDataParameter = _dataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;
                _resBW.HelpContext = 25790;
                Add(_resBW);
                // Resolution bandwidth is made the active function only when it exists on the
                // panel.
                ActiveFunction = _resBW;
            }

            //==== coupling
            if (measIsDigDemod)
            {
                AddBlankKey();
            }
            else
            {
                _coupling.ButtonStyle = OneOfNBranchStyle.Style1;
                _coupling.Param = _dataDictionary[NameStringMeas.RbwType] as IEnumParameter;
                _coupling.MenuTitle = ResString(rm, "_coupling_MenuTitle");
                _coupling.HelpContext = 25791;
                // The three strings name the RBWType members offered as coupling choices.
                AddOneOfNMembers(typeof(RBWType), new string[] { "Span", "Min", "Fixed" }, _coupling, rm);
                Add(_coupling);
            }

            //==== window
            _window.ButtonStyle = OneOfNBranchStyle.Style0;
            _window.Param = _dataDictionary[NameStringNewMeas.FftWindowType] as IEnumParameter;
            _window.HelpContext = 25792;
            // The four strings name the FftWindowType members offered in the window menu.
            AddOneOfNMembers(typeof(FftWindowType), new string[] { "Uniform", "Hanning", "Gaussian", "FlatTop" }, _window, rm);
            Add(_window);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter pParamCoupling = _dataDictionary[NameStringMeas.RbwType] as IEnumParameter;
            // If the coupling parameter is absent, no handler is attached, and DisconnectEvents
            // then has nothing to remove.
            if (pParamCoupling != null)
            {
                pParamCoupling.AfterValueChanged += OnCoupleValueChanged;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter pParamCoupling = _dataDictionary[NameStringMeas.RbwType] as IEnumParameter;
            if (pParamCoupling != null)
            {
                pParamCoupling.AfterValueChanged -= OnCoupleValueChanged;
            }
        }

        private void OnCoupleValueChanged(object sender, EventArgs e)
        {
            // Re-reads the parameter so the key's readback shows the new coupling value.
            _coupling.RefreshReadback();
        }
    }
}
