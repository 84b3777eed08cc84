/*
 * Adapts the inherited span panel for the MSR measurement. The Span key becomes a manual rotary
 * key with an AutoDet/Man toggle bound to ObwSpanAutoMan and is placed first. Full Span is both
 * disabled and hidden.
 */
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class MsrObwSpanPanelInfo : ObwSpanPanelInfo
    {
        public MsrObwSpanPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {         
            this.Span.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ManualRotary;
            this.Span.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ObwSpanAutoMan");
            this.Span.BinaryLeftText = "AutoDet";
            this.Span.BinaryRightText = "Man";
            Span.Position = 0;
            Add(this.Span);

            this.FullSpan.Enabled = false;
            this.FullSpan.Visible = false;
        }
    }
}
