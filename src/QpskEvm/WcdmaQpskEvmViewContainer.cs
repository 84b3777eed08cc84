/*
 * Specializes the QPSK EVM view container for WCDMA by changing only what the trigger key opens.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.QpskEvm.UserControls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.QpskEvm
{
    public class WcdmaQpskEvmViewContainer : QpskEvmViewContainer
    {
        public WcdmaQpskEvmViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        /// <summary>
        /// Does not call the base version; it sets the panel context to a TriggerPanelInfoEx
        /// activated with the data dictionary and three fixed boolean arguments.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // rebuild key needed for SweepTiming Mode changing
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new Object[] { _dataDictionary, true, false,true}));
        }
    }   
}
