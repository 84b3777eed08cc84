/*
 * Builds the Next Peak Criteria panel. It has peak excursion and peak threshold keys, each pairing
 * a value with an on/off state, plus a key that shows the threshold line. The constructor binds
 * the named parameters before creating the keys, because the keys take those parameter references.
 * Both value keys switch the threshold line on when the threshold is on, and the excursion key
 * also flips the PkExcursionAF flag.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class NextPkCriteriaPanelInfo : SoftPanelInfo
    {
        public NextPkCriteriaPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            BindParams();
            InitializeComponent();

            // Assigned rather than added, with an empty handler, so activation refreshes nothing
            // here.
            ActiveContext = OnActiveContext;
        }

        void OnActiveContext(object sender, EventArgs e)
        {
        }

        void BindParams()
        {
            m_excursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            m_excursionState = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_excursionAF = m_data.SafeGet<IBooleanParameter>("PkExcursionAF");

            m_threshold = m_data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            m_thresholdState = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn");

            m_pkThresLineState = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState");
        }
        void InitializeComponent()
        {
            ResourceManager res = new ResourceManager(typeof(PeakCriteriaPanelInfo));
            Name = "nextpekcritpanel";

            Title = SoftpanelResources.NxtPkCriteriaTitle;
            HelpContext = 10090;

            _pkExcursionBtn = SoftKeyInfoFactory.CreateInstance(_pkExcursionBtn);
            _pkExcursionBtn.Name = "pkexckey";
            _pkExcursionBtn.ButtonStyle = ActiveFunctionStyle.FullheightHalfLabels;
            _pkExcursionBtn.SetMultilineLabels(SoftpanelResources.PkExcursion);
            _pkExcursionBtn.HelpContext = 10091;
            _pkExcursionBtn.Click = PkExcursionBtnClicked;
            _pkExcursionBtn.SelectedDataParameter = m_excursion;
            _pkExcursionBtn.SelectedBooleanParameter = m_excursionState;
            _pkExcursionBtn.BinaryLeftText = SoftpanelResources.On;
            _pkExcursionBtn.BinaryRightText = SoftpanelResources.Off;
            Add(_pkExcursionBtn);

            _pkThresholdBtn = SoftKeyInfoFactory.CreateInstance(_pkThresholdBtn);
            _pkThresholdBtn.Name = "pkthrkey";
            _pkThresholdBtn.ButtonStyle = ActiveFunctionStyle.FullheightHalfLabels;
            _pkThresholdBtn.SetMultilineLabels(SoftpanelResources.PkThreshold);
            _pkThresholdBtn.HelpContext = 10092;
            _pkThresholdBtn.Click = PkThresholdBtnClicked;
            _pkThresholdBtn.SelectedDataParameter = m_threshold;
            _pkThresholdBtn.SelectedBooleanParameter = m_thresholdState;
            _pkThresholdBtn.BinaryLeftText = SoftpanelResources.On;
            _pkThresholdBtn.BinaryRightText = SoftpanelResources.Off;
            Add(_pkThresholdBtn);

            _lineState = SoftKeyInfoFactory.CreateInstance(_lineState);
            _lineState.Name = "linestatekey";
            _lineState.ButtonStyle = RotaryStyle.Vertical;
            _lineState.SetMultilineLabels(SoftpanelResources.PkThresholdLine);
            _lineState.HelpContext = 10097;
            _lineState.SelectedBooleanParameter = m_pkThresLineState;
            _lineState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            Add(_lineState);
        }

        /// <summary>
        /// Turns the threshold line on only when the threshold state reads on at click time; it
        /// never turns the line off.
        /// </summary>
        private void PkThresholdBtnClicked(object sender, EventArgs e)
        {
            if (m_thresholdState.Value)
            {
                m_pkThresLineState.Value = true;
            }
        }

        /// <summary>
        /// Acts only when excursion reads on at click time. For example, with excursion and
        /// threshold both on and PkExcursionAF false, the line is turned on and PkExcursionAF
        /// becomes true.
        /// </summary>
        private void PkExcursionBtnClicked(object sender, EventArgs e)
        {
            if (m_excursionState.Value)
            {
                if (m_thresholdState.Value)
                {
                    m_pkThresLineState.Value = true;
                }
                ToggleExcursionAF();
            }
        }

        private void ToggleExcursionAF()
        {
            if (m_excursionAF.Value)
                m_excursionAF.Value = false;
            else
                m_excursionAF.Value = true;

        }

        IActiveFunctionSoftKeyInfo _pkExcursionBtn;
        IActiveFunctionSoftKeyInfo _pkThresholdBtn;
        IRotarySoftKeyInfo _lineState;

        IRelativeAmplitudeParameter m_excursion;
        IBooleanParameter m_excursionState;
        IBooleanParameter m_excursionAF;
        IAmplitudeParameter m_threshold;
        IBooleanParameter m_thresholdState;
        IBooleanParameter m_pkThresLineState;

        IDataDictionary m_data;
    }
}
