/*
 * Keeps the horizontal (X) scale keys bound to the parameters of the graph window selected in the
 * view container. RF-envelope windows use the *RfEnv entries and spectrum windows use the
 * *Spectrum entries. The constructor stores the container and sets help contexts by mode, and it
 * wires activation only when a container is found. ConnectEvents adds the window-change handler.
 * Both paths call SwitchPanels, which also reassigns the help contexts of the reference-value and
 * scale-per-division keys, because those depend on the window as well as on the mode.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
	public class OrfsXScalePanelInfo : XScalePanelInfo
    {
        // Fields
        protected OrfsViewContainer m_viewContainer;

        // Methods
		public OrfsXScalePanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
			// Only the panel, reference-position and auto-scaling help contexts are set here; the
			// other two keys get theirs in SwitchPanels once the window type is known.
			if ((constructorArgs.Length != 0) && (constructorArgs[0] != null))
			{
				OrfsViewContainer m_viewContainer = constructorArgs[0] as OrfsViewContainer;
				if (m_viewContainer != null)
				{
					this.m_viewContainer = m_viewContainer;
					// Modes other than the two listed keep the base help contexts.
					switch (this.m_viewContainer.MeasMode)
					{
						case MeasMode.McsMeas:
							base.HelpContext = 0x36b3;
                            base._refPosition.HelpContext = 0x36b4;
                            base._autoScaling.HelpContext = 0x36b5;
							break;

						case MeasMode.ConstEnvMeas:
							base.HelpContext = 0x2af9;
                            base._refPosition.HelpContext = 0x2afc;
                            base._autoScaling.HelpContext = 0x2afd;
							break;
					}
					// Activation is wired only inside this branch, so a panel built without a
					// container never calls SwitchPanels on activation.
					this.ActiveContext = new EventHandler(this.OnActivated);
				}
			}
        }

        /// <summary>
        /// Empty override without a base call, so the base Initialize body is skipped.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Subscribes only when a container exists, so the X bindings follow the selected graph
        /// window.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

			if (this.m_viewContainer != null)
			{
				this.m_viewContainer.SelectedWindowChanged += new System.EventHandler(OnSelectedWindowChanged);
			}
		}
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

			if (this.m_viewContainer != null)
			{
				// An equal delegate for the same method and target removes the handler added in
				// ConnectEvents.
				this.m_viewContainer.SelectedWindowChanged -= new System.EventHandler(OnSelectedWindowChanged);
			}
		}
		/// <summary>
		/// IsPrevious reactivation passes false to keep the active function; every other activation
		/// makes the reference-value key active. No key-state refresh happens here, unlike the
		/// Y-scale panel.
		/// </summary>
		protected void OnActivated(object sender, EventArgs e)
		{
			ActiveContextEventArgs args = e as ActiveContextEventArgs;
			if ((args != null) && args.IsPrevious)
			{
				this.SwitchPanels(false);
			}
			else
			{
				this.SwitchPanels(true);
			}
		}

		/// <summary>
		/// A window change passes false, so the reference-value key is not forced to become active.
		/// </summary>
		protected void OnSelectedWindowChanged(object sender, System.EventArgs e)
		{
			this.SwitchPanels(false);
		}

        /// <summary>
        /// Example: with an RfEnvelopeGraphControl selected in McsMeas mode, _refValue binds to
        /// "XRefValueRfEnv" and takes help context 0x36b0. If the active function already targets
        /// that parameter, it stays on the reference-value key.
        /// </summary>
        protected void SwitchPanels(bool setActiveFunction)
        {
            if (m_viewContainer.CurrentWindow is RfEnvelopeGraphControl)
			{
				_refValue.SelectedDataParameter = _dataDictionary["XRefValueRfEnv"] as INumericParameter;
				_refValue.Visible = true;
			    _refValue.KeyState = SoftKeyStates.Normal;

				_scalePerDiv.SelectedDataParameter = (IParameter) (_dataDictionary["XScalePerDivRfEnv"] as INumericParameter);
                _scalePerDiv.Visible = true;
                _scalePerDiv.KeyState = SoftKeyStates.Normal;

                _refPosition.SelectedEnumParameter = _dataDictionary["XRefPosRfEnv"] as IEnumParameter;
				_refPosition.Visible = true;

				_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScaleRfEnv");
				_autoScaling.Visible = true;

				// Help contexts here depend on both mode and window. In any other mode the
				// previous values remain, which may be those set for the other window type.
				switch (this.m_viewContainer.MeasMode)
				{
					case MeasMode.McsMeas:
						base._refValue.HelpContext = 0x36b0;
						base._scalePerDiv.HelpContext = 0x36cd;
						break;

					case MeasMode.ConstEnvMeas:
						base._refValue.HelpContext = 0x2af8;
						base._scalePerDiv.HelpContext = 0x2aff;
						break;
				}

                // Reference value has priority over scale per division. If neither key is
                // requested or targeted, CurrentActiveFunction is left unchanged.
                if (setActiveFunction || 
                    (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _refValue.SelectedDataParameter))
                {
                    ((SoftPanel)SoftPanel).CurrentActiveFunction = _refValue.SoftKey as ActiveFunctionButton;
                }
                else if (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _scalePerDiv.SelectedDataParameter)
                {
                    ((SoftPanel)SoftPanel).CurrentActiveFunction = _scalePerDiv.SoftKey as ActiveFunctionButton;
                }
			}
			else if (m_viewContainer.CurrentWindow is SpectrumGraphControl)
			{
				_refValue.SelectedDataParameter = _dataDictionary["XRefValueSpectrum"] as INumericParameter;
				_refValue.Visible = true;
                _refValue.KeyState = SoftKeyStates.Normal;

                _scalePerDiv.SelectedDataParameter = (IParameter) (_dataDictionary["XScalePerDivSpectrum"] as INumericParameter);
                _scalePerDiv.Visible = true;
                _scalePerDiv.KeyState = SoftKeyStates.Normal;

                _refPosition.SelectedEnumParameter = _dataDictionary["XRefPosSpectrum"] as IEnumParameter;
				_refPosition.Visible = true;

				_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScaleSpectrum");
				_autoScaling.Visible = true;

				switch (this.m_viewContainer.MeasMode)
				{
					case MeasMode.McsMeas:
						base._refValue.HelpContext = 0x36b2;
						base._scalePerDiv.HelpContext = 0x36ce;
						break;

					case MeasMode.ConstEnvMeas:
						base._refValue.HelpContext = 0x2afa;
						base._scalePerDiv.HelpContext = 0x2b15;
						break;
				}

                if (setActiveFunction || 
                    (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _refValue.SelectedDataParameter))
                {
                    ((SoftPanel)SoftPanel).CurrentActiveFunction = _refValue.SoftKey as ActiveFunctionButton;
                }
                else if (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _scalePerDiv.SelectedDataParameter)
                {
                    ((SoftPanel)SoftPanel).CurrentActiveFunction = _scalePerDiv.SoftKey as ActiveFunctionButton;
                }
			}
	        else
	        {
                // The window is neither graph type, so all four keys are hidden and the active
                // function's target is cleared.
                _refValue.Visible = false;
                _scalePerDiv.Visible = false;
                _refPosition.Visible = false;
                _autoScaling.Visible = false;
                ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject = null;
            }
        }
    }
}
