/*
 * Lets the user adjust the active marker's band through four numeric active-function keys: center,
 * span, left edge and right edge. Each time the active marker changes, the keys are bound to that
 * marker's parameters. A band-type change handler then moves from the previous marker to the new
 * one, tracked through _lastMkr. If the band type is or becomes Off, the panel closes itself. When
 * marker mode changes, the active function is cleared or pointed at the band span.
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
using Agilent.SA.UI.VSA;
using System.Resources;
using System;
namespace Agilent.SA.UI.VSA.Common
{


    internal class MarkerBandAdjustPanel : MarkerDependentPanel
    {
        public MarkerBandAdjustPanel(IDataDictionary data, object[] args) : base(data, args) { }
        protected override void InitializePanel()
        {
          base.InitializePanel();
          // These are help-topic ids for the panel and its keys.
          HelpContext = 25880;
          _center.ButtonStyle = ActiveFunctionStyle.Normal;
          _center.HelpContext = 25712;
          Add(_center);

          
         _span.ButtonStyle = ActiveFunctionStyle.Normal;
         _span.HelpContext = 25750;
         Add(_span);
        
         _left.ButtonStyle = ActiveFunctionStyle.Normal;
         _left.HelpContext = 25751;
         Add(_left);
        
         _right.ButtonStyle = ActiveFunctionStyle.Normal;
         _right.HelpContext = 25752;
         Add(_right);
        

        }
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MarkerFunctionPanel)); } }
        protected override void DisconnectEvents() 
        {
          base.DisconnectEvents();
          UnbindParameters();
        }

        /// <summary>
        /// This runs on every change of the active marker. The four keys are retargeted first, so
        /// they edit the new marker's X position and band parameters.
        /// </summary>
        protected override void OnActiveMarkerChanged(object sender, System.EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
          _center.SelectedDataParameter = MkrKey(NameStringMarker.MarkerX) as INumericParameter;
          _span  .SelectedDataParameter = MkrKey(NameStringMarker.MarkerBandSpan) as INumericParameter;
          _left  .SelectedDataParameter = MkrKey(NameStringMarker.MarkerBandLeft) as INumericParameter;
          _right .SelectedDataParameter = MkrKey(NameStringMarker.MarkerBandRight) as INumericParameter;
        
            // This must run before _lastMkr is updated, because UnbindParameters uses _lastMkr to
            // find the previous marker's band-type parameter.
            UnbindParameters();          // cleanup binding for the last marker
            _lastMkr        = ActiveMkrInx;
            IEnumParameter type_param   = MkrKey(NameStringMarker.MarkerBandType) as IEnumParameter;
            type_param.AfterValueChanged += OnBandTypeChanged;
            // Calling the handler immediately means that if the new marker's band type is already
            // Off, the menu closes right away.
            OnBandTypeChanged(type_param, null);
        }
        protected override void OnMarkerModeChanged(object sender, System.EventArgs e)
        {
            // Nothing happens unless a soft panel exists and has an active function to retarget.
            if(SoftPanel != null)
                if(SoftPanel.ActiveFunction != null)
                {
                    IEnumParameter port = MkrKey(NameStringMarker.MarkerMode) as IEnumParameter;
                    MarkerMode mode = (MarkerMode)port.Value;
                    // If the marker is turned Off there is nothing to edit, so the selection is
                    // cleared. For any other mode, the band span becomes the edited value.
                    if (mode == MarkerMode.Off) SoftPanel.ActiveFunction.SelectedObject = null;
                    else                        SoftPanel.ActiveFunction.SelectedObject = MkrKey(NameStringMarker.MarkerBandSpan);
                }
        }
        private void CloseMenu()
        {
          // Previous() is queued through BeginInvoke on the soft panel rather than run inline
          // inside the parameter's change notification.
          ControlsHelper.SafeBeginInvoke(SoftPanel, delegate { Previous(); });
        }
        private void OnBandTypeChanged(object sender, System.EventArgs e)
        {
          IEnumParameter port = sender as IEnumParameter;
          MarkerBandType value = (MarkerBandType)port.Value;

          if(value == MarkerBandType.Off)
            CloseMenu();
        }
        private void UnbindParameters()
        {
          // A value of -1 means no marker has been bound yet, so there is nothing to unsubscribe.
          if (_lastMkr < 0) return;
          // The band-type parameter is looked up by explicit index, for the marker bound earlier
          // rather than the one now active.
          IEnumParameter bandtype_param = MkrKey(NameStringMarker.MarkerBandType, _lastMkr) as IEnumParameter;

          if (bandtype_param != null)
            bandtype_param.AfterValueChanged -= OnBandTypeChanged;
        }


        private IActiveFunctionSoftKeyInfo         _center, _span, _left, _right;

        /// <summary>
        /// The value starts at -1, meaning nothing is bound. It is set in OnActiveMarkerChanged and
        /// read by UnbindParameters.
        /// </summary>
        private int _lastMkr        = -1; // last marker for which parameters are bound in this panel
    }
}
