/*
 * Extends the generic trigger setup panel for RF burst, turning the level key into an Abs/Rel
 * toggle driven by the "RFBurst Trigger Level Type" enum. Whenever that type changes, the level
 * key is rebound to the absolute or the relative level parameter.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for RfBurstTriggerSetupPanelInfo.
    /// </summary>
    public class RfBurstTriggerSetupPanelInfo : GenericTriggerSetupPanelInfo
    {
        #region Variables

        private IEnumParameter m_levelType;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RfBurstTriggerSetupPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            m_levelType = dic.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");

            // Assumes the base constructor created the level key, so parameterNames[0] in args
            // must be non-empty or this line throws.
            m_level.ButtonStyle = ActiveFunctionStyle.BinaryActiveFunction;
            m_level.BinaryLeftText = SoftpanelResources.Abs;
            m_level.BinaryRightText = SoftpanelResources.Rel;
            // Shows Abs when the current level type is Absolute, and Rel otherwise.
            m_level.BinaryToggle = (RfBurstTriggerLevelType)m_levelType.Value == (RfBurstTriggerLevelType)RfBurstTriggerLevelType.Absolute;
			m_level.SelectedEnumParameter = m_levelType;
        }
        
        #endregion

        #region Event Handlers

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_levelType.AfterValueChanged += new EventHandler(OnLevelType_ValueChanged);

            // Runs the handler once so the level key is bound to the parameter for the current
            // type before any change event arrives.
            OnLevelType_ValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // A new delegate over the same method and target compares equal, so this removes the
            // handler added in ConnectEvents.
            m_levelType.AfterValueChanged -= new EventHandler(OnLevelType_ValueChanged);
        }

        private void OnLevelType_ValueChanged(object sender, EventArgs e)
        {
            if ((RfBurstTriggerLevelType)m_levelType.Value == RfBurstTriggerLevelType.Absolute)
            {
                m_level.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs");
            }
            else
            {
                m_level.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel");
            }
        }
        #endregion
    }
}
