/*
 * Builds the "BW" soft panel with three active-function softkeys: resolution bandwidth, video
 * bandwidth and the VBW-to-RBW ratio. Each key is bound to parameters fetched by name from the
 * data dictionary given to the constructor. The constructor stores that dictionary and then calls
 * the virtual InitializePanel. InitializePanel creates the keys through the factory, sets their
 * labels and styles, binds them and adds them to the panel. The two bandwidth keys pair a numeric
 * value with an Auto/Man enum state, while the ratio key binds only a numeric value.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Orfs
{
    public class BwPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_dataDictionary;

        /// <summary>
        /// Softkey for resolution bandwidth
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_resBwButton;

        /// <summary>
        /// Softkey for video bandwidth
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_videoBwButton;

        /// <summary>
        /// Softkey for bandwidth ratio
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_bwRatioButton;

        /// <summary>
        /// InitializePanel is virtual and called from here, so a derived override runs before the
        /// derived constructor body. It can rely on m_dataDictionary, but not on fields that a
        /// derived constructor assigns.
        /// </summary>
        public BwPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            m_dataDictionary = dic;
            InitializePanel();
        }

        protected virtual void InitializePanel()
        {
            // Each field is still null at this point and is replaced by the factory's result;
            // every property set below depends on these three assignments.
            m_resBwButton = SoftKeyInfoFactory.CreateInstance(m_resBwButton);
            m_videoBwButton = SoftKeyInfoFactory.CreateInstance(m_videoBwButton);
            m_bwRatioButton = SoftKeyInfoFactory.CreateInstance(m_bwRatioButton);

            // m_resBWButton
            m_resBwButton.BinaryVisible = true;
            m_resBwButton.BinaryLeftText = "Auto";
            m_resBwButton.BinaryRightText = "Man";
            m_resBwButton.ButtonStyle = ActiveFunctionStyle.ActiveAttributeManualRight;
            m_resBwButton.Enabled = true;
            m_resBwButton.KeyState = SoftKeyStates.Normal;
            m_resBwButton.LabelText1 = "Res BW";
            m_resBwButton.Name = m_resBwButton.ToString();
            m_resBwButton.UserEnabled = false;
            m_resBwButton.Visible = true;
            // bind state parameter
            m_resBwButton.SelectedDataParameter = m_dataDictionary["Resolution Band Width"] as IParameter;
            // If the entry is of another type, the as cast leaves the binding null instead of
            // throwing.
            m_resBwButton.SelectedEnumParameter = m_dataDictionary["ResBwAuto"] as IEnumParameter;

            // m_videoBWButton
            m_videoBwButton.BinaryVisible = true;
            m_videoBwButton.BinaryLeftText = "Auto";
            m_videoBwButton.BinaryRightText = "Man";
            m_videoBwButton.ButtonStyle = ActiveFunctionStyle.ActiveAttributeManualRight;
            m_videoBwButton.Enabled = true;
            m_videoBwButton.KeyState = SoftKeyStates.Normal;
            m_videoBwButton.LabelText1 = "Video BW";
            m_videoBwButton.Name = m_videoBwButton.ToString();
            m_videoBwButton.UserEnabled = false;
            m_videoBwButton.Visible = true;
            // The entry is cast to INumericParameter first and then to IParameter; a non-numeric
            // entry becomes null, and casting that null does not throw.
            m_videoBwButton.SelectedDataParameter = (IParameter)(m_dataDictionary["Video Bandwidth"] as INumericParameter);
            m_videoBwButton.SelectedEnumParameter = m_dataDictionary["VideoBwAuto"] as IEnumParameter;

            // m_bwRatioButton
            m_bwRatioButton.ButtonStyle = ActiveFunctionStyle.ActiveAttribute;
            m_bwRatioButton.Enabled = true;
            m_bwRatioButton.KeyState = SoftKeyStates.Normal;
            m_bwRatioButton.LabelText1 = "VBW:3dB RBW";
            m_bwRatioButton.Name = m_bwRatioButton.ToString();
            m_bwRatioButton.UserEnabled = false;
            m_bwRatioButton.Visible = true;

            // Unlike the bandwidth keys, the ratio key has no enum parameter and no Auto/Man
            // toggle, so it carries only the numeric ratio.
            m_bwRatioButton.SelectedDataParameter = (IParameter)(m_dataDictionary["VbwRbwRatio"] as INumericParameter);

            Add(m_resBwButton);
            Add(m_videoBwButton);
            Add(m_bwRatioButton);
            Name = "BwPanel";
            Title = "BW";
        }

    }
}
