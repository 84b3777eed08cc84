/*
 * Reuses the standard amplitude Y-scale panel for CMMB waveform and hides its Y-axis unit key once
 * the base has initialised the panel.
 */
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Waveform
{
    public class CMMBWaveformAmpYScalePanelInfo : AmpYScalePanelInfo
    {
        public CMMBWaveformAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs) { }
        protected override void InitializePanel2()
        {
            base.InitializePanel2();

            // This runs after base.InitializePanel2, so this visibility is the last one applied.
            _yAxisUnit.Visible = false;
        }
    }
}
