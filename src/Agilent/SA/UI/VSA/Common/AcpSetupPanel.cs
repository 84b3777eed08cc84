/*
 * Builds the soft-key panel for the ACP reference-channel settings and keeps its keys bound to
 * whichever trace is active. InitializePanel sets each key's style, labels and help topic, and
 * adds the keys in display order. The Offsets key opens the offsets panel. OnActiveTraceChanged
 * rebinds the on/off, offset, noise bandwidth, RRC and alpha keys to the active trace's entries in
 * the data dictionary. The active trace number is 1-based, and it is turned into a 0-based index
 * into the per-trace name arrays.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
    using SoftPanel = Agilent.SA.AppCommon.SoftPanel;
#pragma warning disable 1591

    #region AcpSetupPanel Implementation
    internal class AcpSetupPanel : TraceDependentPanel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data dictionary</param>
        public AcpSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Initialize Panel. Called by base class constructor.
        /// </summary>
        protected override void InitializePanel()
        {
            // Runs the base setup before this panel adds its own keys.
            base.InitializePanel();

            ResourceManager r = ResourceMgr;
            int traceNum = ActiveTrcInx;

            HelpContext = 25813;

            // A left/right rotary with two text labels acts as an on/off toggle; its boolean
            // parameter is attached later in OnActiveTraceChanged.
            _acpOn.ButtonStyle = RotaryStyle.LeftRightRotaryStyle;
            _acpOn.AddElement(ResString(r, "_acpOn_LeftLabel"), ResString(r, "_acpOn_RightLabel"));
            _acpOn.HelpContext = 25814;
            Add(_acpOn);

            _cfDelta.ButtonStyle = ActiveFunctionStyle.AmplitudeStyle;
            _cfDelta.HelpContext = 25815;
            Add(_cfDelta);

            _noiseBW.ButtonStyle = ActiveFunctionStyle.LogScaleStyle;
            _noiseBW.HelpContext = 25816;
            Add(_noiseBW);

            _rrc.ButtonStyle = RotaryStyle.CircularRotaryStyle;
            _rrc.AddElement(ResString(r, "_rrc_LeftLabel"), ResString(r, "_rrc_RightLabel"));
            _rrc.HelpContext = 25817;
            Add(_rrc);

            _alpha.ButtonStyle = ActiveFunctionStyle.LogScaleStyle;
            _alpha.HelpContext = 25818;
            Add(_alpha);

            _offsets.ButtonStyle = BranchStyle.BranchStyle_Key;
            // Pressing this key activates an AcpOffsetsPanel instead of editing a value.
            _offsets.BranchContext = new SoftPanelActivationInfo(typeof(AcpOffsetsPanel));
            _offsets.HelpContext = 25819;
            Add(_offsets);
        }

        /// <summary>
        /// Gets resource manager for this panel.
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Each read builds a new ResourceManager keyed on TraceDetectorPanel, so this panel's
            // strings come from that type's resources.
            get { return new System.Resources.ResourceManager(typeof(TraceDetectorPanel)); }
        }

        /// <summary>
        /// This public method is called when the current trace changes.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events</param>
        protected override void OnActiveTraceChanged(object sender, EventArgs e)
        {
            base.OnActiveTraceChanged(sender, e);

            // ActiveTrcInx counts from 1; for trace 1 the index is 0, which selects the first
            // entry of each NameStringAcp array.
            int index = ActiveTrcInx - 1;

            // Clear active function states
            if (null != ((SoftPanel)SoftPanel).ActiveFunction)
            {
                // This check must run before the keys are rebound below. While the keys still
                // point at the old trace's parameters, it finds an active function that is editing
                // one of them and clears it.
                if (((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _cfDelta.SelectedDataParameter ||
                    ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _noiseBW.SelectedDataParameter ||
                    ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject == _alpha.SelectedDataParameter)
                {
                    ((SoftPanel)SoftPanel).ActiveFunction.SelectedObject = null;
                    ((SoftPanel)SoftPanel).ResetActiveFunction();
                }
            }

            // Each 'as' cast leaves the key's parameter null if the dictionary entry is not of the
            // expected interface.
            _acpOn.SelectedBooleanParameter = _dataDictionary[NameStringAcp.AcpVisibleArray[index]] as IBooleanParameter;
            _cfDelta.SelectedDataParameter = _dataDictionary[NameStringAcp.AcpRefOffsetArray[index]] as INumericParameter;
            _noiseBW.SelectedDataParameter = _dataDictionary[NameStringAcp.AcpRefBwArray[index]] as INumericParameter;
            _rrc.SelectedBooleanParameter = _dataDictionary[NameStringAcp.AcpRefRrcArray[index]] as IBooleanParameter;
            _alpha.SelectedDataParameter = _dataDictionary[NameStringAcp.AcpRefAlphaArray[index]] as INumericParameter;
        }

        /// <summary>
        /// The key fields are only configured and added here and are never created in this class.
        /// </summary>
        private IRotarySoftKeyInfo _acpOn;
        private IActiveFunctionSoftKeyInfo _cfDelta;
        private IActiveFunctionSoftKeyInfo _noiseBW;
        private IRotarySoftKeyInfo _rrc;
        private IActiveFunctionSoftKeyInfo _alpha;
        private IBranchSoftKeyInfo _offsets;

    }
    #endregion // AcpSetupPanel Implementation
#pragma warning restore 1591
}
