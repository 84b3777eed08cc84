/*
 * Builds a panel that edits a frame index (LteFrameNum) and a boolean couple flag linked to it
 * through SetCoupling. It shows one-of-N keys for frame 0 and frame 1, plus a couple key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.Vsa.LTE;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Implementation of FrameIndex panel, which is also used to implementFrame number of RX(Uplink) panel
    /// </summary>
    internal class FrameIndexCouplePanel : EditMappingBase
    {
        private IEnumParameter _frameIndexParam;
        private IBooleanParameter _frameIndexCoupleParam;

        protected override string[] ShadowProperties
        {
            get
            {
                return new string[] { "FrameIndex", "FrameIndexCouple" };
            }
        }
        public FrameIndexCouplePanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _frameIndexParam = CreateEnumParameter("FrameIndex", LteResources.FrameIndex, typeof(LteFrameNum));
            _frameIndexCoupleParam = CreateCoupleParameter("FrameIndexCouple");

            // Registers the frame index as coupled to the boolean flag through the base
            // SetCoupling.
            SetCoupling(_frameIndexCoupleParam, new IParameter[] { _frameIndexParam });
            
            int frame0Button = (int)LteHelpTopics.Frame0;
            int frame1Button = (int)LteHelpTopics.Frame1;
            int coupleButton = (int)LteHelpTopics.FrameIndexCouple;

            // Help IDs are passed in frame 0, frame 1 order, one for each one-of-N key.
            AddOneOfNSoftKeys(_frameIndexParam, new int[] { frame0Button, frame1Button });
            AddCoupleSoftKey(_frameIndexCoupleParam, coupleButton);
            

            HelpContext = (int)LteHelpTopics.FrameIndexDL;
            Title = LteResources.FrameIndex;
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            if (IsReturning)
            {
                // On return, focus lands on the couple flag rather than the frame index.
                MeasViewContainer.SetFocus(Context, _frameIndexCoupleParam.Key);
            }
        }
    }
}
