/*
 * Binds the amplitude (Y) scale keys (reference value, scale per division, reference position and
 * auto-scaling) to the dictionary parameters of the graph window selected in the view container.
 * The constructor keeps the container and sets help contexts for the measurement mode.
 * ConnectEvents subscribes to the container's window-change event. Both that event and panel
 * activation call SwitchPanels, which picks the RF-envelope or spectrum parameter set from the
 * runtime type of the current window. For any other window type it hides all four keys and clears
 * the active function's target.
 */
using System;

using Agilent.SA.Vsa;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Orfs
{
	public class OrfsAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		/// <summary>
		/// Set only when the first constructor argument is an OrfsViewContainer; otherwise it stays
		/// null and ConnectEvents adds no window-change handler.
		/// </summary>
		protected OrfsViewContainer m_viewContainer;
		/// <summary>
		/// Looked up by name with an as-cast, so it is null if the "MeasMethod" entry is not an
		/// IEnumParameter; no other member of this class reads it.
		/// </summary>
		protected IEnumParameter m_measMethod;

		public OrfsAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
			this.m_measMethod = dic["MeasMethod"] as IEnumParameter;
			// Activation is wired before the container check, so it is set whatever the
			// constructor arguments hold.
			this.ActiveContext = new EventHandler(this.OnActivated);
			// The length test comes before indexing, so an empty argument array skips all
			// mode-specific setup.
			if ((constructorArgs.Length != 0) && (constructorArgs[0] != null))
			{
				OrfsViewContainer m_viewContainer = constructorArgs[0] as OrfsViewContainer;
				if (m_viewContainer != null)
				{
					this.m_viewContainer = m_viewContainer;
					// Only the two listed modes assign help contexts; any other mode keeps the
					// base-class values. Each return ends the constructor, since nothing follows
					// the switch.
					switch (this.m_viewContainer.MeasMode)
					{
						case MeasMode.McsMeas:
							base.HelpContext = 0x36e6;
							base._refValue.HelpContext = 0x36b6;
							base._scalePerDiv.HelpContext = 0x36b8;
							base._refPosition.HelpContext = 0x36b9;
							base._autoScaling.HelpContext = 0x36ba;
							return;

						case MeasMode.ConstEnvMeas:
							base.HelpContext = 0x2b30;
							base._refValue.HelpContext = 0x2afe;
							base._scalePerDiv.HelpContext = 0x2b00;
							base._refPosition.HelpContext = 0x2b01;
							base._autoScaling.HelpContext = 0x2b02;
							return;
					}
				}
			}
		}

		/// <summary>
		/// Creates the four keys in this order through the base helpers; their parameter bindings
		/// are assigned later by SwitchPanels.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			base.CreateAndInitRefValue();
			base.CreateAndInitDivValue();
			base.CreateAndInitRefPos();
			base.CreateAndInitAutoScaling();
		}

		/// <summary>
		/// Empty override without a base call, so the base class's Initialize body does not run for
		/// this panel.
		/// </summary>
		protected override void Initialize()
		{
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			if (this.m_viewContainer != null)
			{
				this.m_viewContainer.SelectedWindowChanged += new EventHandler(this.OnSelectedWindowChanged);
			}
		}

		/// <summary>
		/// A new delegate for the same method and target compares equal, so this removes the
		/// handler added in ConnectEvents.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			if (this.m_viewContainer != null)
			{
				this.m_viewContainer.SelectedWindowChanged -= new EventHandler(this.OnSelectedWindowChanged);
			}
		}
		/// <summary>
		/// A window change passes false, so the current active function is not forced onto the
		/// reference-value key.
		/// </summary>
		protected void OnSelectedWindowChanged(object sender, EventArgs e)
		{
			this.SwitchPanels(false);
		}
		/// <summary>
		/// Refreshes both key states before rebinding. A reactivation flagged IsPrevious passes
		/// false, which keeps the active function where it can. Any other activation passes true,
		/// including one whose args are not ActiveContextEventArgs, so the reference-value key
		/// becomes active.
		/// </summary>
		protected void OnActivated(object sender, EventArgs e)
		{

			base.UpdateKeyState1();
            base.UpdateKeyState2();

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
		/// The choice depends only on the runtime type of CurrentWindow. For example, with a
		/// SpectrumGraphControl selected and setActiveFunction true, _refValue is bound to
		/// "YRefValue", _autoScaling to "YAutoScaleSpectrum", and the reference-value key becomes
		/// the current active function.
		/// </summary>
		protected void SwitchPanels(bool setActiveFunction)
		{
            if (m_viewContainer.CurrentWindow is RfEnvelopeGraphControl)
			{
				_refValue.SelectedDataParameter = _dataDictionary["YRefValueRfEnv"] as INumericParameter;
				_refValue.Visible = true;
			    _refValue.KeyState = SoftKeyStates.Normal;

				_scalePerDiv.SelectedDataParameter = (IParameter) (_dataDictionary["YScalePerDivRfEnv"] as INumericParameter);
				_scalePerDiv.Visible = true;
                _scalePerDiv.KeyState = SoftKeyStates.Normal;

                _refPosition.SelectedEnumParameter = _dataDictionary["YRefPosRfEnv"] as IEnumParameter;
				_refPosition.Visible = true;

				_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScaleRfEnv");
				_autoScaling.Visible = true;

                // Reference value has priority: it becomes active when requested or when the
                // active function already targets its new parameter. Otherwise scale per division
                // is made active only if it is the target, and in every other case
                // CurrentActiveFunction is left as it was.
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
				_refValue.SelectedDataParameter = _dataDictionary["YRefValue"] as INumericParameter;
				_refValue.Visible = true;
                _refValue.KeyState = SoftKeyStates.Normal;

				_scalePerDiv.SelectedDataParameter = (IParameter) (_dataDictionary["YScalePerDiv"] as INumericParameter);
				_scalePerDiv.Visible = true;
                _scalePerDiv.KeyState = SoftKeyStates.Normal;

                _refPosition.SelectedEnumParameter = _dataDictionary["YRefPosition"] as IEnumParameter;
				_refPosition.Visible = true;

				_autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScaleSpectrum");
				_autoScaling.Visible = true;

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
                // Reached for a window that is neither graph type: all four keys are hidden and
                // the active function's target is cleared.
                _refValue.Visible = false;
                _scalePerDiv.Visible = false;
                _refPosition.Visible = false;
                _autoScaling.Visible = false;
                ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject = null;
            }
		}
	}
}
