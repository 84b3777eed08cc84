/*
 * Builds the "Fail" panel. Its UP, DOWN and BOTH keys form one one-of-N list bound to the
 * "PvT_Fail" enum parameter. Each key carries a Fail value as ButtonData and branches back to the
 * previous panel. The constructor creates and configures the keys before binding, because the list
 * is built from the key fields. LimitsPanelInfo opens this panel from its Fail key, and read-only
 * properties expose the three keys.
 */
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Physics;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanPvT
{
    /// <summary>
    /// Softkey panel to control the pass/fail mode for tolerance testing.
    /// </summary>
    internal class LimitFailPanelInfo : SoftPanelInfo
    {
        #region All private member

        /// <summary>
        /// The three selection keys are created in InitializeButton and are non-null once the
        /// constructor returns.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_UPButton;
        private IOneOfNSelectionSoftKeyInfo m_DOWNButton;
        private IOneOfNSelectionSoftKeyInfo m_BOTHButton;

        #endregion All private member

        #region constructor
        /// <summary>
        /// Initializes a new instance of LimitFailPanelInfo class.
        /// </summary>
        /// <param name="dic">Dictionary provided from WirelessMeasurement</param>
        public LimitFailPanelInfo(IDataDictionary dic)
            : base(dic, null)
        {
            // InitializeButton has to come first, because BindData puts the key fields into the
            // list and those fields are null until they are created.
            InitializeButton();
            BindData();
        }

        #endregion constructor

        #region Panel Initialize

        /// <summary>
        /// Initialize the buttons of the panel.
        /// </summary>
        private void InitializeButton()
        {
            // Each factory call receives a null field and returns the instance that the rest of
            // the class uses.
            m_UPButton = SoftKeyInfoFactory.CreateInstance(m_UPButton);
            m_DOWNButton = SoftKeyInfoFactory.CreateInstance(m_DOWNButton);
            m_BOTHButton = SoftKeyInfoFactory.CreateInstance(m_BOTHButton);

            // Setup the key between them.
            m_UPButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Each key's ButtonData is a distinct Fail member: Up, Down and Both.
            m_UPButton.ButtonData = Fail.Up;
            m_UPButton.ButtonStyle = ImmediateActionStyle.Standard;
            // All three keys share help context 46033, which is also the panel's own help context
            // and the one used by the Fail key in LimitsPanelInfo.
            m_UPButton.HelpContext = 46033;
            m_UPButton.KeyState = SoftKeyStates.Unlit;
            m_UPButton.LabelText1 = "UP";
            m_UPButton.Name = "UP";

            m_DOWNButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_DOWNButton.ButtonData = Fail.Down;
            m_DOWNButton.ButtonStyle = ImmediateActionStyle.Standard;
            m_DOWNButton.HelpContext = 46033;
            m_DOWNButton.KeyState = SoftKeyStates.Unlit;
            m_DOWNButton.LabelText1 = "DOWN";
            m_DOWNButton.Name = "DOWN";

            m_BOTHButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_BOTHButton.ButtonData = Fail.Both;
            m_BOTHButton.ButtonStyle = ImmediateActionStyle.Standard;
            m_BOTHButton.HelpContext = 46033;
            m_BOTHButton.KeyState = SoftKeyStates.Unlit;
            m_BOTHButton.LabelText1 = "BOTH";
            m_BOTHButton.Name = "BOTH";

            // Keys are added in the order UP, DOWN, BOTH.
            this.Add(m_UPButton);
            this.Add(m_DOWNButton);
            this.Add(m_BOTHButton);

            this.HelpContext = 46033;
            this.Name = "LimitFailPanelInfo";
            // The title matches the label of the Fail key in LimitsPanelInfo that branches to this
            // panel.
            this.Title = "Fail";
        }

        /// <summary>
        ///  Bind parameter with value.
        /// </summary>
        private void BindData()
        {
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(
				new IOneOfNSelectionInfo[] { m_UPButton, m_DOWNButton, m_BOTHButton });

			// This is the same "PvT_Fail" parameter that LimitsPanelInfo's Fail key reads, so a
			// choice made here is shown on that key.
			oneOfNInfoList.BindParameter 
				= _dataDictionary.SafeGet<IEnumParameter>("PvT_Fail");   
          
            this.OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        #endregion Panel Initialize

        #region properties

        /// <summary>
        /// These properties return the keys created in InitializeButton.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo UPButton
        {
            get { return m_UPButton; }
        }

        public IOneOfNSelectionSoftKeyInfo DOWNButton
        {
            get { return m_DOWNButton; }
        }

        public IOneOfNSelectionSoftKeyInfo BOTHButton
        {
            get { return m_BOTHButton; }
        }

        #endregion properties
    }
}
