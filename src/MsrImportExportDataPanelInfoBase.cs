/*
 * Abstract base for the import/export panels. It provides the Parameter Set branch key, which
 * opens the radio-format chooser. It also owns the data-dictionary parameter that stores the
 * chosen radio format and parameter set. That parameter is created lazily under one fixed key, so
 * this class and the format and parameter-set panels all read and write the same value. The key's
 * two supplemental lines are refreshed each time the panel becomes active.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Msr;

namespace Agilent.SA.Measurements
{
    public abstract class MsrImportExportDataPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// This is the single dictionary key under which the shared selection lives.
        /// </summary>
        private const string SelectionParameterKey = "MsrImportExportDataPanelInfoBase.SelectedParameterSet";

        protected IOneOfNSelectionBranchSoftKeyInfo ParamSetKey { get; set; }

        public MsrImportExportDataPanelInfoBase(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // UpdateReadback runs on every activation, so the key shows the latest choice after
            // returning from the sub-panels.
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// helpContext is passed as the sole argument to the radio-format panel, which reads
        /// args[0] as an int. It is then forwarded down to the parameter-set panel as well.
        /// </summary>
        protected void AddParamSetKey(int helpContext)
        {
            ParamSetKey = SoftKeyInfoFactory.CreateInstance(ParamSetKey);

            ParamSetKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrImportExportDataRadioFormatPanelInfo), new object[] { helpContext });
            ParamSetKey.ButtonStyle = BranchStyle.Capability;
            ParamSetKey.LabelText1 = "Parameter Set";
            ParamSetKey.HelpContext = helpContext;
            Add(ParamSetKey);
        }

        protected virtual void OnActiveContext(object sender, EventArgs e)
        {
            UpdateReadback();
        }

        /// <summary>
        /// Reading the selection creates the parameter if it does not exist yet. The key text is
        /// written only when AddParamSetKey has run.
        /// </summary>
        protected void UpdateReadback()
        {
            var parameterSetSelection = GetParameterSetSelection(_dataDictionary);

            if (ParamSetKey != null)
            {
                var radioFormatGuiName = parameterSetSelection.GetRadioFormat().GetGuiName();
                var parameterSetGuiName = parameterSetSelection.GetParamSet().GetGuiName();
                ParamSetKey.SupplementalText = radioFormatGuiName;
                ParamSetKey.SupplementalText2 = parameterSetGuiName;
            }
        }

        public static MsrRadioFormatAndPSet GetParameterSetSelection(IDataDictionary dic)
        {
            return (MsrRadioFormatAndPSet)GetParameterSetSelectionParameter(dic).Value;
        }

        /// <summary>
        /// On first use this creates the parameter with the default LteFdd_ParamSet1 and the State
        /// save type, and stores it in the dictionary. Later calls return that same instance.
        /// </summary>
        public static IEnumParameter GetParameterSetSelectionParameter(IDataDictionary dic)
        {
            var enumParameter = dic[SelectionParameterKey] as IEnumParameter;
            if (enumParameter == null)
            {
                enumParameter = new EnumParameter<MsrRadioFormatAndPSet>(false, null)
                {
                    Key = SelectionParameterKey,
                    SaveRecallType = ConfigurationItemSaveType.State,
                    Value = MsrRadioFormatAndPSet.LteFdd_ParamSet1
                };
                dic.Add(SelectionParameterKey, enumParameter);
            }

            return enumParameter;
        }
    }
}
