/*
 * Builds the Factor F panel, a single choice among four keys: F1, F66, F5 and Off. Each key
 * carries one Factorf value as its ButtonData. The four keys are grouped in a OneOfNInfoList bound
 * to the Factorf enum parameter, which ties the group's selection to that parameter. Every key
 * shares one click handler, which calls the base class's Previous, so making a choice also moves
 * back from this panel.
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
    /// Info for the Setup Factor F Softpanel
    /// </summary>
    public class FactorFPanelInfo : SoftPanelInfo
    {
        #region Construction

        /// <summary>
        /// FactorFPanelInfo constructor
        /// </summary>
        /// <param name="data">reference to IDataDictionary instance</param>
        public FactorFPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "FactorFPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.FactorFTitle;
            // The panel and all four keys share this same help context value.
            this.HelpContext = 47065; 

            m_f1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.F1);
            // ButtonData is the Factorf value that this key stands for in the bound group. The
            // pairs are F1→FV, F66→FDis, F5→FR5 and Off→Off.
            m_f1.ButtonData = Factorf.FV;
            m_f1.HelpContext = 47065;
            m_f1.Position = 0;
            // All four keys point to the same OnClick, so every choice gets the same follow-up
            // step.
            m_f1.Click = new EventHandler(OnClick);

            m_f66 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.F66);
            m_f66.ButtonData = Factorf.FDis;
            m_f66.HelpContext = 47065;
            m_f66.Position = 1;
            m_f66.Click = new EventHandler(OnClick);

            m_f5 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.F5);
            m_f5.ButtonData = Factorf.FR5;
            m_f5.HelpContext = 47065;
            m_f5.Position = 2;
            m_f5.Click = new EventHandler(OnClick);

            m_off = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
            m_off.ButtonData = Factorf.Off;
            m_off.HelpContext = 47065;
            m_off.Position = 3;
            m_off.Click = new EventHandler(OnClick);          

            // create list of one-of-n keys and bind it to the factor f parameter
            var oneOfNSelectionInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_f1, m_f66, m_f5, m_off });
            // Binding the group to the Factorf enum parameter is what links the keys' ButtonData
            // values to the stored setting.
            oneOfNSelectionInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Factorf);
            // Adding the group to the panel's one-of-n collection registers it with the base
            // panel.
            this.OneOfNInfoListCollection.Add(oneOfNSelectionInfoList);
        }

        #endregion

        #region Private implementation

        private void OnClick(object sender, EventArgs e)
        {
            // Previous comes from SoftPanelInfo. It runs after any of the four keys is clicked,
            // whichever value was picked.
            Previous();
        }
        #endregion

        #region Members       

        /// <summary>
        /// The keys are protected, so derived panels can reach them.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_f1;
        protected IOneOfNSelectionSoftKeyInfo m_f66;
        protected IOneOfNSelectionSoftKeyInfo m_f5;
        protected IOneOfNSelectionSoftKeyInfo m_off;

        #endregion
    }
}
