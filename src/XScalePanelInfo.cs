/*
 * Abstract base for an X-axis scale panel that builds four keys during construction: reference
 * value, scale per division, a reference-position list (Left, Center, Right) and an auto-scaling
 * list (On, Off). Each key is created and then added in that order. It starts enabled, visible, in
 * the Normal state, with UserEnabled false, and no data parameter is bound here. The constructor
 * runs InitializePanel before Initialize, so a derived class can replace one CreateAndInit step or
 * the whole layout, and Initialize sees every key already built. Public properties give read-only
 * access, while derived classes use the protected fields directly.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public abstract class XScalePanelInfo : SoftPanelInfo
	{
        #region Construction/Initialization
        protected XScalePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }
        protected XScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Both calls are virtual calls from a base constructor, so derived overrides run
            // before the derived constructor body has executed.
            InitializePanel();
            Initialize();
        }
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// An override must assign _refValue, because InitializePanel adds the field right after
        /// this call; the same holds for the other three CreateAndInit methods.
        /// </summary>
        protected virtual void CreateAndInitRefValue()
        {
            _refValue = SoftKeyInfoFactory.CreateInstance(_refValue);
            _refValue.ButtonStyle = ActiveFunctionStyle.Standard;
            _refValue.SetMultilineLabels(SoftpanelResources.RefValue);
            _refValue.Enabled = true;
            _refValue.KeyState = SoftKeyStates.Normal;
            _refValue.Name = "_refValue";
            _refValue.UserEnabled = false;
            _refValue.Visible = true;
        }

        protected virtual void CreateAndInitDivValue()
        {
            _scalePerDiv = SoftKeyInfoFactory.CreateInstance(_scalePerDiv);
            _scalePerDiv.ButtonStyle = ActiveFunctionStyle.Standard;
            _scalePerDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            _scalePerDiv.Enabled = true;
            _scalePerDiv.KeyState = SoftKeyStates.Normal;
            _scalePerDiv.Name = "_scalePerDiv";
            _scalePerDiv.UserEnabled = false;
            _scalePerDiv.Visible = true;
 
        }

        protected virtual void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.ListPopup;
            _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Normal;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;

            // Each list entry pairs a display label with the XRefPositionIQ value the key carries
            // for that choice.
            _refPosition.AddElement(SoftpanelResources.Left, XRefPositionIQ.Left);
            _refPosition.AddElement(SoftpanelResources.Center, XRefPositionIQ.Center);
            _refPosition.AddElement(SoftpanelResources.Right, XRefPositionIQ.Right);		
        }

        protected virtual void CreateAndInitAutoScaling()
        {
            _autoScaling = SoftKeyInfoFactory.CreateInstance(_autoScaling);
            _autoScaling.ButtonStyle = RotaryStyle.ListPopup;
            _autoScaling.SetMultilineLabels(SoftpanelResources.AutoScaling);
            _autoScaling.Enabled = true;
            _autoScaling.KeyState = SoftKeyStates.Normal;
            _autoScaling.Name = "_autoScaling";
            _autoScaling.UserEnabled = false;
            _autoScaling.Visible = true;
            // On carries true and Off carries false.
            _autoScaling.AddElement(SoftpanelResources.On, true);
            _autoScaling.AddElement(SoftpanelResources.Off, false);

        }

        /// <summary>
        /// The panel order follows the call order here: reference value, scale per division,
        /// reference position, then auto scaling.
        /// </summary>
        protected virtual void InitializePanel()
        {
            CreateAndInitRefValue();
            Add(_refValue);

            CreateAndInitDivValue();
            Add(_scalePerDiv);

            CreateAndInitRefPos();
            Add(_refPosition);

            CreateAndInitAutoScaling();
            Add(_autoScaling);
            
            Title = SoftpanelResources.XScaleTitle;
            Name = "XScalePanel";

        }

        #endregion



		#region Data
		protected IActiveFunctionSoftKeyInfo _refValue;
		protected IActiveFunctionSoftKeyInfo _scalePerDiv;
		protected IRotarySoftKeyInfo _refPosition;
        protected IRotarySoftKeyInfo _autoScaling;
		#endregion


		#region Properties

		public IActiveFunctionSoftKeyInfo RefValue
		{
			get { return _refValue; }
		}

		public IActiveFunctionSoftKeyInfo ScalePerDiv
		{
			get { return _scalePerDiv; }
		}

		public IRotarySoftKeyInfo RefPosition
		{
			get { return _refPosition; }
		}

        public IRotarySoftKeyInfo AutoScaling
        {
            get { return _autoScaling; }
        }


	

		#endregion
	}
}
