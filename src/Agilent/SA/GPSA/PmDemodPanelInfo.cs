/*
 * Builds a one-key panel whose active-function key edits the "PMChannelBW" frequency parameter.
 * The constructor creates the key in AddKeys and then sets an ActiveContext delegate that makes
 * this key the active function. The key must therefore exist before that delegate runs.
 */
using System;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.Remoting;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.PlatformTypesNative;
using Agilent.SA.FpgaData;
using Agilent.SA.Application.BlockResources;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Soft panel for the PM demodulation settings.
    /// </summary>
    internal class PmDemodPanelInfo : SoftPanelInfo
    {
        #region Fields

        IActiveFunctionSoftKeyInfo m_pmChanBwBtn;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PmDemodPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
            // ActiveFunction is assigned only inside the delegate, so it takes effect each time
            // the base class invokes ActiveContext rather than at construction.
            ActiveContext = delegate(object sender, EventArgs e)
            {
                ActiveFunction = m_pmChanBwBtn;
            };
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Add the channel bandwidth key
        /// </summary>
        private void AddKeys()
        {
            Title = SoftpanelResources.PMDemodTitle;
            //Interlock HelpContextValue=3806
            HelpContext = 3806;

            m_pmChanBwBtn = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_pmChanBwBtn);
            m_pmChanBwBtn.Name = "m_pmChanBwBtn";
            m_pmChanBwBtn.ButtonStyle = ActiveFunctionStyle.Default;
            m_pmChanBwBtn.SetMultilineLabels(SoftpanelResources.ChannelBW);
            //Interlock HelpContextValue=3807
            m_pmChanBwBtn.HelpContext = 3807;
			
            // The 'as' cast leaves the key with a null selected parameter if the entry is missing
            // or is not an IFrequencyParameter.
            m_pmChanBwBtn.SelectedDataParameter = _dataDictionary["PMChannelBW"] as Keysight.SA.Data.IFrequencyParameter;
			
            Add(m_pmChanBwBtn);
        }
        #endregion
    }
}
