/*
 * Builds the trace soft panel with one On/Off rotary key bound to "SPEC_SpectrumTraceOnOff". The
 * key is visible only when the feature "LicenseIQAEnhancementsXA10" is licensed. The constructor
 * creates the key, adds it, then sets its visibility, and that last step uses the key directly, so
 * an override of CreateKeys must still create it.
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Applications.DialogEditor.SoftPanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Localization;
using Agilent.SA.Measurements;
using Agilent.SA.MAC.ApplicationFramework.Datadictionary;

using Agilent.SA.PhysicsInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    class TracePanelInfo : SoftPanelInfo
    {

        protected IRotarySoftKeyInfo _SpectrumTraceOnOffBtn;

        
		/// <summary>
		/// Initializes a new instance of the <see cref="TracePanelInfo"/> class.
		/// </summary>
		/// <param name="data">DataUnitStore associated with the measurement.</param>
        public TracePanelInfo(IDataDictionary data) : this(data, new object[0]) { }

        public TracePanelInfo(IDataDictionary data, object[] args) 
            : base(data,args)
        {
            ResourceManager res = new ResourceManager(typeof(TracePanelInfo));

            Name = "Trace";
            Title = SoftpanelResources.TraceTitle;
            HelpContext = -1;

            CreateKeys( res );
            
            AddKeys( args );

            // The license is checked once at construction; nothing in this class updates the key's
            // visibility afterwards.
            if (LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10"))
            {
                _SpectrumTraceOnOffBtn.Visible = true;
            }
            else
            {
                _SpectrumTraceOnOffBtn.Visible = false;
            }
        }

        virtual protected void CreateKeys(ResourceManager res)
        {
            _SpectrumTraceOnOffBtn = SoftKeyInfoFactory.CreateInstance(_SpectrumTraceOnOffBtn);
            _SpectrumTraceOnOffBtn.SetMultilineLabels(SoftpanelResources.SpectrumTraceDisplay);
            _SpectrumTraceOnOffBtn.Position = 0;
            _SpectrumTraceOnOffBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_SpectrumTraceOnOff");
            // AddElement receives On first and Off second, which fixes the element order for the
            // two-element style.
            _SpectrumTraceOnOffBtn.ButtonStyle = RotaryStyle.TwoElementsAtoD;
            _SpectrumTraceOnOffBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            _SpectrumTraceOnOffBtn.HelpContext = 10096;
        }

        virtual protected void AddKeys( object[] args )
        {
			if( _SpectrumTraceOnOffBtn != null ) Add(_SpectrumTraceOnOffBtn);
        }
	}
}
