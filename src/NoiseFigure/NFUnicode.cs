namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>The symbols the noise figure labels and tables write: reflection coefficient, delta, plus-minus and arrows.</summary>
    public static class NFUnicode
    {
        public const string Gamma = "\u0393";
        public const string Delta = "\u0394";
        public const string PlusMinus = "\u00B1";
        public const string LeftArrow = "\u2190";
        public const string RightArrow = "\u2192";
    }
}
