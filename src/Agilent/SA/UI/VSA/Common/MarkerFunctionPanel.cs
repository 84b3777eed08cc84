/*
 * Builds the top-level marker-function menu. It holds a marker selector, a one-of-N choice of band
 * power, band density or Off, and a branch to the band-adjust panel. Band power and band density
 * each branch to their own mean/RMS panel and show the current choice as supplemental text. On
 * every active-marker change, the one-of-N list is rebound to that marker's band type. The
 * handlers for power calc, density calc and band type then move from the marker stored in _lastMkr
 * to the new one. Each handler runs once immediately so the labels and the enabled state are
 * correct.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.UI.VSA.Core;
using Agilent.SA.Utils;
using System.Resources;
using System;
namespace Agilent.SA.UI.VSA.Common
{
    internal class MarkerFunctionPanel : MarkerDependentPanel
    {
        public MarkerFunctionPanel(IDataDictionary data, object[] args) : base(data, args) { }
        protected override void InitializePanel()
        {
            base.InitializePanel();
            HelpContext = 25877;

         // select
          _marker.ButtonStyle = OneOfNBranchStyle.Normal;
          // Each branch is given MeasViewContainer in its activation arguments, so the panels it
          // opens work on the same measurement view.
          _marker.BranchContext = new SoftPanelActivationInfo(typeof(MarkerSelectPanel), new object[] { MeasViewContainer });
          // The selector is bound to the global SelectedMarker parameter, not to a single marker's
          // key, so it follows whichever marker is selected.
          _marker.SelectedDataParameter = _dataDictionary[NameStringMarker.SelectedMarker] as INumericParameter;
          Add(_marker);


         // BandPower
          _bandPower.ButtonStyle = BranchStyle.LeftAlignUnderDeveloped;
          // The button data is the MarkerBandType written to the bound band-type parameter when
          // this key is chosen. Choosing the key also opens MarkerPowerCalcPanel.
          _bandPower.ButtonData = MarkerBandType.BandPower;
          _bandPower.BranchContext = new SoftPanelActivationInfo(typeof(MarkerPowerCalcPanel), new object[] { MeasViewContainer });
          Add(_bandPower);
        
         // BandDensity
          _bandDensity.ButtonStyle = BranchStyle.LeftAlignUnderDeveloped;
          _bandDensity.ButtonData = MarkerBandType.BandDensity;
          _bandDensity.BranchContext = new SoftPanelActivationInfo(typeof(MarkerDensityCalcPanel), new object[] { MeasViewContainer });
          Add(_bandDensity);
        
         // Off
          _off.ButtonStyle = ImmediateActionStyle.Description;
          // Off selects no band and opens no submenu.
          _off.ButtonData = MarkerBandType.Off;
          Add(_off);

         // band power/density/off
          OneOfNInfoList mkrBWPOffList = new OneOfNInfoList();
          mkrBWPOffList.AddRange(new ISoftKeyInfo[] { _bandPower, _bandDensity, _off });
          // This is the only list added here, which is why OnActiveMarkerChanged reads it as
          // OneOfNInfoListCollection[0].
          OneOfNInfoListCollection.Add(mkrBWPOffList);

        
         // Bandwidth Adjust
         _bandAdjust.ButtonStyle = BranchStyle.Normal;
         _bandAdjust.BranchContext = new SoftPanelActivationInfo(typeof(MarkerBandAdjustPanel), new object[] { MeasViewContainer });
         Add(_bandAdjust);



        }
        protected override void DisconnectEvents()
        {
          base.DisconnectEvents();
          // Removing the handlers from the last bound marker stops them from firing once this
          // panel's events are disconnected.
          UnbindParameters();
        }

        protected override void OnActiveMarkerChanged(object sender, System.EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
            OneOfNInfoList mkrBWPOffList = OneOfNInfoListCollection[0];
            IEnumParameter bandtype_param = MkrKey(NameStringMarker.MarkerBandType) as IEnumParameter;
            mkrBWPOffList.BindParameter = bandtype_param;
            // The panel is re-activated with no page argument, unlike the two calc panels, which
            // pass CurrentPage.
            SoftPanel.Activate(this);

            // This must run before _lastMkr is reassigned, because it uses the old index to find
            // the previous marker's three parameters.
            UnbindParameters();          // cleanup binding for the last marker
            _lastMkr = ActiveMkrInx;
            IEnumParameter power_calc_param   = MkrKey(NameStringMarker.MarkerBandPowerCalc) as IEnumParameter;
            IEnumParameter density_calc_param = MkrKey(NameStringMarker.MarkerBandDensityCalc) as IEnumParameter;
            power_calc_param.AfterValueChanged += OnBandPowerCalcChanged;
            // Each handler is called once after subscribing, so the supplemental text and the
            // band-adjust state reflect the new marker's current values at once.
            OnBandPowerCalcChanged(power_calc_param, null);
            density_calc_param.AfterValueChanged += OnBandDensityCalcChanged;
            OnBandDensityCalcChanged(density_calc_param, null);
            
            bandtype_param.AfterValueChanged += OnBandTypeChanged;
            OnBandTypeChanged(bandtype_param, null);
        }
        private void OnBandPowerCalcChanged(object sender, System.EventArgs e)
        {
          IEnumParameter port = sender as IEnumParameter;
          MarkerBandCalc value = (MarkerBandCalc)port.Value;

          // Any value other than Mean shows the RMS label. For example, RMS on marker 2 makes the
          // band-power key read the RMS text.
          if (value == MarkerBandCalc.Mean) _bandPower.SupplementalText = ResString(ResourceMgr, "_mean_LabelText1");
          else                              _bandPower.SupplementalText = ResString(ResourceMgr, "_rms_LabelText1");

        }
        private void OnBandDensityCalcChanged(object sender, System.EventArgs e)
        {
          IEnumParameter port = sender as IEnumParameter;
          MarkerBandCalc value = (MarkerBandCalc)port.Value;

          if (value == MarkerBandCalc.Mean) _bandDensity.SupplementalText = ResString(ResourceMgr, "_mean_LabelText1");
          else                              _bandDensity.SupplementalText = ResString(ResourceMgr, "_rms_LabelText1");
        
        }
        private void OnBandTypeChanged(object sender, System.EventArgs e)
        {
          IEnumParameter port = sender as IEnumParameter;
          MarkerBandType value = (MarkerBandType)port.Value;

          // Band adjust is only enabled while some band type is active. When the type is Off, the
          // button is disabled, matching the band-adjust panel closing itself in that case.
          _bandAdjust.Enabled = (value != MarkerBandType.Off);
        }
        private void UnbindParameters()
        {
          // A value of -1 means no marker has been bound yet.
          if (_lastMkr < 0) return;
          IEnumParameter bandtype_param = MkrKey(NameStringMarker.MarkerBandType, _lastMkr) as IEnumParameter;
          IEnumParameter power_calc_param   = MkrKey(NameStringMarker.MarkerBandPowerCalc, _lastMkr) as IEnumParameter;
          IEnumParameter density_calc_param = MkrKey(NameStringMarker.MarkerBandDensityCalc, _lastMkr) as IEnumParameter;

          // Each parameter is checked for null on its own, so a missing one does not stop the
          // others from being unsubscribed.
          if (bandtype_param != null)
            bandtype_param.AfterValueChanged -= OnBandTypeChanged;

          if (power_calc_param != null)
            power_calc_param.AfterValueChanged -= OnBandPowerCalcChanged;
          if (density_calc_param != null)
            density_calc_param.AfterValueChanged -= OnBandDensityCalcChanged;        
        }

        private IOneOfNBranchSoftKeyInfo                _marker;
        private IOneOfNSelectionBranchSoftKeyInfo         _bandPower, _bandDensity;
        private IOneOfNSelectionSoftKeyInfo                       _off;
        private IBranchSoftKeyInfo                                _bandAdjust;

        /// <summary>
        /// The value starts at -1, meaning nothing is bound. It is set in OnActiveMarkerChanged and
        /// read by UnbindParameters.
        /// </summary>
        private int _lastMkr        = -1; // last marker for which parameters are bound in this panel
    }
}
