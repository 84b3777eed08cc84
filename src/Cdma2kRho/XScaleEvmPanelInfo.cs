/*
 * Specializes the base X-scale panel for the EVM trace. Right after base(data), the constructor
 * sets help contexts on the four inherited keys, so the base constructor must already have created
 * them. It then binds each key to its EVM-specific dictionary parameter and lists the Left, Center
 * and Right reference positions. The CreateAndInitRefPos override builds the reference position
 * key as a regular rotary with a multiline label.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    class XScaleEvmPanelInfo : XScalePanelInfo
    {
        public XScaleEvmPanelInfo( Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 26311;

            this._refValue.HelpContext = 26313;
            this._scalePerDiv.HelpContext = 26317;
            this._refPosition.HelpContext = 26321;
            this._autoScaling.HelpContext = 26325;

            //Fetch required data dictionary params
            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivEvm");
            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleRefEvm");
            // The enum binding is set first. Each AddElement then pairs a display string with an
            // XRefPosition value, in the order Left, Center, Right.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            _refPosition.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Left, XRefPosition.Left);
            _refPosition.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Center, XRefPosition.Center);
            _refPosition.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Right, XRefPosition.Right);
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");
        }

        /// <summary>
        /// The key is created fresh through the factory, and every display property is set
        /// explicitly rather than inherited.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            //Reference Position
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.ButtonStyle = RotaryStyle.Regular;
            _refPosition.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Regular;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
        }
    }
}
