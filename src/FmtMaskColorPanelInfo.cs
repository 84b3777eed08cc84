/*
 * Builds a mask color soft panel whose keys switch between two sets of data-dictionary parameters,
 * density or spectral, depending on the current ViewType. The constructor fetches every parameter
 * first, then InitializeComponent creates the keys. ConnectEvents subscribes to ViewType changes
 * and rebinds the keys at once, so the bindings match the view even before any change.
 * DisconnectEvents removes that subscription. Only the hue, opacity and preview keys are added to
 * the panel, while the others are created and rebound but not added.
 */
namespace Agilent.SA.Measurements {
	using System;
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application.ResourceCatalog;

	internal class FmtMaskColorPanelInfo : SoftPanelInfo {
		private IIntParameter m_fmtSpectralRed;
		private IIntParameter m_fmtSpectralGreen;
		private IIntParameter m_fmtSpectralBlue;
		private IIntParameter m_fmtSpectralTransparency;
		private IIntParameter m_fmtSpectralEditorTransparency;

		private IIntParameter m_fmtDensityRed;
		private IIntParameter m_fmtDensityGreen;
		private IIntParameter m_fmtDensityBlue;
		private IIntParameter m_fmtDensityTransparency;
		private IIntParameter m_fmtDensityEditorTransparency;

		private IDoubleParameter m_fmtSpectralMaskHue;
		private IDoubleParameter m_fmtSpectralMaskOpacity;
		private IDoubleParameter m_fmtSpectralMaskEditorOpacity;

		private IDoubleParameter m_fmtDensityMaskHue;
		private IDoubleParameter m_fmtDensityMaskOpacity;
		private IDoubleParameter m_fmtDensityMaskEditorOpacity;
	
		private IBooleanParameter m_fmtMaskOpacityPreview;

		private IActiveFunctionSoftKeyInfo m_red;
		private IActiveFunctionSoftKeyInfo m_green;
		private IActiveFunctionSoftKeyInfo m_blue;
		private IActiveFunctionSoftKeyInfo m_transparency;
		private IActiveFunctionSoftKeyInfo m_editorTransparency;
		private IActiveFunctionSoftKeyInfo m_maskHue;
		private IActiveFunctionSoftKeyInfo m_maskOpacity;
		private IActiveFunctionSoftKeyInfo m_maskEditorOpacity;
		private IRotarySoftKeyInfo m_maskOpacityPreview;
		/// <summary>
		/// Selects which parameter set the keys use, and is watched for changes while events are
		/// connected.
		/// </summary>
		private IEnumParameter m_viewType;
		

		public FmtMaskColorPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data) {

			m_viewType = _dataDictionary.SafeGet<IEnumParameter>("ViewType");
			
			m_fmtSpectralRed = _dataDictionary.SafeGet<IIntParameter>("FmtSpectralRed");
			m_fmtSpectralGreen = _dataDictionary.SafeGet<IIntParameter>("FmtSpectralGreen");
			m_fmtSpectralBlue = _dataDictionary.SafeGet<IIntParameter>("FmtSpectralBlue");
			m_fmtSpectralTransparency = _dataDictionary.SafeGet<IIntParameter>("FmtSpectralTransparency");
			m_fmtSpectralEditorTransparency = _dataDictionary.SafeGet<IIntParameter>("FmtSpectralEditorTransparency");
	
			m_fmtDensityRed = _dataDictionary.SafeGet<IIntParameter>("FmtDensityRed");
			m_fmtDensityGreen = _dataDictionary.SafeGet<IIntParameter>("FmtDensityGreen");
			m_fmtDensityBlue = _dataDictionary.SafeGet<IIntParameter>("FmtDensityBlue");
			m_fmtDensityTransparency = _dataDictionary.SafeGet<IIntParameter>("FmtDensityTransparency");
			m_fmtDensityEditorTransparency = _dataDictionary.SafeGet<IIntParameter>("FmtDensityEditorTransparency");

			m_fmtSpectralMaskHue = _dataDictionary.SafeGet<IDoubleParameter>("FmtSpectralMaskHue");
			m_fmtSpectralMaskOpacity = _dataDictionary.SafeGet<IDoubleParameter>("FmtSpectralMaskOpacity");
			m_fmtSpectralMaskEditorOpacity = _dataDictionary.SafeGet<IDoubleParameter>("FmtSpectralMaskEditorOpacity");

			m_fmtDensityMaskHue = _dataDictionary.SafeGet<IDoubleParameter>("FmtDensityMaskHue");
			m_fmtDensityMaskOpacity = _dataDictionary.SafeGet<IDoubleParameter>("FmtDensityMaskOpacity");
			m_fmtDensityMaskEditorOpacity = _dataDictionary.SafeGet<IDoubleParameter>("FmtDensityMaskEditorOpacity");

			// The preview flag is the one parameter shared by both view kinds, so it is bound once
			// and never rebound.
			m_fmtMaskOpacityPreview =	_dataDictionary.SafeGet<IBooleanParameter>("FmtMaskOpacityPreview");

			// This must run after the fetches above because it reads m_fmtMaskOpacityPreview,
			// which would still be null before them.
			InitializeComponent();
		}
	

