// Stand-in for the host's service locator: services registered by type and handed out by GetService<T>().
using System;
using System.Collections.Generic;

namespace Agilent.SA.InstInterfaces {
    public static class InstrumentServiceProvider {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        static InstrumentServiceProvider() {
            AddService<IMessageService>(new MessageService());
        }

        public static void AddService<T>(T service) {
            lock (Services)
                Services[typeof(T)] = service;
        }

        public static T GetService<T>() {
            object s;
            lock (Services)
                Services.TryGetValue(typeof(T), out s);
            return (T)s;
        }
    }
}
