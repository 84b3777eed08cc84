/*
 * Adapts the measurement setup panel for digital video. It adds a Limit Type branch key tied to
 * LimitTypeForDigitalVideo. When data is bound, it points that key at
 * LimitTypePanelInfo_DigitalVideo and the offset limits key at DerivedOffsetLimitsPanelInfo. It
 * then lays the keys out over two pages.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements.Components;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    internal class MeasSetupPanelInfo_DigitalVideo : MeasSetupPanelInfo
    {
        /// <summary>
        /// Because the field is readonly, it can only be assigned in the constructor. BindData
        /// later sets its branch context.
        /// </summary>
        private readonly IOneOfNBranchSoftKeyInfo _limitTypeButton;
        
        #region Constructor

        public MeasSetupPanelInfo_DigitalVideo(IDataDictionary data, object[] args): base(data, args)
        {
            _limitTypeButton = SoftKeyInfoFactory.CreateInstance(_limitTypeButton);
            _limitTypeButton.ButtonStyle = OneOfNBranchStyle.Panel;
            _limitTypeButton.HelpContext = 9037;
            _limitTypeButton.KeyState = SoftKeyStates.NONE;
            _limitTypeButton.LabelText1 = "Limit Type";
            _limitTypeButton.SelectedKeyState = false;
            _limitTypeButton.UserEnabled = false;
            _limitTypeButton.SelectedEnumParameter = _dataDictionary["LimitTypeForDigitalVideo"] as IEnumParameter;
        }

        #endregion // Constructor 

        protected override void BindData()
        {
            base.BindData();
            // The base binding runs first, and the offset limits key's branch context is then
            // replaced so that the derived panel opens with the measurement as its argument.
            OffsetLimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(DerivedOffsetLimitsPanelInfo), new object[] { base.Meas });
            _limitTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitTypePanelInfo_DigitalVideo), new object[]{-1,-1,-1,-1});
        }

        protected override void AddSoftkeys()
        {
            Add(AvgHoldNumButton);
            Add(MeasTypeButton);
            Add(RefChannelButton);
            Add(OffsetLimitsButton);
            Add(_limitTypeButton);

            // Five keys go on the first page. The second page holds the two filter keys and the
            // preset key, with a blank key between filter alpha and preset.
            AddPageBreak();

            // Two blank keys to position the keys to the page 2 
            AddBlankKey();
            AddBlankKey();

            Add(RrcFilterButton);
            Add(FilterAlphaButton);
            AddBlankKey();
            Add(MeasPresetButton);
        }
    }
}
