/*
 * Builds the X scale soft panel. The span key is always present. Four more keys (reference value,
 * scale per division, reference position and X axis coupled) are added only when the data
 * dictionary is named FM and the AFP option is licensed. OnWindowChanged shows those four keys and
 * binds them to per-window parameters when window 4 or 5 is current, and hides and unbinds them
 * for any other window. It runs once at construction and then on each CurrentWindow change while
 * events are connected.
 */
using System;

using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Controls;
using Agilent.SA.PlatformDatabase;
using MeasCore;
using Syncfusion.Windows.Forms.Tools;

using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

using Agilent.SA.Measurements;
using Agilent.SA.Dsp;

namespace Agilent.SA.Measurements.ADemod
{
	internal class XScalePanelInfo : SoftPanelInfo
	{

		#region Control Declaration
		/// <summary>
		/// Always created, and made the active function in the constructor.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _span;
		/// <summary>
		/// Created only in the FM and licensed case and otherwise left null, so every path that
		/// reaches the four extra keys repeats that same test.
		/// </summary>
		protected IActiveFunctionSoftKeyInfo _refValue;
		protected IActiveFunctionSoftKeyInfo _scalePerDiv;
		protected IRotarySoftKeyInfo _refPosition;
		protected IRotarySoftKeyInfo _xAxisCoupled;
		#endregion

		public XScalePanelInfo(IDataDictionary data, object[] args) 
			: base(data, args)
		{
			// The keys must exist before Initialize, because OnWindowChanged sets their visibility
			// and bindings.
			InitializePanel();
			Initialize();

			ActiveFunction = _span;

			Name = "SpanPanel";
			Title = SoftpanelResources.SpanTitle;
			HelpContext = 27204;
		}

		private void Initialize()
		{
			// Runs the window handler once so the extra keys match the window current at
			// construction, before any CurrentWindow change event arrives.
			if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
			{
				OnWindowChanged(this, EventArgs.Empty);
			}
		}

		private void InitializePanel()
		{
			CreateAndInitSpan();

			if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
			{
				CreateAndInitRefValue();
				CreateAndInitDivValue();
				CreateAndInitRefPos();
				CreateAndInitXAxisCoupled();
			}
		}

		private void CreateAndInitSpan()
		{
			_span = SoftKeyInfoFactory.CreateInstance(_span);
			_span.SetMultilineLabels(SoftpanelResources.Span);
			_span.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Span");
			_span.HelpContext = 27205;
			_span.Position = 0;
			Add(_span);
		}

		private void CreateAndInitRefValue()
		{
			//Ref Value
			_refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
			_refValue.ButtonStyle = ActiveFunctionStyle.Value;
			_refValue.SetMultilineLabels(SoftpanelResources.RefValue);
			_refValue.Enabled = true;
			_refValue.HelpContext = 56031;
			_refValue.KeyState = SoftKeyStates.NotLit;
			_refValue.Name = "_refValue";
			_refValue.UserEnabled = true;
			// Hidden and unbound until OnWindowChanged sees window 4 or 5.
			_refValue.Visible = false;
			_refValue.Position = 1;

			Add(_refValue);
		}
		private void CreateAndInitDivValue()
		{
			//Scale/Div
			_scalePerDiv = SoftKeyInfoFactory.CreateInstance(_scalePerDiv);
			_scalePerDiv.ButtonStyle = ActiveFunctionStyle.Value;
			_scalePerDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
			_scalePerDiv.Enabled = true;
			_scalePerDiv.HelpContext = 56032;
			_scalePerDiv.KeyState = SoftKeyStates.NotLit;
			_scalePerDiv.Name = "_scalePerDiv";
			_scalePerDiv.UserEnabled = true;
			_scalePerDiv.Visible = false;
			_scalePerDiv.Position = 2;
			Add(_scalePerDiv);
		}

		private void CreateAndInitRefPos()
		{
			_refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
			_refPosition.ButtonStyle = RotaryStyle.Radio;
			_refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
			_refPosition.Enabled = true;
			_refPosition.HelpContext = 56033;
			_refPosition.KeyState = SoftKeyStates.NotLit;
			_refPosition.Name = "_refPosition";
			_refPosition.UserEnabled = true;
			_refPosition.Visible = false;
			_refPosition.AddElement(SoftpanelResources.Left, XRefPosition.Left);
			_refPosition.AddElement(SoftpanelResources.Center, XRefPosition.Center);
			_refPosition.AddElement(SoftpanelResources.Right, XRefPosition.Right);
			_refPosition.Position = 3;
			Add(_refPosition);
		}

