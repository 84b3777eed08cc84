/*
 * Provides X-axis scale panels for the rho 1xEV trace views. The common base sets the panel help
 * and builds a reference-position key with fixed Left, Center and Right choices. Each subclass
 * binds the reference value, scale-per-division, reference position and auto-scale keys to its own
 * trace's parameters by name, and then assigns help IDs. The code domain variant binds integer
 * parameters and hides the auto-scale key.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using System.Resources;
using Agilent.SA.Data;


namespace Agilent.SA.Measurements.RhoCdma1xev
{
	class Rho1xevXScalePanelInfo : XScalePanelInfo
	{
        public Rho1xevXScalePanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 28385;
        }

        /// <summary>
        /// Replaces the base reference-position key. The enum parameter that each subclass binds
        /// picks among these three XRefPosition entries.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.SetMultilineLabels(ResourceCatalog.SoftpanelResources.ReferencePosition);
            _refPosition.Enabled = true;
            _refPosition.KeyState = SoftKeyStates.Blue;
            _refPosition.Name = ResourceCatalog.SoftpanelResources.ReferencePosition;
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Left, XRefPosition.Left);
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Center, XRefPosition.Center);
            _refPosition.AddElement(ResourceCatalog.SoftpanelResources.Right, XRefPosition.Right);
        }
	}

	class XScaleEvmPanelInfo : Rho1xevXScalePanelInfo
	{
        public XScaleEvmPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Runs after the base constructor, which must already have created these four keys,
            // because they are used here without being created first.
            _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivEvm");
            _refValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefEvm");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            
            // Help IDs are grouped by key and numbered per trace: reference value uses 28387 to
            // 28392, scale/div 28394 to 28399, reference position 28401 to 28406 and auto scale
            // 28408 to 28412, in the order Mag, Phase, EVM, IQWF, Chip Power, CDP.
            _refValue.HelpContext = 28389;            
            _scalePerDiv.HelpContext = 28396;        
            _refPosition.HelpContext = 28403;          
            _autoScaling.HelpContext = 28410; 
        }
	}

	class XScaleMagPanelInfo : Rho1xevXScalePanelInfo
	{
        public XScaleMagPanelInfo(IDataDictionary data)
            : base(data)
        {
            _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivMag");
            _refValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefMag");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosMag");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoMag");
            
            _refValue.HelpContext = 28387;
            _scalePerDiv.HelpContext = 28394;
            _refPosition.HelpContext = 28401;
            _autoScaling.HelpContext = 28408; 
        }

    }

	class XScalePhasePanelInfo : Rho1xevXScalePanelInfo
	{
        public XScalePhasePanelInfo(IDataDictionary data)
            : base(data)
        {
            _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            _refValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            _refValue.HelpContext = 28388;
            _scalePerDiv.HelpContext = 28395;
            _refPosition.HelpContext = 28402;
            _autoScaling.HelpContext = 28409; 
        }
	}

	class XScaleIqwfPanelInfo : Rho1xevXScalePanelInfo
	{
        public XScaleIqwfPanelInfo(IDataDictionary data)
            : base(data)
        {
            _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivIQWF");
            _refValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefIQWF");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosIQWF");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoIQWF");
            
            _refValue.HelpContext = 28390;
            _scalePerDiv.HelpContext = 28397;
            _refPosition.HelpContext = 28404;
            _autoScaling.HelpContext = 28411; 
        }
	}

	class XScaleChipPowerPanelInfo : Rho1xevXScalePanelInfo
	{
        public XScaleChipPowerPanelInfo(IDataDictionary data)
            : base(data)
        {
            _scalePerDiv.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleDivChipPower");
            _refValue.SelectedDataParameter = data.SafeGet<IDoubleParameter>("XScaleRefChipPower");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosChipPower");
            _autoScaling.SelectedBooleanParameter = data.SafeGet<IBooleanParameter>("XScaleAutoChipPower");

            _refValue.HelpContext = 28391;
            _scalePerDiv.HelpContext = 28398;
            _refPosition.HelpContext = 28405;
            _autoScaling.HelpContext = 28412; 
        }

	}

	class XScaleCdpPanelInfo : Rho1xevXScalePanelInfo
	{
        public XScaleCdpPanelInfo(IDataDictionary data)
            : base(data)
        {		
			// Unlike the other traces, the code domain scale and reference value are integer
			// parameters.
			_scalePerDiv.SelectedDataParameter = data.SafeGet<IIntParameter>("XScaleDivCDP");
            _refValue.SelectedDataParameter = data.SafeGet<IIntParameter>("XScaleRefCDP");
            _refPosition.SelectedEnumParameter = data.SafeGet<IEnumParameter>("XScaleRefPosCDP");

            // No auto-scale parameter is bound for this trace, so its key is hidden and given no
            // help ID.
            _autoScaling.Visible = false;

            _refValue.HelpContext = 28392;
            _scalePerDiv.HelpContext = 28399;
            _refPosition.HelpContext = 28406;
        }
	}
}
