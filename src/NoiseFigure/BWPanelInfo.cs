/*
 * Builds the bandwidth soft panel for the noise figure measurement. It holds one resolution
 * bandwidth key bound to the bandwidth value and its auto flag, labelled Auto/Man, which the
 * constructor makes the active function.
 */
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
    ///<summary>
    ///	User interface attributes for the bandwidth softpanel.
    ///</summary>
    public class BWPanelInfo : SoftPanelInfo
    {
        #region Protected members
        protected IActiveFunctionSoftKeyInfo m_ResolutionBw;
        #endregion
        ///<summary>
        /// Construction parameters are the data dictionary. 
        ///</summary>
        public BWPanelInfo(IDataDictionary dd): base(dd)
        {
            InitializeComponent();
            Name = "BWPanel";
            Title = SoftpanelResources.BWTitle;
            ActiveFunction = m_ResolutionBw;
            HelpContext = 27545;
        }

        /// <summary>
        /// Overridable; any override must still set m_ResolutionBw, which the constructor makes
        /// active afterwards.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            //
            // m_resolutionBW
            //
            m_ResolutionBw = SoftKeyInfoFactory.CreateInstance(m_ResolutionBw);

            m_ResolutionBw.Enabled = true;
            m_ResolutionBw.KeyState = SoftKeyStates.Enabled;
            m_ResolutionBw.ButtonStyle = ActiveFunctionStyle.FREQUENCY;
            m_ResolutionBw.SetMultilineLabels(SoftpanelResources.RBW);
            m_ResolutionBw.Name = "m_resolutionBW";
            m_ResolutionBw.BinaryVisible = true;

            m_ResolutionBw.SelectedDataParameter = _dataDictionary["Resolution Band Width"] as IFrequencyParameter;
            m_ResolutionBw.SelectedBooleanParameter = _dataDictionary["Resolution Bandwidth Auto"] as IBooleanParameter;
            m_ResolutionBw.BinaryLeftText = SoftpanelResources.Auto;
            m_ResolutionBw.BinaryRightText = SoftpanelResources.Man;

            m_ResolutionBw.Position = 0;
            m_ResolutionBw.UserEnabled = false;
            m_ResolutionBw.Visible = true;

			m_ResolutionBw.HelpContext = 27546;

            Add(m_ResolutionBw);
        }
    }
}
