/*
 * Builds a two-key selection panel for the spectral flatness measurement interval. Each key
 * carries one SpecFlatnessMeasInterval value, and both are grouped in a one-of-N list bound to the
 * SetupSpecFlatnessMeasInterval parameter. Both keys return to the previous panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System.Resources;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class SpectralFlatnessMeasIntervalPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_preambleOnlySelectionButton;
        private IOneOfNSelectionSoftKeyInfo m_allSelectionButton;

        #region Constructors

        // constructor
        public SpectralFlatnessMeasIntervalPanelInfo(InstInterfaces.IDataDictionary data)
            :
            base(data)
        {
            InitializeComponent();
            // ButtonData can be set only after InitializeComponent has created the keys.
            m_preambleOnlySelectionButton.ButtonData = SpecFlatnessMeasInterval.PreambleOnly;
            m_allSelectionButton.ButtonData = SpecFlatnessMeasInterval.All;


            OneOfNInfoList specFlatnessMeasIntervalList = new OneOfNInfoList();
            specFlatnessMeasIntervalList.Add(m_preambleOnlySelectionButton);
            specFlatnessMeasIntervalList.Add(m_allSelectionButton);
            specFlatnessMeasIntervalList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSpecFlatnessMeasInterval");
            OneOfNInfoListCollection.Add(specFlatnessMeasIntervalList);
        }

        #endregion Constructors

        #region private methods

        /// <summary>
        /// Labels and title come from this type's resources; the panel and both keys share help
        /// context 20288.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpectralFlatnessMeasIntervalPanelInfo));
            this.m_preambleOnlySelectionButton = SoftKeyInfoFactory.CreateInstance(this.m_preambleOnlySelectionButton);
            this.m_allSelectionButton = SoftKeyInfoFactory.CreateInstance(this.m_allSelectionButton);
            //
            // m_preambleOnlySelectionButton
            //
            this.m_preambleOnlySelectionButton.HelpContext = 20288;
            this.m_preambleOnlySelectionButton.LabelText1 = resources.GetString("m_preambleOnlySelectionButton.LabelText1");
            this.m_preambleOnlySelectionButton.Name = "m_preambleOnlySelectionButton";
            this.m_preambleOnlySelectionButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            //
            // m_allSelectionButton
            //
            this.m_allSelectionButton.HelpContext = 20288;
            this.m_allSelectionButton.LabelText1 = resources.GetString("m_allSelectionButton.LabelText1");
            this.m_allSelectionButton.Name = "m_allSelectionButton";
            this.m_allSelectionButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            //
            // SpectralFlatnessMeasIntervalPanelInfo
            //
            this.Add(m_preambleOnlySelectionButton);
            this.Add(m_allSelectionButton);
            this.HelpContext = 20288;
            this.Name = "SpectralFlatnessMeasIntervalPanelInfo";
            this.Title = resources.GetString("$this.Title");

        }

        #endregion private methods
    }
}
