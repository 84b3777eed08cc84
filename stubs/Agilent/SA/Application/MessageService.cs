// Stand-in for the host's MessageService helper: posts a message through the instrument's message service.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public static class MessageService {
        public static void PostAdvisoryMsg(string message) {
            IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
            if (service != null) service.PostAdvisoryMsg(message);
        }

        public static void PostAdvisoryMsg(System.Resources.ResourceManager res, string key, params object[] args) {
            IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
            if (service != null) service.PostAdvisoryMsg(res, key, args);
        }
    }
}
