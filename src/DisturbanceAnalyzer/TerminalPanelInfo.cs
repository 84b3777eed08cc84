/*
 * Builds the Terminal panel, a single choice among five terminal types: Mains, Load and three
 * motor power variants. Each key carries a TerminalType value as its ButtonData. The keys form one
 * OneOfNInfoList bound to the TerminalType enum parameter, and every click calls the base class's
 * Previous after the selection. The three motor power keys use Latching style and supplemental
 * text lines, while Mains and Load use Normal style with a single label.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using System;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;

    /// <summary>
    /// Info for the Setup Terminal Softpanel
    /// </summary>
    public class TerminalPanelInfo : SoftPanelInfo
    {
        #region Construction

        /// <summary>
        /// TerminalPanelInfo constructor
        /// </summary>
        /// <param name="data">reference to IDataDictionary instance</param>
        public TerminalPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "TerminalPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TerminalTitle;

            m_mains = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Mains);
            // ButtonData ties each key to its TerminalType value in the bound group: Mains, Load,
            // MainsPower, MainsPower2 and MainsPower3, in position order 0 to 4.
            m_mains.ButtonData = TerminalType.Mains;
            m_mains.Position = 0;
            m_mains.Click = new EventHandler(OnClick);

            m_load = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Load);
            m_load.ButtonData = TerminalType.Load;
            m_load.Position = 1;
            m_load.Click = new EventHandler(OnClick);

            // The motor power keys use Latching rather than Normal style and add supplemental
            // label text under their main label.
            m_mp1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Latching, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower1);
            m_mp1.SupplementalText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower1Supp;
            // The label says MotorPower1, but the value stored is TerminalType.MainsPower, and the
            // same pattern holds for keys 2 and 3.
            m_mp1.ButtonData = TerminalType.MainsPower;
            m_mp1.Position = 2;
            m_mp1.Click = new EventHandler(OnClick);
            
            m_mp2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Latching, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower2);
            m_mp2.SupplementalText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower2Supp1;
            // Only the second motor power key sets a second supplemental line, so it shows one
            // more line of text than the other two.
            m_mp2.SupplementalText2 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower2Supp2;
            m_mp2.ButtonData = TerminalType.MainsPower2;
            m_mp2.Position = 3;
            m_mp2.Click = new EventHandler(OnClick);

            m_mp3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Latching, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower3);
            m_mp3.SupplementalText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MotorPower3Supp;
            m_mp3.ButtonData = TerminalType.MainsPower3;
            m_mp3.Position = 4;
            m_mp3.Click = new EventHandler(OnClick);

            // create list of one-of-n keys and bind it to the terminal parameter
            var oneOfNSelectionInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_mains, m_load, m_mp1, m_mp2, m_mp3 });
            // The group follows the TerminalType enum parameter, so the highlighted key matches
            // that stored setting.
            oneOfNSelectionInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.TerminalType);
            // Registering the group in the panel's one-of-n collection hands it to the base panel.
            this.OneOfNInfoListCollection.Add(oneOfNSelectionInfoList);
        }

        #endregion

        #region Private implementation

        private void OnClick(object sender, EventArgs e)
        {
            // All five keys share this handler, so any terminal choice is followed by the base
            // class's Previous.
            Previous();
        }
        #endregion

        #region Members

        /// <summary>
        /// The keys are protected, so derived panels can reach them.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_mains;
        protected IOneOfNSelectionSoftKeyInfo m_load;
        protected IOneOfNSelectionSoftKeyInfo m_mp1;
        protected IOneOfNSelectionSoftKeyInfo m_mp2;
        protected IOneOfNSelectionSoftKeyInfo m_mp3;

        #endregion
    }
}
