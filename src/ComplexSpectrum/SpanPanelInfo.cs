/*
 * Builds two soft-key panels for the complex spectrum measurement. The first is a span panel with
 * a single active-function key bound to the frequency parameter "SPEC_Span". The second is an IQ
 * variant of the X-scale panel that rebinds inherited keys to IQ time parameters and builds its
 * own reference-position key through the CreateAndInitRefPos override. Each constructor runs the
 * base constructor first, then creates keys, adds them to the panel and assigns help ids, in that
 * order.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Applications.DialogEditor.SoftPanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Localization;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.ApplicationFramework.Datadictionary;
using Keysight.SA.Data;
using Keysight.SA.Utility;
using Agilent.SA.PhysicsInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    class SpanPanelInfo : SoftPanelInfo
    {

        /// <summary>
        /// Also made the panel's active function; SetHelpContext uses it without a null check, so
        /// CreateKeys must assign it before the constructor finishes.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo _Span;

        
		/// <summary>
		/// Initializes a new instance of the <see cref="SpanPanelInfo"/> class.
		/// </summary>
		/// <param name="data">DataUnitStore associated with the measurement.</param>
        public SpanPanelInfo(IDataDictionary data) : this(data, new object[0]) { }

        public SpanPanelInfo(IDataDictionary data, object[] args)
            : base(data,args)
        {
            Name = "XScale";
            Title = SoftpanelResources.XScale;

            // Keys must exist before AddKeys runs, because AddKeys silently skips a null _Span.
            CreateKeys( args );

            AddKeys( args );

			SetHelpContext();
        }

        /// <summary>
        /// Virtual so derived panels can replace the key set; the args array is passed through but
        /// not read here.
        /// </summary>
        virtual protected void CreateKeys(object[] args)
        {
			_Span = SoftKeyInfoFactory.CreateInstance(_Span);
            _Span.SetMultilineLabels(SoftpanelResources.Span);
            _Span.Position = 0;
            _Span.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Span");
   
            ActiveFunction = _Span;
        }

        virtual protected void AddKeys(object[] args)
        {
            if (_Span != null)
                Add(_Span);
        }

        void SetHelpContext()
        {
            HelpContext = 10050;
            // The panel and its single key get separate help ids: 10050 for the panel and 10001
            // for the span key.
            _Span.HelpContext = 10001;
        }
	}

    class XScaleIQPanelInfo : XScalePanelInfo
    {
        public XScaleIQPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Runs after the base XScalePanelInfo constructor, so it relies on the inherited keys
            // already existing and binds them to the IQ parameters.
            BindKeys(data);

            SetHelpContext();
        }

        virtual protected void BindKeys(IDataDictionary data)
        {
            _refValue.SelectedDataParameter = data.SafeGet<ITimeParameter>("SPEC_XRefLevelIQ");
            _scalePerDiv.SelectedDataParameter = data.SafeGet<ITimeParameter>("SPEC_XScalePerDivIQ");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("SPEC_XAutoScaleIQ");
            // The reference value key becomes the active function, replacing whatever the base
            // panel chose.
            ActiveFunction = _refValue;
        }

        protected override void CreateAndInitRefPos()
        {

            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.NoElements;
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Normal;
            _refPosition.Name = "_refPosition";
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;


            // Three elements map display labels to XRefPositionEnum values, in the order Left,
            // Center, Right.
            _refPosition.AddElement(SoftpanelResources.Left, XRefPositionEnum.Left);
            _refPosition.AddElement(SoftpanelResources.Center, XRefPositionEnum.Center);
            _refPosition.AddElement(SoftpanelResources.Right, XRefPositionEnum.Right);

            _refPosition.HelpContext = 10004;

            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SPEC_XRefPositionIQ");

        }

        void SetHelpContext()
        {
            HelpContext = 10050;
            _refValue.HelpContext = 10002;
            _scalePerDiv.HelpContext = 10003;
            _autoScaling.HelpContext = 10005;

        }

        
    }
}
