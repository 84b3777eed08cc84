/*
 * Builds the amplitude soft-key menu. The constructor names the panel and sets its title and help
 * context. It then adds two text-style active-function keys bound to the reference-level and
 * Y-scale-per-division parameters from the shared data dictionary, and makes reference level the
 * active function.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.ConformanceLimits;
using Agilent.SA.AppResource;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class AmplitudePanelInfo : SoftPanelInfo

    {
        protected IActiveFunctionSoftKeyInfo m_refLevel;
        protected IActiveFunctionSoftKeyInfo m_scalePerDiv;

        
        public AmplitudePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "AmplitudePanel";
            Title = SoftpanelResources.AmplitudeTitle;
            HelpContext = 47001;

            m_refLevel = AddActiveFunctionKey(ActiveFunctionStyle.Text, SoftpanelResources.RefLevel);
            // The `as` cast gives the key a null parameter when the dictionary entry is not an
            // IAmplitudeParameter.
            m_refLevel.SelectedDataParameter = this._dataDictionary["ReferenceLevel"] as IAmplitudeParameter;
            m_refLevel.KeyState = SoftKeyStates.Enabled;
            m_refLevel.HelpContext = 47002;
            m_refLevel.Position = 0; 
      
            m_scalePerDiv = AddActiveFunctionKey(ActiveFunctionStyle.Text, SoftpanelResources.ScalePerDiv);
            m_scalePerDiv.SelectedDataParameter = this._dataDictionary["YScalePerDiv"] as IRelativeAmplitudeParameter;
            m_scalePerDiv.KeyState = SoftKeyStates.Enabled;
            m_scalePerDiv.HelpContext = 47003;
            // With positions 0 and 2, slot 1 holds no key in this panel.
            m_scalePerDiv.Position = 2;
            ActiveFunction = m_refLevel;
        }
    }
}
