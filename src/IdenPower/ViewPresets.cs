/*
 * Internal enumeration of view presets for IdenPower, from Standard through Custom.
 */
namespace Agilent.SA.Measurements.IdenPower
{
    internal enum ViewPresets
    {
        Standard,
        Acp,
        ObwAcp,
        AcpBurst, 
        Custom,
    }
}
