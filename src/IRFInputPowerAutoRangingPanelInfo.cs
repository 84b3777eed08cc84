/*
 * Internal panel-info contract with a write-only auto-ranging switch and two attenuation soft
 * keys.
 */
namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;

    internal interface IRFInputPowerAutoRangingPanelInfo 
    {
        bool IsAutoRangingEnabled { set; }

        IImmediateActionSoftKeyInfo AdjustAttenBtn { get; }

        IOneOfNBranchSoftKeyInfo PreAdjustAttenBtn { get; }
    }

}
