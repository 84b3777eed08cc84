// Stand-in for the host's WidenCarrierConfig enum: the wideband iDEN carrier configurations.
namespace Agilent.SA.Measurements.Model.VSA {
    public enum WidenCarrierConfig {
        Wide25k,
        Wide50k,
        Wide50kOut,
        Wide75k,
        Wide100k,
    }
}
