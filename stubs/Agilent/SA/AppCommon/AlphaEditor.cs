// Stand-in for the host's alpha editor (the on-screen keyboard's text box): the text and the kinds of
// characters it lets the user type.
namespace Agilent.SA.AppCommon {
    public class AlphaEditor {
        public string Text { get; set; } = string.Empty;
        public bool AllowNumeric { get; set; }
        public bool AllowAlphabetic { get; set; }
        public bool AllowPunctuation { get; set; }
        public bool AllowPunctuationEmail { get; set; }
        public bool AllowPunctuationFilename { get; set; }
        public bool AllowSpaceCharacter { get; set; }
        public bool AllowSymbolic { get; set; }
    }
}
