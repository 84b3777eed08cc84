/*
 * Extends the view/display panel with a one-of-N pair of keys, Result Metrics and RF Envelope,
 * bound to the List Seq View Select enum parameter. The Result Metrics key also branches to
 * FlexCapResultTableNavigatorPanelInfo and hands it the current view, which that panel's page keys
 * use to page the result table.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using System.Resources;
using Agilent.SA.Instrument.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Summary description for ViewDisplayPanelInfo.
    /// </summary>
    public class FlexCapViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Constructor
        public FlexCapViewDisplayPanelInfo(IDataDictionary dd, object[] args) :
                    base(dd, args)
        {
            // This parameter is read before CreatSoftKeys because that method binds the key group
            // to it.
            m_FlexCapViewSelect = _dataDictionary["List Seq View Select"] as IEnumParameter;

            CreatSoftKeys();
        }
        #endregion

        #region Method
        private void CreatSoftKeys()
        {
            m_ResultTabel = SoftKeyInfoFactory.CreateInstance(m_ResultTabel);
            m_ResultTabel.ButtonStyle = BranchStyle.Normal;
            m_ResultTabel.KeyState = SoftKeyStates.Enabled;
            m_ResultTabel.ButtonData = FlexCapViewSelect.ResultMetrics;
            m_ResultTabel.LabelText1 = "Result Metrics";
            m_ResultTabel.Name = "m_ResultTabel";
            // The argument array captures _measView as it is when the keys are built; the
            // navigator panel casts args[0] to FlexibleCaptureMeasViewContainer.
            m_ResultTabel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapResultTableNavigatorPanelInfo), new object[] { _measView });
            m_ResultTabel.HelpContext = 35264;
            Add(m_ResultTabel);

            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFEnvelope.KeyState = SoftKeyStates.Enabled;
            m_RFEnvelope.ButtonData = FlexCapViewSelect.RfEnvelope;
            m_RFEnvelope.LabelText1 = "RF Envelope";
            m_RFEnvelope.Name = "m_RFEnvelope";
            m_RFEnvelope.HelpContext = 35264;
            Add(m_RFEnvelope);

            OneOfNInfoList OneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
            {
                m_ResultTabel,
                m_RFEnvelope,
            });

            // Binding links the two keys' ButtonData values, ResultMetrics and RfEnvelope, to the
            // view-select parameter.
            OneOfNList.BindParameter = m_FlexCapViewSelect;
            OneOfNInfoListCollection.Add(OneOfNList);
        }
        #endregion

        #region VariableDefinition
        IEnumParameter m_FlexCapViewSelect;
        IOneOfNSelectionBranchSoftKeyInfo m_ResultTabel;
        IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
        #endregion

    }
}
