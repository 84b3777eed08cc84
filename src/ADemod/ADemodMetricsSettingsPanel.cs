/// <summary>
/// ADemodMetricsSettingsPanel.cs
/// 
/// This is the software panel for the AM and FM measurements' MetricsSettings panel
/// </summary>

using System;

using Agilent.SA.Localization;
using Agilent.SA.Server.InstInternalInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.Addins.ADemod;
using Agilent.SA.Experts;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements.ADemod
{
	/// <summary>
	/// Builds the metrics settings soft panel for a demodulation measurement, binding each key to
	/// an entry of the supplied data dictionary. The constructor first creates five detector-metric
	/// keys and groups them into one selection list bound to "DetectorMetricState". It then adds a
	/// ratio reference key only when the AFP option is licensed, inserts a page break, and adds two
	/// on/off keys for the modulation rate and SINAD/distortion metrics. Positions run 0 to 5 on
	/// the first page and restart at 0 after the break.
	/// </summary>
	internal class ADemodMetricsSettingsPanel : SoftPanelInfo
	{
		protected IOneOfNSelectionSoftKeyInfo m_modMagNormal;
		protected IOneOfNSelectionSoftKeyInfo m_modMagPeakOnly;
		protected IOneOfNSelectionSoftKeyInfo m_modMagPeakPeak;
		protected IOneOfNSelectionSoftKeyInfo m_modMagRMSOnly;
		protected IOneOfNSelectionSoftKeyInfo m_modMagRMSRatio;
        protected IActiveFunctionSoftKeyInfo m_ratioRef;
        protected IRotarySoftKeyInfo m_modRate;
        protected IRotarySoftKeyInfo m_sinadDistThd;

        private IDataDictionary m_data = null;

		public ADemodMetricsSettingsPanel(IDataDictionary data) : base(data)
		{
		    m_data = data;
			Name = "MetricsSettingsPanel";
			Title = SoftpanelResources.MetricsSettingsTitle;
			HelpContext = 27200;

			m_modMagNormal = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modMagNormal);
		    m_modMagNormal.SetMultilineLabels(SoftpanelResources.Normal);
			// Each of the five keys carries a distinct DetectorMetricState value as its
			// ButtonData, which is what tells the choices in the selection list below apart.
			m_modMagNormal.ButtonData = DetectorMetricState.Default;
			m_modMagNormal.HelpContext = 27290;
		    m_modMagNormal.Position = 0;
			Add(m_modMagNormal);

			m_modMagPeakOnly = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modMagPeakOnly);
		    // Unlike the Normal key, this key and the next two use the Recall style and show the
		    // FastSupp supplemental label.
		    m_modMagPeakOnly.ButtonStyle = ImmediateActionStyle.Recall;
			m_modMagPeakOnly.SetMultilineLabels(SoftpanelResources.PeakPlusOnly );
			m_modMagPeakOnly.SetMultilineSupplemental(SoftpanelResources.FastSupp);
			m_modMagPeakOnly.ButtonData = DetectorMetricState.PeakPlusOnly;
			m_modMagPeakOnly.HelpContext = 27291;
		    m_modMagPeakOnly.Position = 1;
			Add(m_modMagPeakOnly);

			m_modMagPeakPeak = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modMagPeakPeak);
		    m_modMagPeakPeak.ButtonStyle = ImmediateActionStyle.Recall;
			m_modMagPeakPeak.SetMultilineLabels( SoftpanelResources.PkToPkOnly );
			m_modMagPeakPeak.SetMultilineSupplemental(SoftpanelResources.FastSupp);
			m_modMagPeakPeak.ButtonData = DetectorMetricState.PeakMinusPeak;
			m_modMagPeakPeak.HelpContext = 27292;
		    m_modMagPeakPeak.Position = 2;
			Add(m_modMagPeakPeak);

			m_modMagRMSOnly = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modMagRMSOnly);
		    m_modMagRMSOnly.ButtonStyle = ImmediateActionStyle.Recall;
			m_modMagRMSOnly.SetMultilineLabels(SoftpanelResources.RMSOnly);
			m_modMagRMSOnly.SetMultilineSupplemental(SoftpanelResources.FastSupp);
			m_modMagRMSOnly.ButtonData = DetectorMetricState.RMSOnly;
			m_modMagRMSOnly.HelpContext = 27293;
		    m_modMagRMSOnly.Position = 3;
			Add(m_modMagRMSOnly);

			m_modMagRMSRatio = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modMagRMSRatio);
		    // This is the only key in the group with the PressToSetReference style, and its
		    // supplemental label matches that style.
		    m_modMagRMSRatio.ButtonStyle = ImmediateActionStyle.PressToSetReference;
			m_modMagRMSRatio.SetMultilineLabels(SoftpanelResources.RMSRatio);
			m_modMagRMSRatio.SetMultilineSupplemental(SoftpanelResources.PressToSetReferenceSupp); 
			m_modMagRMSRatio.ButtonData = DetectorMetricState.RMSRatio;
			m_modMagRMSRatio.HelpContext = 27294;
		    m_modMagRMSRatio.Position = 4;
			Add(m_modMagRMSRatio);
    
			// Grouping the five keys in one list bound to a single parameter makes them mutually
			// exclusive choices; if the dictionary entry is missing or is not an IParameter, the
			// as-cast leaves BindParameter null.
			OneOfNInfoList olst = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
			{m_modMagNormal, m_modMagPeakOnly,m_modMagPeakPeak, m_modMagRMSOnly, m_modMagRMSRatio });
			olst.BindParameter = data["DetectorMetricState"] as IParameter;
            OneOfNInfoListCollection.Add(olst);

            m_ratioRef = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ratioRef);            
            m_ratioRef.ButtonStyle = ActiveFunctionStyle.EditableWithState;
            m_ratioRef.SetMultilineLabels("Ratio Reference");
            // The reference's on/off state and its value come from two separate dictionary
            // entries, both driven by this one key.
            m_ratioRef.SelectedBooleanParameter = data["RmsRatioReferenceState"] as IBooleanParameter;
            // The direct cast throws InvalidCastException if the dictionary does not implement
            // ISaveRecallable, and the name it yields decides the value's parameter type.
            String nameStr = ((ISaveRecallable)data).Name;
            // A dictionary named "AM" or "PM" binds the reference value as a plain numeric
            // parameter; any other name, for example "FM", binds it as a frequency parameter, and
            // a mismatched entry type yields null.
            if (nameStr == "AM" || nameStr == "PM")
            {
                m_ratioRef.SelectedDataParameter = (IParameter)(data["RmsRatioReferenceValue"] as INumericParameter);
            }
            else
            {
                m_ratioRef.SelectedDataParameter = (IParameter)(data["RmsRatioReferenceValue"] as IFrequencyParameter);
            }
            m_ratioRef.HelpContext = 56036;
            m_ratioRef.Position = 5;
            // The key is fully configured either way but placed on the panel only when the option
            // is licensed.
            if(LicenseUtils.IsOptionAFPLicensed)
                Add(m_ratioRef);

            // Keys added after this break belong to the next page, which is why their positions
            // start again at 0.
            AddPageBreak();

            m_modRate = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modRate);
            // The two-state style pairs the On and Off elements with the boolean
            // ModRateMetricState parameter, in that order.
            m_modRate.ButtonStyle = RotaryStyle.TwoState;
            m_modRate.SetMultilineLabels(SoftpanelResources.ModRate);
            m_modRate.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_modRate.SelectedBooleanParameter = data["ModRateMetricState"] as IBooleanParameter;
            m_modRate.Position = 0;
            m_modRate.HelpContext = 27295;
            Add(m_modRate);


            m_sinadDistThd = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_sinadDistThd);
            // Uses the two-state style, binding a single boolean parameter with
            // On/Off elements.
            m_sinadDistThd.ButtonStyle = RotaryStyle.TwoState;
            m_sinadDistThd.SetMultilineLabels(SoftpanelResources.SinadDistThd);
            m_sinadDistThd.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // The as-cast leaves the key unbound (null) if "DistortionMetricState" is absent or is
            // not a boolean parameter.
            m_sinadDistThd.SelectedBooleanParameter = data["DistortionMetricState"] as IBooleanParameter;
            m_sinadDistThd.Position = 1;
            m_sinadDistThd.HelpContext = 27296;
            Add(m_sinadDistThd);
        }
	}
}