		private void CreateAndInitXAxisCoupled()
		{
			//X Axis Coupled
			_xAxisCoupled = SoftKeyInfoFactory.CreateInstance(_xAxisCoupled);
			_xAxisCoupled.ButtonStyle = RotaryStyle.Radio;
			_xAxisCoupled.SetMultilineLabels("X Axis Coupled");
			_xAxisCoupled.KeyState = SoftKeyStates.NotLit;
			_xAxisCoupled.UserEnabled = true;
			_xAxisCoupled.Enabled = true;
			// Unlike the other three extra keys, this one starts visible; the OnWindowChanged call
			// made at construction hides it again unless window 4 or 5 is current.
			_xAxisCoupled.Visible = true;
			_xAxisCoupled.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			_xAxisCoupled.Position = 4;
			_xAxisCoupled.HelpContext = 56034;
			Add(_xAxisCoupled);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Same test as InitializePanel: the extra keys exist only in this case, so the handler
			// is wired only when they can be reached.
			if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
			{
				IIntParameter windowParam = _dataDictionary.SafeGet<IIntParameter>("CurrentWindow");
				windowParam.AfterValueChanged += OnWindowChanged;
			}
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			// Must use the same condition as ConnectEvents so that the handler removed is the one
			// that was added.
			if (_dataDictionary.Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
			{
				IIntParameter windowParam = _dataDictionary.SafeGet<IIntParameter>("CurrentWindow");
				windowParam.AfterValueChanged -= OnWindowChanged;
			}
		}

		/// <summary>
		/// Windows 1 to 3 and any unlisted value share the default branch, which hides the four
		/// extra keys and clears their bindings. Windows 4 and 5 show the keys and bind
		/// window-specific parameters; for example, window 5 binds XReferenceLevel5 and
		/// XScalePerDiv5.
		/// </summary>
		private void OnWindowChanged(object sender, EventArgs e)
		{
			IIntParameter windowParam = _dataDictionary.SafeGet<IIntParameter>("CurrentWindow");

			switch (windowParam.Value)
			{
				case 1:
				case 2:
				case 3:
				default:
					{
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
						_xAxisCoupled.Visible = false;

						// Bindings are cleared as well as hidden, so a later switch to window 4 or
						// 5 rebinds them from scratch.
						_refValue.SelectedDataParameter = null;
						_scalePerDiv.SelectedDataParameter = null;
						_refPosition.SelectedEnumParameter = null;
						_xAxisCoupled.SelectedBooleanParameter = null;
					}
					break;
				case 4:
					// Re-checks the name; if it is not FM, this case runs the same hide-and-clear
					// steps as the default.
					if (_dataDictionary.Name == "FM")
					{
						_refValue.Visible = true;
						_scalePerDiv.Visible = true;
						_refPosition.Visible = true;
						_xAxisCoupled.Visible = true;

						InitializeRfEnvView();
					}
					else
					{
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
						_xAxisCoupled.Visible = false;

						_refValue.SelectedDataParameter = null;
						_scalePerDiv.SelectedDataParameter = null;
						_refPosition.SelectedEnumParameter = null;
						_xAxisCoupled.SelectedBooleanParameter = null;
					}
					break;
				case 5:
					if (_dataDictionary.Name == "FM")
					{
						_refValue.Visible = true;
						_scalePerDiv.Visible = true;
						_refPosition.Visible = true;
						_xAxisCoupled.Visible = true;

						InitializeIQView();
					}
					else
					{
						_refValue.Visible = false;
						_scalePerDiv.Visible = false;
						_refPosition.Visible = false;
						_xAxisCoupled.Visible = false;

						_refValue.SelectedDataParameter = null;
						_scalePerDiv.SelectedDataParameter = null;
						_refPosition.SelectedEnumParameter = null;
						_xAxisCoupled.SelectedBooleanParameter = null;
					}
					break;
			}
		}

		/// <summary>
		/// Binds the keys to the window 4 parameters; the coupled key uses the shared XAxisCoupled
		/// parameter, the same one InitializeIQView binds.
		/// </summary>
		private void InitializeRfEnvView()
		{
			_refValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XReferenceLevel4");
			_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XScalePerDiv4");
			_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XReferencePosition4");
			_xAxisCoupled.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAxisCoupled");
		}

		/// <summary>
		/// Window 5 counterpart of InitializeRfEnvView, differing only in the suffix 5 on the
		/// reference, scale and position parameter names.
		/// </summary>
		private void InitializeIQView()
		{
			_refValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XReferenceLevel5");
			_scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XScalePerDiv5");
			_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XReferencePosition5");
			_xAxisCoupled.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAxisCoupled");
		}
	}
}
