using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationConst;
using Agilent.SA.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instruments;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Soft-key panel for the X axis of the emission-mask display: reference frequency, scale per
    /// division, reference position and auto scaling.
    /// </summary>
    public class SemSpanPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// This key allows modeification of the
        /// X scale reference frequency. Inherited protected.
        /// </summary>
        public IActiveFunctionSoftKeyInfo m_XScaleRefFreqKey { get; protected set; }

        /// <summary>
        /// This key allows modeification of the
        /// X scale per division. Inherited protected.
        /// </summary>
        public IActiveFunctionSoftKeyInfo m_XScalePerDivKey { get; protected set; }

        /// <summary>
        /// This key allows modeification of the
        /// X scale reference position. Inherited protected.
        /// </summary>
        public IRotarySoftKeyInfo m_XScaleRefPosKey { get; protected set; }

        /// <summary>
        /// This key allows modeification of the
        /// X scale auto scaling state. Inherited protected.
        /// </summary>
        public IRotarySoftKeyInfo m_XScaleAutoKey { get; protected set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">parent dictionary</param>
        public SemSpanPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Keys are built in the constructor, so the data dictionary passed to the base must
            // already hold the X scale parameters.
            InitializePanel();
        }

        /// <summary>
        /// Panel initialization
        /// </summary>
        private void InitializePanel()
        {
            //create X Scale reference key
            this.m_XScaleRefFreqKey = SoftKeyInfoFactory.CreateInstance(m_XScaleRefFreqKey);

            // The key name is a lookup string; renaming it changes how the key is found by name.
            m_XScaleRefFreqKey.Name = "m_XScaleRefFreqKey";
            m_XScaleRefFreqKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_XScaleRefFreqKey.HelpContext = 9085;

            this.m_XScaleRefFreqKey.SetMultilineLabels(SoftpanelResources.RefValue);
            // SafeGet looks the parameter up by name, so this string must match the dictionary
            // entry exactly.
            this.m_XScaleRefFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleRefFreq");


            //create X Scale per div key
            this.m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);

            m_XScalePerDivKey.Name = "m_XScalePerDivKey";
            m_XScalePerDivKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_XScalePerDivKey.HelpContext = 9086;

            this.m_XScalePerDivKey.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            this.m_XScalePerDivKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScalePerDiv");

            //create X Scale ref. position key
            this.m_XScaleRefPosKey = SoftKeyInfoFactory.CreateInstance(m_XScaleRefPosKey);

            m_XScaleRefPosKey.Name = "m_XScaleRefPosKey";
            m_XScaleRefPosKey.ButtonStyle = RotaryStyle.Normal;
            m_XScaleRefPosKey.HelpContext = 9087;

            this.m_XScaleRefPosKey.SetMultilineLabels(SoftpanelResources.ReferencePosition);

            // The user cannot change reference position; the key only shows the enum value bound
            // below.
            this.m_XScaleRefPosKey.UserEnabled = false;
            // The same enum parameter is added as the element list and as the selected value, so
            // the key shows that parameter's own choices.
            this.m_XScaleRefPosKey.AddElement(_dataDictionary.SafeGet<IEnumParameter>("XScaleRefPos"));
            this.m_XScaleRefPosKey.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPos");

            //create X Scale auto key
            this.m_XScaleAutoKey = SoftKeyInfoFactory.CreateInstance(m_XScaleAutoKey);

            m_XScaleAutoKey.Name = "m_XScaleAutoKey";
            m_XScaleAutoKey.ButtonStyle = RotaryStyle.Normal;
            m_XScaleAutoKey.HelpContext = 9088;

            this.m_XScaleAutoKey.SetMultilineLabels(SoftpanelResources.AutoScaling);

            // Auto scaling is also display-only here; On maps to true and Off to false on the
            // bound boolean.
            this.m_XScaleAutoKey.UserEnabled = false;
            this.m_XScaleAutoKey.AddElement(SoftpanelResources.On, true);
            this.m_XScaleAutoKey.AddElement(SoftpanelResources.Off, false);

            this.m_XScaleAutoKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAuto");

            //add all soft keys to the panel
            this.Add(this.m_XScaleRefFreqKey);
            // Keys appear on the panel in the order they are added, so this sequence sets the
            // on-screen layout.
            this.Add(this.m_XScalePerDivKey);
            this.Add(this.m_XScaleRefPosKey);
            this.Add(this.m_XScaleAutoKey);

            // The panel name is a lookup string distinct from the class name, so keep it stable if
            // anything finds the panel by name.
            this.Name = "SpanPanelInfo";
            this.Title = SoftpanelResources.XScaleTitle;
            this.HelpContext = 9055;
        }
    }
}
