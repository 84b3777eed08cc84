/*
 * Retargets the Y-scale softkeys of a WCDMA rho amplitude panel to whichever result window is
 * current. The constructor may capture a view container from its arguments. ConnectEvents hooks
 * UpdateContext to changes of the "ViewSwitch" parameter and to the container's WindowChanged
 * event, and DisconnectEvents removes the same handlers. UpdateContext passes UpdateContextProc to
 * ControlsHelper.SafeBeginInvoke with the soft panel, while BindPanel calls it directly.
 * UpdateContextProc picks a set of data dictionary keys by window type, rebinds the four scale
 * keys to those parameters, then sets their help contexts and visibility.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WcdmaRho {
    public class AmplitudeYScalePanels : AmplitudeYScalePanelInfo {
        /// <summary>
        /// Null when no argument is passed or when the first argument is not a
        /// RhoWcdmaViewContainer; then no WindowChanged handler is attached and UpdateContextProc
        /// returns at once.
        /// </summary>
        private RhoWcdmaViewContainer _viewContainer;

        private AmplitudeYScalePanels(IDataDictionary dic )
            : this( dic, null ) {}

        public AmplitudeYScalePanels( IDataDictionary dic, object[] args )
            : base( dic, args ) {
            // With no arguments the container stays null and the panel never switches its keys by
            // window.
            if( args.Length == 0 ) {
                return;
            }
            _viewContainer = args[ 0 ] as RhoWcdmaViewContainer;
        }

        /// <summary>
        /// Only the panel, attenuation and preamp help contexts are fixed here; the scale keys get
        /// their help contexts in UpdateContextProc, per window type.
        /// </summary>
        protected override void Initialize() {
            HelpContext = 17128;
            Attenuation.HelpContext = 17130;
            InternalPreamp.HelpContext = 17132;
        }

        /// <summary>
        /// Builds the four keys (reference value, scale per division, reference position, auto
        /// scaling) that SetSelectedParameters and KeyVisible later rebind and show or hide.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo() {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        /// <summary>
        /// Offers three reference positions to the base: Bottom, Middle and Top, in that order.
        /// </summary>
        protected override void CreateAndInitRefPos() {
            base.CreateAndInitRefPos( YRefPosition.Bottom,
                YRefPosition.Middle, YRefPosition.Top );
        }

        protected override void ConnectEvents() {
            base.ConnectEvents();
            // The null check lets the panel work when the dictionary holds no "ViewSwitch"
            // parameter.
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>( "ViewSwitch" );
            if( viewSwitch != null ) {
                viewSwitch.AfterValueChanged += UpdateContext;
            }

            if( this._viewContainer != null ) {
                this._viewContainer.WindowChanged += this.UpdateContext;
            }
        }
        /// <summary>
        /// Mirrors ConnectEvents, removing the same method handlers so a panel that is disconnected
        /// no longer refreshes on view or window changes.
        /// </summary>
        protected override void DisconnectEvents() {
            base.DisconnectEvents( );
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>( "ViewSwitch" );
            if( viewSwitch != null ) {
                viewSwitch.AfterValueChanged -= UpdateContext;
            }

            if( this._viewContainer != null ) {
                this._viewContainer.WindowChanged -= this.UpdateContext;
            }
        }

        /// <summary>
        /// Refreshes the key bindings before the base binds the panel, so its keys reflect the
        /// window that is current at bind time.
        /// </summary>
        public override void BindPanel( CommonSoftPanel sp, int page ) {
            UpdateContextProc();
            base.BindPanel( sp, page );
        }

        /// <summary>
        /// A key that is not in the dictionary leaves that softkey bound to its previous parameter.
        /// A null position or auto-scale key skips that softkey entirely, as the bar graph windows
        /// do.
        /// </summary>
        private void SetSelectedParameters( string refval_key, string scaledive_key, string refpos_key, string autoscale_key ) {
            IDoubleParameter d = _dataDictionary.SafeGet<IDoubleParameter>( refval_key );
            if( d != null ) {
                _refValue.SelectedDataParameter = d;
            }
            IDoubleParameter e = _dataDictionary.SafeGet<IDoubleParameter>( scaledive_key );
            if( e != null ) {
                _scalePerDiv.SelectedDataParameter = e;
            }
            if( refpos_key != null ) {
                IEnumParameter f = _dataDictionary.SafeGet<IEnumParameter>( refpos_key );
                if( f != null ) {
                    _refPosition.SelectedEnumParameter = f;
                }
            }
            if( autoscale_key != null ) {
                IBooleanParameter g = _dataDictionary.SafeGet<IBooleanParameter>( autoscale_key );
                if( g != null ) {
                    _autoScaling.SelectedBooleanParameter = g;
                }
            }
        }

        /// <summary>
        /// Queues the refresh through SafeBeginInvoke on the soft panel rather than running it
        /// within the event's own call.
        /// </summary>
        private void UpdateContext( object sender, EventArgs e ) {
            ControlsHelper.SafeBeginInvoke( SoftPanel, UpdateContextProc );
        }

        private void UpdateContextProc() {
            if( _viewContainer == null ) {
                return;
            }
            // The first matching type test wins, so the order of the branches decides the binding
            // for any window that passes more than one test.
            IResultControl control = _viewContainer.CurrentView.CurrentWindow;
            // Both code domain bar graph types use the CDP keys and show only reference value and
            // scale per division. The position and auto-scale keys are hidden and keep whatever
            // parameters they had.
            if( control is CodeDomainBarGraph || control is CodeDomainBarGraphIqPhase ) {
                SetSelectedParameters( "Y Scale Ref CDP", "Y Scale Div CDP", null, null );
                _refValue.HelpContext = 17022;
                _scalePerDiv.HelpContext = 17029;
                KeyVisible( true, true, false, false );
            }
            else if( control is MagErrorResultControl ) {
                SetSelectedParameters( "YScaleRefMag", "YScaleDivMag", "YScaleRefPosMag", "YScaleAutoMag" );
                _refValue.HelpContext = 17017;
                _scalePerDiv.HelpContext = 17024;
                _refPosition.HelpContext = 17031;
                _autoScaling.HelpContext = 17037;
                KeyVisible( true );
            }
            else if( control is PhaseErrorResultControl ) {
                SetSelectedParameters( "YScaleRefPhase", "YScaleDivPhase", "YScaleRefPosPhase", "YScaleAutoPhase" );
                _refValue.HelpContext = 17018;
                _scalePerDiv.HelpContext = 17025;
                _refPosition.HelpContext = 17032;
                _autoScaling.HelpContext = 17038;
                KeyVisible( true );
            }
            else if( control is EvmResultControl ) {
                SetSelectedParameters( "YScaleRefEvm", "YScaleDivEvm", "YScaleRefPosEvm", "YScaleAutoEvm" );
                _refValue.HelpContext = 17016;
                _scalePerDiv.HelpContext = 17023;
                _refPosition.HelpContext = 17030;
                _autoScaling.HelpContext = 17036;
                KeyVisible( true );
            }
            else if( control is SlotEvmResultControl ) {
                SetSelectedParameters( "Y Scale Ref CDE/EVM", "Y Scale Div CDE/EVM",
                                       "Y Scale RefPos CDE/EVM", "Y Scale Auto CDE/EVM" );
                _refValue.HelpContext = 17019;
                _scalePerDiv.HelpContext = 17026;
                _refPosition.HelpContext = 17033;
                _autoScaling.HelpContext = 17039;
                KeyVisible( true );
            }
            else if( control is SlotCdeResultControl ) {
                SetSelectedParameters( "Y Scale Ref CDE/CDE", "Y Scale/Div CDE", "Y Scale RefPos CDE", "Y Scale Auto CDE" );
                _refValue.HelpContext = 17020;
                _scalePerDiv.HelpContext = 17027;
                _refPosition.HelpContext = 17034;
                _autoScaling.HelpContext = 17040;
                KeyVisible( true );
            }
            else if( control is SlotFreqResultControl ) {
                SetSelectedParameters( "Y Scale Ref CDE/FreqError", "Y Scale Div CDE/FreqError",
                                       "Y Scale RefPos CDE/FreqError", "Y Scale Auto CDE/FreqError" );
                _refValue.HelpContext = 17021;
                _scalePerDiv.HelpContext = 17028;
                _refPosition.HelpContext = 17035;
                _autoScaling.HelpContext = 17041;
                KeyVisible( true );
            }
            else {
                KeyVisible( false );
            }
            // Assigns the current active function back to itself, which runs the property's setter
            // again after the keys change.
            if( SoftPanel != null ) {
                ( ( SoftPanel )SoftPanel ).CurrentActiveFunction = ( ( SoftPanel )SoftPanel ).CurrentActiveFunction;
            }
        }

        /// <summary>
        /// Applies one visibility and enabled state to all four keys.
        /// </summary>
        private void KeyVisible( bool isVisible ) {
            KeyVisible( isVisible, isVisible, isVisible, isVisible );
        }

        /// <summary>
        /// Each flag sets both Visible and Enabled on its key. Only reference value and scale per
        /// division have their KeyState reset to Normal; the other two keys keep their state.
        /// </summary>
        private void KeyVisible( bool rval, bool sdiv, bool rpos, bool auto ) {
            this._refValue.Visible = rval;
            this._refValue.Enabled = rval;
            this._refValue.KeyState = SoftKeyStates.Normal;
            this._scalePerDiv.Visible = sdiv;
            this._scalePerDiv.Enabled = sdiv;
            this._scalePerDiv.KeyState = SoftKeyStates.Normal;
            this._refPosition.Visible = rpos;
            this._refPosition.Enabled = rpos;
            this._autoScaling.Visible = auto;
            this._autoScaling.Enabled = auto;
        }
    }

}
