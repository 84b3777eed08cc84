/*
 * Builds the main layer/segment panel from four keys: a display-type branch key, a super-segment
 * index key, a layer branch key and a segment index key. The two branch keys open
 * EVMDisplayTypePanelInfo and EVMLayerPanelInfo, which write the "LayerSegSelect" and "LayerIndex"
 * parameters that this panel's keys are bound to. On each activation OnActiveContext reads
 * "LayerSegSelect" and enables only the controls that selection uses. It also points the soft
 * panel's active function at the matching index key.
 */
using System;
using System.Text;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Spm;

using Agilent.SA.Logging;

#region Using Directives

#endregion

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
	/// <summary>
    /// LayerSeg panel for EVM
	/// </summary>
    public class EVMLayerSegPanelInfo : SoftPanelInfo
	{
        #region Constructors
        public EVMLayerSegPanelInfo(IDataDictionary data)
            : base(data)
		{
            m_data = data;
            m_res = new System.Resources.ResourceManager(typeof(EVMLayerSegPanelInfo));
            this.InitializeLayerSegPanel();
		}
        #endregion

        #region InitializeComponent
        public void InitializeLayerSegPanel()
		{
            this.HelpContext = 40395;
            _displayType = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_displayType);
            _superSegIndex = SoftKeyInfoFactory.CreateInstance(_superSegIndex);
			_Layer = (IOneOfNBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(_Layer);
            _SegIndex = SoftKeyInfoFactory.CreateInstance(_SegIndex);

			_displayType.ButtonStyle = AppCommon.OneOfNBranchStyle.OneOfN;		
			_displayType.LabelText1 = m_res.GetString("DisplayTypeLabelText1"); 
            _displayType.UserEnabled = true;
			_displayType.Enabled = true;		
			_displayType.Visible = true;
            _displayType.Position = 0;
			// Bound to the same parameter that the display-type panel writes, so a choice made
			// there is the value this key reads.
			_displayType.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("LayerSegSelect");
			_displayType.BranchContext = new SoftPanelActivationInfo(typeof(EVMDisplayTypePanelInfo));
            _displayType.HelpContext = 40396;

            _superSegIndex.ButtonStyle = AppCommon.ActiveFunctionStyle.AmplitudeWithHardkey;
            _superSegIndex.LabelText1 = m_res.GetString("SuperSegLabelText1");
            _superSegIndex.LabelText2 = m_res.GetString("IndexLabelText1");
            _superSegIndex.UserEnabled = true;
            _superSegIndex.Position = 1;
            _superSegIndex.SelectedDataParameter = m_data.SafeGet<IIntParameter>("SuperSegIndex");
            _superSegIndex.HelpContext = 40422;

			_Layer.ButtonStyle = AppCommon.OneOfNBranchStyle.OneOfN;	
			_Layer.LabelText1 = m_res.GetString("LayerLabelText1"); 
            // OnActiveContext never changes this key's own flags; instead it toggles the Enabled
            // flag of the "LayerIndex" parameter that the key is bound to.
            _Layer.UserEnabled = false;
			_Layer.Position = 2;
			_Layer.SelectedDataParameter = m_data.SafeGet<IEnumParameter>("LayerIndex");
            _Layer.BranchContext = new SoftPanelActivationInfo(typeof(EVMLayerPanelInfo));
            _Layer.HelpContext = 40397;
			
			_SegIndex.ButtonStyle = AppCommon.ActiveFunctionStyle.ActiveFunctionWithHardkey;
			_SegIndex.LabelText1 = m_res.GetString("SegLabelText1");
            _SegIndex.UserEnabled = true;
            _SegIndex.Position = 3;
			_SegIndex.SelectedDataParameter = m_data.SafeGet<IIntParameter>("SegIndex");
            _SegIndex.HelpContext = 40401;

			this.Add(_displayType);
            this.Add(_superSegIndex);
			this.Add(_Layer);
			this.Add(_SegIndex);

            base.Name = "LayerSeg";
            base.Title = m_res.GetString("LayerSegTitle");
            base.ActiveContext = new EventHandler(OnActiveContext);

            // Chooses the starting active function from the current selection: the super-segment
            // index for SuperSeg and the segment index for Seg, with none set here for All or
            // Layer.
            if (m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value.Equals(LayerSegEnum.SuperSeg)
                && this._superSegIndex != null)
            {
                this.ActiveFunction = _superSegIndex;
            }
            else if (m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value.Equals(LayerSegEnum.Seg)
                && this._SegIndex != null)
            {
                this.ActiveFunction = _SegIndex;
            }
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
            // A value outside the four cases hits default, which changes no enable flags, though
            // the active-function step below still runs.
            LayerSegEnum layerSegSelected = (LayerSegEnum)m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value;
            switch (layerSegSelected)
            {
                // All uses no index, so both index keys and the layer choice are off.
                case LayerSegEnum.All:
                    this._superSegIndex.Enabled = false;
                    this._SegIndex.Enabled = false;
                    m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = false;
                    break;
                case LayerSegEnum.SuperSeg:
                    this._superSegIndex.Enabled = true;
                    this._SegIndex.Enabled = false;
                    // The layer choice is offered only when the selected super-segment exists in
                    // "SuperSeg Type" and is not Within1Seg. For example, types [Within1Seg,
                    // OnePlus] enable it with index 1 and disable it with index 0 or 2.
                    SAListParameter<int> list = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                    int index =  m_data.SafeGet<IIntParameter>("SuperSegIndex").Value;
                    if (list.Value.Length > index)
                    {
                        if (list.Value[index] == (int)ISDBTEvmMeasurement.SuperSegType.Within1Seg)
                        {
                            m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = false;
                        }
                        else
                        {
                            m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = true;
                        }
                    }
                    else
                    {
                        m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = false;
                    }
                    break;
                // Layer display needs only the layer choice, so both index keys are off.
                case LayerSegEnum.Layer:
                    this._superSegIndex.Enabled = false;
                    this._SegIndex.Enabled = false;
                    m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = true;
                    break;
                // Segment display needs only the segment index.
                case LayerSegEnum.Seg:
                    this._superSegIndex.Enabled = false;
                    this._SegIndex.Enabled = true;
                    m_data.SafeGet<IEnumParameter>("LayerIndex").Enabled = false;
                    break;
                default:
                    break;
            }

            // Repeats the constructor's choice on every activation, so the active function follows
            // a selection changed on the display-type panel. The direct cast throws if the soft
            // panel is not an AppCommon.SoftPanel, while the as cast yields null when the soft key
            // is not an ActiveFunctionButton.
            if (m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value.Equals(LayerSegEnum.SuperSeg))
            {
                ((AppCommon.SoftPanel)base.SoftPanel).CurrentActiveFunction =
                    this._superSegIndex.SoftKey as Agilent.SA.AppCommon.ActiveFunctionButton;
            }
            else if (m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value.Equals(LayerSegEnum.Seg))
            {
                ((AppCommon.SoftPanel)base.SoftPanel).CurrentActiveFunction =
                    this._SegIndex.SoftKey as Agilent.SA.AppCommon.ActiveFunctionButton;
            }
            else
            {
                ((AppCommon.SoftPanel)base.SoftPanel).CurrentActiveFunction = null;
            }
        }


        #endregion
        #region Protected data members
        /// <summary>
        /// Kept so OnActiveContext can re-read parameters after construction.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// The same resource set that EVMDisplayTypePanelInfo and EVMLayerPanelInfo load for their
        /// labels.
        /// </summary>
        private ResourceManager m_res;
        IOneOfNBranchSoftKeyInfo _displayType;
        IActiveFunctionSoftKeyInfo _superSegIndex;
		IOneOfNBranchSoftKeyInfo _Layer;
		IActiveFunctionSoftKeyInfo _SegIndex;
		#endregion //Protected DataMembers
	}
}
