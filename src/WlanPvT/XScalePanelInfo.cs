/*
 * Builds an X Scale soft panel for the WLAN power-versus-time views with four keys: reference
 * value, scale per division, reference position and auto scaling. Their bound parameters and help
 * contexts follow whichever view and result window is current. The constructor expects exactly one
 * argument, the PvTViewContainer, then creates the keys and binds them once. While events are
 * connected, three events all run UpdateContextWlan: changes of the ViewSwitch parameter, the
 * container's ActiveViewDisplayed and the current view's ActiveResultWindowChanged. That method
 * rebinds the keys, or hides them when no matching graph window is current.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.WlanPvT;
using IDataObject = Keysight.SA.Data.IDataObject;

namespace Agilent.SA.Measurements.WlanPvT
{
    public class XScalePanelInfo : SoftPanelInfo
    {

        #region Member Variables

        /// <summary>
        /// These four keys are created in InitializePanel and rebound by UpdateContextWlan; they
        /// stay null if the constructor returns early.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_refValue=null;
        private IActiveFunctionSoftKeyInfo m_scaleDiv=null;
        private IRotarySoftKeyInfo m_refPosition=null;
        private IRotarySoftKeyInfo m_autoScaling = null;
        private PvTViewContainer _viewContainer = null;
        /// <summary>
        /// The ResultsView whose ActiveResultWindowChanged event carries UpdateContextWlan, or
        /// null. Only HookResultsView changes it, which keeps the handler on at most one view.
        /// </summary>
        private ResultsView _subscribedView = null;
        /// <summary>
        /// Set by ConnectEvents and cleared by DisconnectEvents; HookResultsView reads it to decide
        /// whether any view should hold the handler.
        /// </summary>
        private bool _eventsConnected = false;

        #endregion // #region Member Variables


        public XScalePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // With any other argument count, no container is stored and no keys are created.
            if (args.Length != 1)
            {
                return;
            }
            // Initialize the XScale softkeys
            _viewContainer= args[0] as PvTViewContainer;
            InitializePanel();
            // Binding once here makes the keys match the current view before any event has fired.
            UpdateContextWlan(this, EventArgs.Empty);
        }

        #region Initialization Functions

        private void InitializePanel()
        {
            this.m_refValue = SoftKeyInfoFactory.CreateInstance(m_refValue);
            this.m_scaleDiv = SoftKeyInfoFactory.CreateInstance(m_scaleDiv);
            this.m_refPosition = SoftKeyInfoFactory.CreateInstance(m_refPosition);
            this.m_autoScaling = SoftKeyInfoFactory.CreateInstance(m_autoScaling);

            m_refValue.ButtonStyle = ActiveFunctionStyle.Entry;
            m_refValue.LabelText1 = SoftpanelResources.RefValue;
            // Position values 0 to 3 set the order of the four keys on the panel.
            m_refValue.Position = 0;

            m_scaleDiv.ButtonStyle = ActiveFunctionStyle.Entry;
            m_scaleDiv.LabelText1 = SoftpanelResources.ScalePerDiv;
            m_scaleDiv.Position = 1;

            // Left, Center and Right are added in that order as the reference position choices.
            m_refPosition.AddElement(SoftpanelResources.Left, XRefPosition.Left);
            m_refPosition.AddElement(SoftpanelResources.Center, XRefPosition.Center);
            m_refPosition.AddElement(SoftpanelResources.Right, XRefPosition.Right);
            m_refPosition.ButtonStyle = RotaryStyle.Toggle;
            m_refPosition.LabelText1 = SoftpanelResources.ReferencePosition;
            m_refPosition.Position = 2;

            m_autoScaling.AddElement(SoftpanelResources.On, SoftpanelResources.Off); 
            m_autoScaling.ButtonStyle = RotaryStyle.Push;
            m_autoScaling.LabelText1 = SoftpanelResources.AutoScaling;
            m_autoScaling.Position = 3; 
          
            this.Add(m_refValue);
            this.Add(m_scaleDiv);
            this.Add(m_refPosition);
            this.Add(m_autoScaling);

            // SoftPanel_ActiveContext runs on context activation and chooses the starting active
            // key.
            this.ActiveContext = new EventHandler(SoftPanel_ActiveContext);

            this.Title = SoftpanelResources.XScaleTitle;
        }

        #endregion // #region Initialization Functions

        #region Overrides

        protected override void ConnectEvents()
        {
            // SafeGet can return null, so the ViewSwitch subscription is skipped when the
            // dictionary holds no such parameter.
            base.ConnectEvents();
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null)
            {
                viewSwitch.AfterValueChanged += UpdateContextWlan;
            } 
            // Must be set before HookResultsView runs, since that method attaches to no view while
            // this flag is false.
            _eventsConnected = true;

            //it's not loaded yet, but when it is, add our context handler
            if(_viewContainer != null)
            {
                // The view that is current when events connect gets the handler. The container
                // shows a newly switched view later, so each view it shows rebinds the keys and
                // moves the handler; DisconnectEvents removes it from the view it was moved to.
                HookResultsView();
                _viewContainer.ActiveViewDisplayed += UpdateContextWlan;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            if (viewSwitch != null)
            {
                viewSwitch.AfterValueChanged -= UpdateContextWlan;
            } 
            // Clearing the flag first makes the HookResultsView call below find no current view,
            // so it detaches the handler from whichever view holds it.
            _eventsConnected = false;
            //remove our active context handler
            if (_viewContainer != null)
            {
                _viewContainer.ActiveViewDisplayed -= UpdateContextWlan;
                HookResultsView();
            }
        }

        /// <summary>
        /// Keeps the window handler on the view that is current while the events are connected,
        /// and on no view otherwise.
        /// </summary>
        private void HookResultsView()
        {
            // Example: with events connected and a ResultsView current that differs from
            // _subscribedView, the old view loses the handler and the new one gains it. A second
            // call with nothing changed returns at the equality check, so the handler is never
            // added twice.
            ResultsView current = _eventsConnected && _viewContainer != null ? _viewContainer.CurrentView as ResultsView : null;
            if (current == _subscribedView)
                return;
            if (_subscribedView != null)
                _subscribedView.ActiveResultWindowChanged -= UpdateContextWlan;
            _subscribedView = current;
            if (current != null)
                current.ActiveResultWindowChanged += UpdateContextWlan;
        }

        private void UpdateContextWlan(object sender, EventArgs e)
        {
            // Rehooking first moves the window handler onto the view that has just become current,
            // so later window changes in that view also reach this method.
            HookResultsView();
            // The rebinding is passed to ControlsHelper.SafeBeginInvoke with the container as
            // target instead of running inline.
            ControlsHelper.SafeBeginInvoke( _viewContainer, new MethodInvoker(delegate
			{
                if (SoftPanel != null && SoftPanel.ActiveFunction != null)
                {
                    // If the active function is editing the currently bound reference value or
                    // scale parameter, that selection is cleared before the keys are rebound. This
                    // stops it pointing at a parameter the keys may no longer show.
                    if (SoftPanel.ActiveFunction.SelectedObject == m_refValue.SelectedDataParameter || SoftPanel.ActiveFunction.SelectedObject == m_scaleDiv.SelectedDataParameter)
                    {
                        SoftPanel.ActiveFunction.SelectedObject = null;
                    }
                }

				IEnumParameter viewSwitch = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
				// ViewSwitch is cast to ViewSelect and compared with PvTViewContainer.Views values
				// cast the same way. The cases match only when both enums give these views the
				// same underlying numbers.
				switch ((ViewSelect)((IDataObject)viewSwitch).Value)
				{
					case (ViewSelect)PvTViewContainer.Views.RFEnvelope:
						{
							// Only a ResultControl window in the RF envelope view takes the keys.
							// A lookup that returns null leaves that key bound to whatever it held
							// before.
							if (_viewContainer.RfEnvelopeView.CurrentWindow is ResultControl)
							{
								ITimeParameter pvtRfEnvRefValue = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
								if (pvtRfEnvRefValue != null)
								{
									m_refValue.SelectedDataParameter = pvtRfEnvRefValue;
								}
								ITimeParameter pvtRfEnvScaleDiv = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
								if (pvtRfEnvScaleDiv != null)
								{
									m_scaleDiv.SelectedDataParameter = pvtRfEnvScaleDiv;
								}

								IEnumParameter pvtRfEnvRefPos = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
								if (pvtRfEnvRefPos != null)
								{
									m_refPosition.SelectedEnumParameter = pvtRfEnvRefPos;
								}

								IBooleanParameter pvtRfEnvAutoScale = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
								if (pvtRfEnvAutoScale != null)
								{
									m_autoScaling.SelectedBooleanParameter = pvtRfEnvAutoScale;
								}

                                // Help contexts are set per view along with the bindings. The Rise
                                // and Fall branches below use one identical set.
                                this.HelpContext = 46043;
                                m_refValue.HelpContext = 46044;
                                m_scaleDiv.HelpContext = 46046;
                                m_refPosition.HelpContext = 46048;
                                m_autoScaling.HelpContext = 46050;

                                KeyVisible(true);
							}
							else
							{
                                KeyVisible(false);
							}
						}
						break;
					case (ViewSelect)PvTViewContainer.Views.RiseandFall:
						{
							// Rise and Fall graphs share one view, so the type of the current
							// window decides whether the Rise or the Fall parameters are bound.
							if (_viewContainer.RiseAndFallView.CurrentWindow is PvTRiseGraphControl)
							{
								ITimeParameter pvtRiseRefValue = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Rise");
								if (pvtRiseRefValue != null)
								{
									m_refValue.SelectedDataParameter = pvtRiseRefValue;
								}
								ITimeParameter pvtRiseScaleDiv = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Rise");
								if (pvtRiseScaleDiv != null)
								{
									m_scaleDiv.SelectedDataParameter = pvtRiseScaleDiv;
								}

								IEnumParameter pvtRiseRefPos = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise");
								if (pvtRiseRefPos != null)
								{
									m_refPosition.SelectedEnumParameter = pvtRiseRefPos;
								}

								IBooleanParameter pvtRiseAutoScale = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise");
								if (pvtRiseAutoScale != null)
								{
									m_autoScaling.SelectedBooleanParameter = pvtRiseAutoScale;
								}

                                this.HelpContext = 46043;
                                m_refValue.HelpContext = 46045;
                                m_scaleDiv.HelpContext = 46047;
                                m_refPosition.HelpContext = 46049;
                                m_autoScaling.HelpContext = 46051;
                                KeyVisible(true);
							}
							else if (_viewContainer.RiseAndFallView.CurrentWindow is PvTFallGraphControl)
							{
								ITimeParameter pvtFallRefValue = _dataDictionary.SafeGet<ITimeParameter>("PVT_XRefLevel_Fall");
								if (pvtFallRefValue != null)
								{
									m_refValue.SelectedDataParameter = pvtFallRefValue;
								}
								ITimeParameter pvtFallScaleDiv = _dataDictionary.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
								if (pvtFallScaleDiv != null)
								{
									m_scaleDiv.SelectedDataParameter = pvtFallScaleDiv;
								}

								IEnumParameter pvtFallRefPos = _dataDictionary.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall");
								if (pvtFallRefPos != null)
								{
									m_refPosition.SelectedEnumParameter = pvtFallRefPos;
								}

								IBooleanParameter pvtFallAutoScale = _dataDictionary.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
								if (pvtFallAutoScale != null)
								{
									m_autoScaling.SelectedBooleanParameter = pvtFallAutoScale;
								}

                                this.HelpContext = 46043;
                                m_refValue.HelpContext = 46045;
                                m_scaleDiv.HelpContext = 46047;
                                m_refPosition.HelpContext = 46049;
                                m_autoScaling.HelpContext = 46051;
                                KeyVisible(true);
							}
							else
							{
                                // Any other window in this view hides and disables all four keys,
                                // and their last bindings stay in place.
                                KeyVisible(false);
							}
						}
						break;
					// Views other than the two above also hide and disable the keys.
					default:
						{
                            KeyVisible(false);
						}
						break;
				}
			}   ));  
        }

        /// <summary>
        /// Visible and Enabled always change together, so no key is left hidden but enabled, or
        /// shown but disabled.
        /// </summary>
        private void KeyVisible(bool isVisible)
        {
            m_refValue.Visible =  isVisible;
            m_refValue.Enabled =  isVisible;
            m_scaleDiv.Visible =  isVisible;
            m_scaleDiv.Enabled =  isVisible;
            m_refPosition.Visible = isVisible;
            m_refPosition.Enabled = isVisible;
            m_autoScaling.Visible =  isVisible;
            m_autoScaling.Enabled =  isVisible;    
        }

        /// <summary>
        /// Acts only on a fresh activation (IsPrevious false) and then makes the Ref Value key the
        /// current active function. On a return to a previous context it does nothing.
        /// </summary>
        void SoftPanel_ActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs args = e as ActiveContextEventArgs;
            if (args != null && !args.IsPrevious)
            {
                SoftPanel.CurrentActiveFunction = m_refValue.SoftKey as ActiveFunctionButton;
            }
        }

        #endregion // #region Overrides
    }

}
