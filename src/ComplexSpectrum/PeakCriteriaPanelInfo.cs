/*
 * Builds the Peak Criteria panel with two branch keys. One shows the bound PeakSearchCriteria
 * value and opens PkSrchCriteriaPanelInfo to change it; the other opens NextPkCriteriaPanelInfo.
 * The parameter is bound before the keys are built because the first key takes it.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class PeakCriteriaPanelInfo : SoftPanelInfo
    {
        public PeakCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            BindParams();
            InitializeComponent();
        }

        void BindParams()
        {
            m_peakSearchCriteria = m_data.SafeGet<IEnumParameter>("PeakSearchCriteria");
        }
        void InitializeComponent()
        {
            Name = "peakcritpanel";
            HelpContext = 10086;
            Title = SoftpanelResources.PeakCriteriaTitle;

            _pkSrchCriteriaBranchBtn = SoftKeyInfoFactory.CreateInstance(_pkSrchCriteriaBranchBtn);
            _pkSrchCriteriaBranchBtn.Name = "pksrchcritkey";
            _pkSrchCriteriaBranchBtn.ButtonStyle = OneOfNBranchStyle.HalfHeight;
            _pkSrchCriteriaBranchBtn.SetMultilineLabels(SoftpanelResources.PeakSearchCriteria);
            _pkSrchCriteriaBranchBtn.SelectedEnumParameter = m_peakSearchCriteria;
            _pkSrchCriteriaBranchBtn.HelpContext = 10087;
            _pkSrchCriteriaBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(PkSrchCriteriaPanelInfo));
            Add(_pkSrchCriteriaBranchBtn);

            _nextPkCriteriaBranchBtn = SoftKeyInfoFactory.CreateInstance(_nextPkCriteriaBranchBtn);
            _nextPkCriteriaBranchBtn.Name = "nextpkcritkey";
            _nextPkCriteriaBranchBtn.ButtonStyle = BranchStyle.HalfHeight;
            _nextPkCriteriaBranchBtn.SetMultilineLabels(SoftpanelResources.NextPeakCriteria);
            _nextPkCriteriaBranchBtn.HelpContext = 10090;
            _nextPkCriteriaBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(NextPkCriteriaPanelInfo));
            Add(_nextPkCriteriaBranchBtn);

        }

        IBranchSoftKeyInfo _nextPkCriteriaBranchBtn;
        IOneOfNBranchSoftKeyInfo _pkSrchCriteriaBranchBtn;
        IEnumParameter m_peakSearchCriteria;
        IDataDictionary m_data;
    }
}
