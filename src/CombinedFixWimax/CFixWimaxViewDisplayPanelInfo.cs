/*
 * Builds the view-selection panel with three one-of-N keys: RF Envelope, Result List and Param
 * List. Each key carries a ViewSelect value. The constructor creates and labels the keys first,
 * then groups them into one selection list. That list is bound to the dictionary's "View
 * Selection" enum parameter and registered with the panel, and the panel's help context is set
 * last.
 */
namespace Agilent.SA.Measurements.CombinedFixWimax
{
	using Agilent.SA.Application; 
	using Agilent.SA.AppCommon;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	#region ViewDisplayPanelInfo
    ///<summary>
    /// Implementation class for ViewDisplayPanelInfo
    ///</summary>
    public class CFixWimaxViewDisplayPanelInfo : ViewDisplayPanelInfo
	{

        IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
        IOneOfNSelectionSoftKeyInfo m_PowerResult;
        IOneOfNSelectionSoftKeyInfo m_ParamList;

        ///<summary>
        /// This constructor is called for all non-GUI PanelInfo
        ///</summary>
        public CFixWimaxViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            :
            base(dic, args)
        {
            // The keys must exist before the list below is built, or the list would hold null
            // entries.
            InitializePanelCWlan();

            OneOfNInfoList listArray = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { 
                m_RFEnvelope,
                m_PowerResult,
                m_ParamList});
            // The `as` cast leaves BindParameter null if "View Selection" is missing or is not an
            // enum parameter.
            listArray.BindParameter = _dataDictionary["View Selection"] as IEnumParameter;

            this.OneOfNInfoListCollection.Add(listArray);
            this.HelpContext = 31575;

            
        }

        private void InitializePanelCWlan()
        {

            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_PowerResult = SoftKeyInfoFactory.CreateInstance(m_PowerResult);
            m_ParamList = SoftKeyInfoFactory.CreateInstance(m_ParamList);

            // Each key carries a distinct ViewSelect value as its ButtonData, so each selection
            // names one view. Each key also gets its own help context.
            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.Data;
            m_RFEnvelope.KeyState = SoftKeyStates.Normal;
            ((IOneOfNSelectionInfo)(m_RFEnvelope)).ButtonData = ViewSelect.rfEnvelope;
            m_RFEnvelope.LabelText1 = "RF Envelope";
            m_RFEnvelope.Name = "m_RFEnvelope";
            m_RFEnvelope.HelpContext = 31576;

            m_PowerResult.ButtonStyle = ImmediateActionStyle.Data;
            m_PowerResult.KeyState = SoftKeyStates.Normal;
            ((IOneOfNSelectionInfo)(m_PowerResult)).ButtonData = ViewSelect.power;
            m_PowerResult.LabelText1 = "Result List";
            m_PowerResult.Name = "m_PowerResult";
            m_PowerResult.HelpContext = 31577;

            m_ParamList.ButtonStyle = ImmediateActionStyle.Data;
            m_ParamList.KeyState = SoftKeyStates.Normal;
            ((IOneOfNSelectionInfo)(m_ParamList)).ButtonData = ViewSelect.parameterList;
            m_ParamList.LabelText1 = "Param List";
            m_ParamList.Name = "m_ParamList"; 
            m_ParamList.HelpContext = 31578;

            // The keys are added to the panel in the same order as in the selection list.
            this.Add(m_RFEnvelope);
            this.Add(m_PowerResult);
            this.Add(m_ParamList);
        }
    }
    #endregion
} 
