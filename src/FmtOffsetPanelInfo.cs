using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Instrument.Shared.Softpanel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Linq;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Class menu to contain uniquely defined softkeys
    /// User interface parameters
    /// </summary>
    public class FmtOffsetPanelInfo : SoftPanelInfo
    {
        // Data parameters used in this menu
        IEnumParameter m_fmtMaskType;
        /// <summary>
        /// Offset arrays are indexed by the mask type enum value, one X and Y offset per mask type.
        /// </summary>
        ITimeFreqParameterArray m_XOffsetParam;
        IRelativeAmplitudeParameterArray m_YOffsetParam;

        // Declare the soft key infos
        IActiveFunctionSoftKeyInfo m_XOffset;
        IActiveFunctionSoftKeyInfo m_YOffset;
        IImmediateActionSoftKeyInfo m_ApplyOffsets;

        /// <summary>
        /// m_fmtMaskType must be read before InitializeComponent, which indexes the offset arrays
        /// with it.
        /// </summary>
        public FmtOffsetPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Get parameters from the dictionary.
            m_fmtMaskType = dic.SafeGet<IEnumParameter>("FmtMaskType");
            m_XOffsetParam = dic.SafeGet<ITimeFreqParameterArray>("FmtXOffsets");
            m_YOffsetParam = dic.SafeGet<IRelativeAmplitudeParameterArray>("FmtYOffsets");

            InitializeComponent();

            ActiveContext = (sender, e) =>
            {
                // X offset becomes the active function on every activation, so numeric entry goes
                // to it unless SelectOffsetYSoftkey is used.
                ActiveFunction = m_XOffset; // set XOffset selected by default
            };
        }

        /// <summary>
        /// Add the Keyboard bearing softkeys to this menu
        /// </summary>
        private void InitializeComponent()
        {
            #region Initialize XOffset

            m_XOffset = SoftKeyInfoFactory.CreateInstance(m_XOffset);
            m_XOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            m_XOffset.SetMultilineLabels(SoftpanelResources.XOffset);
            m_XOffset.SelectedDataParameter = m_XOffsetParam[(int)m_fmtMaskType.Value];
            m_XOffset.HelpContext = 51027;
            Add(m_XOffset);


            #endregion

            #region Initialize YOffset

            m_YOffset = SoftKeyInfoFactory.CreateInstance(m_YOffset);
            m_YOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            m_YOffset.SetMultilineLabels(SoftpanelResources.YOffset);
            m_YOffset.SelectedDataParameter = m_YOffsetParam[(int)m_fmtMaskType.Value];
            m_YOffset.HelpContext = 51028;
            Add(m_YOffset);


            #endregion


            #region Initialize ApplyOffsets

            m_ApplyOffsets = SoftKeyInfoFactory.CreateInstance(m_ApplyOffsets);
            m_ApplyOffsets.ButtonStyle = ImmediateActionStyle.Alert;

            m_ApplyOffsets.SetMultilineLabels(SoftpanelResources.ApplyOffsetsToMask);

            m_ApplyOffsets.Click += ApplyOffsets;

            m_ApplyOffsets.HelpContext = 51029;
            Add(m_ApplyOffsets);


            #endregion

            Title = SoftpanelResources.OffsetTitle;

            HelpContext = 51042;

        }

        /// <summary>
        /// The handler keeps both softkeys bound to the offsets of the current mask type; without
        /// it they would keep editing the type chosen at construction.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_fmtMaskType.AfterValueChanged += m_fmtMaskType_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_fmtMaskType.AfterValueChanged -= m_fmtMaskType_ValueChanged;
        }

        void m_fmtMaskType_ValueChanged(object sender, EventArgs e)
        {
            m_XOffset.SelectedDataParameter = m_XOffsetParam[(int)m_fmtMaskType.Value];
            m_YOffset.SelectedDataParameter = m_YOffsetParam[(int)m_fmtMaskType.Value];
        }


        /// <summary>
        /// Call into FmtFeature to Apply X and Y offset to mask points
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">stuff in eventArgs</param>
        public void ApplyOffsets(object sender, EventArgs e)
        {
            // Offsets are applied only to the mask of the currently selected type.
            FmtFeature.ApplyOffsets(_dataDictionary, (int)m_fmtMaskType.Value);
        }

        /// <summary>
        /// select the YOffset soft key, so key entry will go directly to it
        /// </summary>
        public void SelectOffsetYSoftkey()
        {
            this.ActiveFunction = m_YOffset;
        }
    }
}
