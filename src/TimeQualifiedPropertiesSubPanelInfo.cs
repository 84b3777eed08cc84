using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// This class represents a sub-panel that is meant to be included inside of a higher panel
    /// to include the time qualified trigger settings as part of the larger panel.
    /// </summary>
    public class TimeQualifiedPropertiesSubPanelInfo
    {
        /// <summary>
        /// cached reference of the data dictionary.
        /// </summary>
        IDataDictionary _dataDictionary;

        readonly string _timeDur1Name;
        readonly string _timeDur2Name;
        readonly string _timeQualCritName;

        /// <summary>
        /// These three keys are null until AddTQTKeys runs; the host panel must call it before
        /// reading them.
        /// </summary>
        public IActiveFunctionSoftKeyInfo TimeDuration1{ get; set; }

        public IActiveFunctionSoftKeyInfo TimeDuration2{ get; set; }

        public IOneOfNBranchSoftKeyInfo TimeQualifiedCriteria { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">Data list</param>
        /// <param name="timeDur1name">string name of the Time Duration 1 parameter</param>
        /// <param name="timeDur2name">string name of the Time Duration 2 parameter</param>
        /// <param name="timeQualCritName">string name of the time qualified criteria parameter</param>
        public TimeQualifiedPropertiesSubPanelInfo(IDataDictionary data, string timeDur1name, string timeDur2name, string timeQualCritName)
        {
            _dataDictionary = data;
            _timeDur1Name = timeDur1name;
            _timeDur2Name = timeDur2name;
            _timeQualCritName = timeQualCritName;
        }

        /// <summary>
        /// create the Time Qualified Trigger SoftKeys
        /// </summary>
        public void AddTQTKeys()
        {

            // Time Duration 1 for Trigger Setup 'Time Qualified'
            TimeDuration1 = SoftKeyInfoFactory.CreateInstance(TimeDuration1);
            TimeDuration1.ButtonStyle = ActiveFunctionStyle.Modal;
            TimeDuration1.SetMultilineLabels(SoftpanelResources.TimeDuration1);
            TimeDuration1.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>(_timeDur1Name);
            TimeDuration1.UserEnabled = true;
            TimeDuration1.Enabled = true;
            TimeDuration1.Visible = true;

            TimeDuration2 = SoftKeyInfoFactory.CreateInstance(TimeDuration2);
            TimeDuration2.ButtonStyle = ActiveFunctionStyle.Modal;
            TimeDuration2.SetMultilineLabels(SoftpanelResources.TimeDuration2);
            TimeDuration2.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>(_timeDur2Name);
            TimeDuration2.UserEnabled = true;
            TimeDuration2.Enabled = true;
            TimeDuration2.Visible = true;

            TimeQualifiedCriteria = SoftKeyInfoFactory.CreateInstance(TimeQualifiedCriteria);
            TimeQualifiedCriteria.ButtonStyle = OneOfNBranchStyle.Normal;
            TimeQualifiedCriteria.SetMultilineLabels(SoftpanelResources.TimeQualCriteria);
            TimeQualifiedCriteria.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>(_timeQualCritName);
            // The criteria panel receives the same dictionary and parameter name so its choices
            // bind to the parameter this key shows.
            TimeQualifiedCriteria.BranchContext = new SoftPanelActivationInfo(typeof(TimeQualifiedCriteriaPanelInfo),
                new object[] { _dataDictionary, _timeQualCritName});
            TimeQualifiedCriteria.UserEnabled = true;
            TimeQualifiedCriteria.Enabled = true;
            TimeQualifiedCriteria.Visible = true;
            TimeQualifiedCriteria.HelpContext = 9999;
        }

    }//end of class TimeQualifiedPropertiesSubPanelInfo
}//end of namespace Agilent.SA.Measurements
