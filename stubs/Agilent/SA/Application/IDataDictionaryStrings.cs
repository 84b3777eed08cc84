// Stand-in for the host's data dictionary name strings: the event name and platform database keys the panels read.
namespace Agilent.SA.Application {
    public static class IDataDictionaryStrings {
        public const string AfterValueChanged = "AfterValueChanged";
        public const string PreselHwExists = "PreselHwExists";
    }
}
