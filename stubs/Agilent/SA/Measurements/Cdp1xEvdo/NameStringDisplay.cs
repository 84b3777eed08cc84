// Stand-in for the host's 1xEV-DO name catalog of the forward link code domain's display settings: the data dictionary names,
// each the name under which a measurement stand-in holds it.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class NameStringDisplay {
        public const string ChipPower = "ChipPower";
        public const string CodeDomainError = "CodeDomainError";
        public const string CodeDomainPower1 = "CodeDomainPower1";
        public const string CodeDomainPower2 = "CodeDomainPower2";
        public const string CodeDomainPower3 = "CodeDomainPower3";
        public const string CodeDomainPower4 = "CodeDomainPower4";
        public const string CodeSpan = "CodeSpan";
        public const string SlotPower1 = "SlotPower1";
        public const string SlotPower2 = "SlotPower2";
        public const string StartCodeNumber = "StartCodeNumber";
        public const string StopCodeNumber = "StopCodeNumber";
        public const string XScaleAuto = "XScaleAuto";
        public const string XScaleAutoChangeable = "XScaleAutoChangeable";
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";
        public const string YScaleAutoChangeable = "YScaleAutoChangeable";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
    }
}
