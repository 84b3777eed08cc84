// Stand-in for the host's message service: the status line where advisories and errors are posted.
namespace Agilent.SA.InstInterfaces {
    public interface IMessageService {
        void PostAdvisoryMsg(string message);
        /// <summary>Posts the resource string key, formatted with the arguments.</summary>
        void PostAdvisoryMsg(System.Resources.ResourceManager res, string key, params object[] args);
        void PostErrorMsg(int errorNumber, string message);
        void ClearAdvisoryMsg(string message);
        void ClearMsgLine();
    }
}
