/*
 * Builds a four-key one-of-n panel (All, SuperSeg, Layer, Segment) that stores the choice in the
 * "LayerSegSelect" enum parameter through a OneOfNInfoList, and each key returns to the previous
 * panel once pressed. Each time the panel becomes active, OnActiveContext decides whether SuperSeg
 * or Layer can be picked.
 */
using System;
using System.Collections.Generic;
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
    /// Display type panel for EVM 
	/// </summary>
    public class EVMDisplayTypePanelInfo : SoftPanelInfo
	{
        #region Constructors
        public EVMDisplayTypePanelInfo(IDataDictionary data)
            : base(data)
		{
            m_data = data;
            // Labels come from the EVMLayerSegPanelInfo resource set, which is loaded here because
            // InitializeComponent reads it.
            m_res = new System.Resources.ResourceManager(typeof(EVMLayerSegPanelInfo));
            this.InitializeComponent();
		}
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
		{
            this.HelpContext = 40396;

            m_all = SoftKeyInfoFactory.CreateInstance(m_all);
            m_superSeg = SoftKeyInfoFactory.CreateInstance(m_superSeg);
            m_layer = SoftKeyInfoFactory.CreateInstance(m_layer);
            m_segment = SoftKeyInfoFactory.CreateInstance(m_segment);

            //append Display Type to the one-of-n mode List
            m_all.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
            m_all.LabelText1 = m_res.GetString("AllLabelText1");
            m_all.UserEnabled = true;
            m_all.BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((IOneOfNSelectionInfo)m_all).ButtonData = LayerSegEnum.All;
            m_all.Position = 0;
            m_all.HelpContext = 40418;

            m_superSeg.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
            m_superSeg.LabelText1 = m_res.GetString("SuperSegLabelText1");
            m_superSeg.UserEnabled = true;
            m_superSeg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((IOneOfNSelectionInfo)m_superSeg).ButtonData = LayerSegEnum.SuperSeg;
            m_superSeg.Position = 1;
            m_superSeg.HelpContext = 40419;


            m_layer.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
            m_layer.LabelText1 = m_res.GetString("LayerLabelText1");
            m_layer.UserEnabled = true;
            m_layer.BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((IOneOfNSelectionInfo)m_layer).ButtonData = LayerSegEnum.Layer;
            m_layer.Position = 2;
            m_layer.HelpContext = 40420;

            m_segment.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
            m_segment.LabelText1 = m_res.GetString("SegmentLabelText1");
            m_segment.UserEnabled = true;
            m_segment.BranchContext = SoftPanelInfo.ReturnToPrevious;
            ((IOneOfNSelectionInfo)m_segment).ButtonData = LayerSegEnum.Seg;
            m_segment.Position = 3;
            m_segment.HelpContext = 40421;

            OneOfNInfoList dispTypeList = new OneOfNInfoList(new IOneOfNSelectionInfo[4] 
            { m_all, m_superSeg, m_layer, m_segment });
            dispTypeList.BindParameter = m_data.SafeGet<IEnumParameter>("LayerSegSelect");

            this.OneOfNInfoListCollection.Add(dispTypeList);

			this.Add(m_all);
            this.Add(m_superSeg);
			this.Add(m_layer);
			this.Add(m_segment);

			this.Title = m_res.GetString("DispTypeLabelText1");
            this.ActiveContext = new EventHandler(OnActiveContext);
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Only the Tmm radio standard offers SuperSeg, and every other standard offers Layer
            // instead, so exactly one of the two is enabled.
            if (!m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.Tmm))
            {
                m_superSeg.Enabled = false;
                m_layer.Enabled = true;
            }
            else
            {
                m_superSeg.Enabled = true;
                m_layer.Enabled = false;
            }

        }
        #endregion
        #region Protected data members
        private IDataDictionary m_data;
        private ResourceManager m_res;
        protected IOneOfNSelectionSoftKeyInfo m_all;
        protected IOneOfNSelectionSoftKeyInfo m_superSeg;
        protected IOneOfNSelectionSoftKeyInfo m_layer;
        protected IOneOfNSelectionSoftKeyInfo m_segment;
		#endregion //Protected DataMembers
	}
}