		/// <summary>
		/// Creates the keys but gives the active-function keys no data parameter.
		/// AssignParametersToSoftkeys supplies those once events are connected, so until then they
		/// have nothing to edit.
		/// </summary>
		private void InitializeComponent()
		{
			m_red = SoftKeyInfoFactory.CreateInstance(m_red);
			m_red.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_red.SetMultilineLabels(SoftpanelResources.MaskRed);
			m_red.HelpContext = -1;

			m_green = SoftKeyInfoFactory.CreateInstance(m_green);
			m_green.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_green.SetMultilineLabels(SoftpanelResources.MaskGreen);
			m_green.HelpContext = -1;
			
			m_blue = SoftKeyInfoFactory.CreateInstance(m_blue);
			m_blue.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_blue.SetMultilineLabels(SoftpanelResources.MaskBlue);
			m_blue.HelpContext = -1;

			m_transparency = SoftKeyInfoFactory.CreateInstance(m_transparency);
			m_transparency.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_transparency.SetMultilineLabels(SoftpanelResources.MaskTransparency);
			m_transparency.HelpContext = -1;

			m_editorTransparency = SoftKeyInfoFactory.CreateInstance(m_editorTransparency);
			m_editorTransparency.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_editorTransparency.SetMultilineLabels(SoftpanelResources.MaskEditorTransparency);
			m_editorTransparency.HelpContext = -1;

			m_maskHue = SoftKeyInfoFactory.CreateInstance(m_maskHue);
			m_maskHue.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_maskHue.SetMultilineLabels(SoftpanelResources.MaskHue);
			m_maskHue.HelpContext = 51034;
			Add(m_maskHue);

			m_maskOpacity = SoftKeyInfoFactory.CreateInstance(m_maskOpacity);
			m_maskOpacity.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_maskOpacity.SetMultilineLabels(SoftpanelResources.MaskOpacity);
			m_maskOpacity.HelpContext = 51035;
			Add(m_maskOpacity);

			m_maskEditorOpacity = SoftKeyInfoFactory.CreateInstance(m_maskEditorOpacity);
			m_maskEditorOpacity.ButtonStyle = ActiveFunctionStyle.ThreePart;
			m_maskEditorOpacity.SetMultilineLabels(SoftpanelResources.MaskEditorOpacity);
			m_maskEditorOpacity.HelpContext = -1;

			m_maskOpacityPreview = SoftKeyInfoFactory.CreateInstance(m_maskOpacityPreview);
			m_maskOpacityPreview.ButtonStyle = RotaryStyle.Boolean;
			m_maskOpacityPreview.SetMultilineLabels(SoftpanelResources.MaskOpacityPreview);
			m_maskOpacityPreview.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			m_maskOpacityPreview.SelectedBooleanParameter = m_fmtMaskOpacityPreview;
			m_maskOpacityPreview.HelpContext = 51036;
			Add(m_maskOpacityPreview);

			this.Title = SoftpanelResources.MaskColorTitle;
			HelpContext = 51043;
		}

		/// <summary>
		/// Subscribes before the first manual call, so a ViewType change that comes after this
		/// point always triggers a rebind.
		/// </summary>
		protected override void ConnectEvents() {
			m_viewType.AfterValueChanged += new EventHandler(this.AssignParametersToSoftkeys);
			// The handler ignores its sender and event arguments, so null is passed and the call
			// only syncs the bindings to the current view.
			this.AssignParametersToSoftkeys(this, null);

			base.ConnectEvents();
		}
		protected override void DisconnectEvents() {
			// A new delegate over the same target and method compares equal to the one subscribed,
			// so this removes the earlier handler.
			m_viewType.AfterValueChanged -= new EventHandler(this.AssignParametersToSoftkeys);

			base.DisconnectEvents();
		}

		/// <summary>
		/// Rebinds all eight active-function keys to one parameter set as a group, so the keys
		/// never mix density and spectral values.
		/// </summary>
		private void AssignParametersToSoftkeys(object sender, EventArgs e)
		{
			// Converts the enum parameter's value to the view type so it can be compared against
			// named cases.
			var prevType = (Agilent.SA.Types.GpsaViewType)(m_viewType.Value);
				
			// Only the two density views pick the density set. For example, DensityBlack binds
			// m_red to FmtDensityRed, while any other view type falls to the else branch.
			if (prevType == Agilent.SA.Types.GpsaViewType.DensityClear ||
				prevType == Agilent.SA.Types.GpsaViewType.DensityBlack) 
			{
				m_red.SelectedDataParameter = m_fmtDensityRed;
				m_green.SelectedDataParameter = m_fmtDensityGreen;
				m_blue.SelectedDataParameter = m_fmtDensityBlue;
				m_editorTransparency.SelectedDataParameter = m_fmtDensityEditorTransparency;
				m_transparency.SelectedDataParameter = m_fmtDensityTransparency;
				m_maskHue.SelectedDataParameter = m_fmtDensityMaskHue;
				m_maskOpacity.SelectedDataParameter = m_fmtDensityMaskOpacity;
				m_maskEditorOpacity.SelectedDataParameter = m_fmtDensityMaskEditorOpacity;
			}
			else
			{
				// This branch covers every view type that is not a density view and binds the
				// spectral parameters.
				m_red.SelectedDataParameter = m_fmtSpectralRed;
				m_green.SelectedDataParameter = m_fmtSpectralGreen;
				m_blue.SelectedDataParameter = m_fmtSpectralBlue;
				m_editorTransparency.SelectedDataParameter = m_fmtSpectralEditorTransparency;
				m_transparency.SelectedDataParameter = m_fmtSpectralTransparency;
				m_maskHue.SelectedDataParameter = m_fmtSpectralMaskHue;
				m_maskOpacity.SelectedDataParameter = m_fmtSpectralMaskOpacity;
				m_maskEditorOpacity.SelectedDataParameter = m_fmtSpectralMaskEditorOpacity;
			}
		}
	}
}
