/*
 * Internal enumeration of view presets in the Iden namespace, with Custom last.
 */
namespace Agilent.SA.Measurements.Iden
{
    internal enum ViewPresets
    {
        Standard,
        PvtRiseFall,
        EvmQuad,
        EvmSym,
        WiDENPvT,
		Custom
    }

    

    
}
