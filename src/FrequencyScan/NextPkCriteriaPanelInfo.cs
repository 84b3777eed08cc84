using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// the Next Peak Criteria SoftPanel. This panel provides the peak search
    /// parameters excursion, threshold [on/off] and threshold line [on/off]
    /// </summary>
    public class NextPkCriteriaPanelInfo : SoftPanelInfo
    {
        //soft keys
        protected IActiveFunctionSoftKeyInfo m_pkExcursion;
        /// <summary>
        /// Each active-function key edits a value and also toggles its on/off state through a
        /// separate boolean parameter.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_pkThreshold;
        protected IRotarySoftKeyInfo m_pkThresholdLine;

        /// <summary>
        /// NextPkCriteriaPanelInfo constructor. Provides access to the Next Peak Criteria panel.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        /// 
        public NextPkCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name                      = "NextPkCriteriaPanelInfo";
            Title                     = SoftpanelResources.NextPeakCriteriaTitle;
            HelpContext               = 32363;

            InitNxtPkCriteriaPage();
        }

        private void InitNxtPkCriteriaPage()
        {
            //peak excursion button
            m_pkExcursion                         = AddActiveFunctionKey(ActiveFunctionStyle.Relative, SoftpanelResources.PkExcursion);
            m_pkExcursion.BinaryLeftText          = "On";
            m_pkExcursion.BinaryRightText         = "Off";
            m_pkExcursion.Position                = 0; //explicit
            m_pkExcursion.KeyState                = SoftKeyStates.Normal;
            m_pkExcursion.HelpContext             = 32364;
            // The "as" cast gives null if the entry is not a relative amplitude, and the key would
            // then have no value bound. Excursion is a relative amplitude, not an absolute level.
            m_pkExcursion.SelectedDataParameter   = _dataDictionary["PeakExcursion"] as IRelativeAmplitudeParameter;//bind to real value
            m_pkExcursion.SelectedBooleanParameter= _dataDictionary["PeakExcursionOn"] as IBooleanParameter;      //Excursion State

            //peak threshold button
            m_pkThreshold                         = AddActiveFunctionKey(ActiveFunctionStyle.Relative, SoftpanelResources.PkThreshold);
            m_pkThreshold.BinaryLeftText          = "On";
            m_pkThreshold.BinaryRightText         = "Off";
            m_pkThreshold.Position                = 1; //explicit
            m_pkThreshold.KeyState                = SoftKeyStates.Normal;
            m_pkThreshold.HelpContext             = 32365;
            // Threshold binds as an absolute amplitude, unlike excursion, which is relative.
            m_pkThreshold.SelectedDataParameter   = _dataDictionary["PeakThreshold"] as IAmplitudeParameter;  //bind to real value
            m_pkThreshold.SelectedBooleanParameter= _dataDictionary["PeakThresholdOn"] as IBooleanParameter;   //Threshold State

            //peak threshold line button
            m_pkThresholdLine                     = AddRotaryKey(RotaryStyle.OnOff, SoftpanelResources.PkThresholdLine);
            // The element order must match the binary texts above, with On first and Off second.
            m_pkThresholdLine.AddElement("On","Off");
            m_pkThresholdLine.Position            = 2; //explicit
            m_pkThresholdLine.KeyState            = SoftKeyStates.Normal;
            m_pkThresholdLine.HelpContext         = 32366;
            m_pkThresholdLine.SelectedBooleanParameter = _dataDictionary["PeakThreshLineState"] as IBooleanParameter;//Threshold line State

            // Excursion is the active function when the panel opens, so numeric entry goes to it
            // first.
            ActiveFunction = m_pkExcursion; //the default editable value
        }
    }
}
