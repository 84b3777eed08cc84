/*
 * Builds a one-of-n panel of four keys (All, Layer A, Layer B, Layer C) that writes the chosen
 * layer to the "LayerIndex" enum parameter, and each key returns to the previous panel when
 * pressed. Every time the panel becomes active, OnActiveContext enables or disables the B and C
 * keys. It decides from the radio standard and, for super-segment display, from the per-layer
 * vector-segment counts held in list parameters. The All and Layer A keys are never changed there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Spm;

using Agilent.SA.Logging;
using Keysight.SA.Data;

#region Using Directives

#endregion

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
	/// <summary>
	/// Layer panel for EVM measurement
	/// </summary>
    public class EVMLayerPanelInfo : SoftPanelInfo
	{
        #region Constructors
        public EVMLayerPanelInfo(IDataDictionary data)
            : base(data)
		{
            m_data = data;
            m_res = new System.Resources.ResourceManager(typeof(EVMLayerSegPanelInfo));
            this.InitializeComponent();
		}
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
		{
            this.HelpContext = 40397;

            _all = SoftKeyInfoFactory.CreateInstance(_all);
            _LayerA = SoftKeyInfoFactory.CreateInstance(_LayerA);
            _LayerB = SoftKeyInfoFactory.CreateInstance(_LayerB);
            _LayerC = SoftKeyInfoFactory.CreateInstance(_LayerC);

            //append LayerSeg to the one-of-n mode List

			_all.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
			_all.LabelText1 = m_res.GetString("AllLabelText1");
			_all.UserEnabled = true;
			_all.BranchContext = SoftPanelInfo.ReturnToPrevious;
			((IOneOfNSelectionInfo)_all).ButtonData = LayerEnum.LayerAll;
            _all.Position = 0;
			_all.HelpContext = 40423;

			_LayerA.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
			_LayerA.LabelText1 = m_res.GetString("LayerALabelText1");
			_LayerA.UserEnabled = true;
			_LayerA.BranchContext = SoftPanelInfo.ReturnToPrevious;
			((IOneOfNSelectionInfo)_LayerA).ButtonData = LayerEnum.LayerA;
            _LayerA.Position = 1;
			_LayerA.HelpContext = 40398;

			_LayerB.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
			_LayerB.LabelText1 = m_res.GetString("LayerBLabelText1");
			_LayerB.UserEnabled = true;
			_LayerB.BranchContext = SoftPanelInfo.ReturnToPrevious;
			((IOneOfNSelectionInfo)_LayerB).ButtonData = LayerEnum.LayerB;
            _LayerB.Position = 2;
			_LayerB.HelpContext = 40399;

			_LayerC.ButtonStyle = AppCommon.ImmediateActionStyle.WithHardkey;
			_LayerC.LabelText1 = m_res.GetString("LayerCLabelText1");
			_LayerC.UserEnabled = true;
			_LayerC.BranchContext = SoftPanelInfo.ReturnToPrevious;
			((IOneOfNSelectionInfo)_LayerC).ButtonData = LayerEnum.LayerC;
            _LayerC.Position = 3;
			_LayerC.HelpContext = 40400;

			OneOfNInfoList layerSelList = new OneOfNInfoList(new IOneOfNSelectionInfo[4] 
            { _all, _LayerA, _LayerB, _LayerC });
			layerSelList.BindParameter = m_data.SafeGet<IEnumParameter>("LayerIndex");
			this.OneOfNInfoListCollection.Add(layerSelList);

			this.Add(_all);
			this.Add(_LayerA);
			this.Add(_LayerB);
			this.Add(_LayerC);
			this.Title = m_res.GetString("LayerLabelText1");
            this.ActiveContext = new EventHandler(OnActiveContext);
		}

        private void OnActiveContext(object sender, EventArgs e)
        {
            // For Oneseg, B and C are each usable only when their own segment count is nonzero.
            if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.Oneseg))
            {
                if (m_data.SafeGet<IIntParameter>("Layer B Segment Count").Value == 0)
                {
                    this._LayerB.Enabled = false;
                }
                else
                {
                    this._LayerB.Enabled = true;
                }

                if (m_data.SafeGet<IIntParameter>("Layer C Segment Count").Value == 0)
                {
                    this._LayerC.Enabled = false;
                }
                else
                {
                    this._LayerC.Enabled = true;
                }
            }
            else if (m_data.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.Tsb))
            {
                if (m_data.SafeGet<IIntParameter>("Layer B Segment Count Tsb").Value == 0)
                {
                    this._LayerB.Enabled = false;
                }
                else
                {
                    this._LayerB.Enabled = true;
                }
                this._LayerC.Enabled = false;
            } 
            else if (m_data.SafeGet<IEnumParameter>("LayerSegSelect").Value.Equals(LayerSegEnum.SuperSeg))
            {
                SAListParameter<int> superSegTypeList = m_data.SafeGet<SAListParameter<int>>("SuperSeg Type");
                SAListParameter<int> vecNumSuperList = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per SuperSeg");
                SAListParameter<int> vecNumLayerList = m_data.SafeGet<SAListParameter<int>>("Vector-Seg Num Per Layer");
                int superSegIndex = m_data.SafeGet<IIntParameter>("SuperSegIndex").Value;
                // Each OnePlus super-segment owns this many consecutive entries in the per-layer
                // vector-segment list, read below as offsets 0, 1 and 2.
                int numBand = 3;

                // The keys change only when the index lies inside the type list and that entry is
                // OnePlus; an out-of-range index or any other type leaves them as they are.
                bool enabled = ( superSegTypeList.Value.Length > superSegIndex && superSegTypeList.Value[superSegIndex] == (int)ISDBTEvmMeasurement.SuperSegType.OnePlus ); 

                
                if (enabled)
                {
                    // Adds three for each earlier OnePlus super-segment to find where this one
                    // starts. For example, types [OnePlus, Within1Seg, OnePlus] with index 2 give
                    // startIndex 3, so B reads entry 4 and C reads entry 5.
                    int startIndex = 0;
                    for (int i = 0; i < superSegIndex; i++)
                    {
                        if (superSegTypeList.Value[i] == (int)ISDBTEvmMeasurement.SuperSegType.OnePlus)
                        {
                            startIndex += numBand;
                        }
                    }

                    if (vecNumLayerList.Value[startIndex + 1] == 0)
                    {
                        this._LayerB.Enabled = false;
                    }
                    else
                    {
                        this._LayerB.Enabled = true;
                    }

                    if (vecNumLayerList.Value[startIndex + 2] == 0)
                    {
                        this._LayerC.Enabled = false;
                    }
                    else
                    {
                        this._LayerC.Enabled = true;
                    }
                }
            }
        }
        #endregion
        #region Protected data members
        private IDataDictionary m_data;
        private ResourceManager m_res;
        protected IOneOfNSelectionSoftKeyInfo _all;
        protected IOneOfNSelectionSoftKeyInfo _LayerA;
        protected IOneOfNSelectionSoftKeyInfo _LayerB;
        protected IOneOfNSelectionSoftKeyInfo _LayerC;
		#endregion //Protected DataMembers
	}
}
