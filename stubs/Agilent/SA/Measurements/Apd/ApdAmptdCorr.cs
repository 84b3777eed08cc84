// Stand-in for the host's APD amplitude corrections: eight correction tables.
namespace Agilent.SA.Measurements.Apd {
    public enum ApdAmptdCorr {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Cor_1 = One,
        Cor_2 = Two,
        Cor_3 = Three,
        Cor_4 = Four,
        Cor_5 = Five,
        Cor_6 = Six,
        Cor_7 = Seven,
        Cor_8 = Eight,
    }
}
