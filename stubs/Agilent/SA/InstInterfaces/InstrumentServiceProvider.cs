// Stand-in for the host's service locator: services registered by type and handed out by GetService<T>(); it starts with a plain
// implementation of every service the presentation asks for, which the host may replace with AddService.
using System;
using System.Collections.Generic;

namespace Agilent.SA.InstInterfaces {
    public static class InstrumentServiceProvider {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        static InstrumentServiceProvider() {
            AddService<IMessageService>(new MessageService());
            AddService<ISAResourceManagerFactory>(new SAResourceManagerFactory());
            AddService<ISystemDataService>(new SystemDataService());
            AddService<IRemoteConnectionInfoManager>(new RemoteConnectionInfoManager());
            AddService<ISaveRecallService>(new SaveRecallService());
            AddService<IAlignmentService>(new AlignmentService());
            AddService<IStateManager>(new StateManager());
            AddService<ISystemApplication>(new SystemApplication());
            AddService<IApplicationContainer>(new ApplicationContainer());
            AddService<Keysight.SA.InstConfInterfaces.IxSAConfiguration>(new Keysight.SA.InstConfInterfaces.XSAConfiguration());
            AddService<Agilent.SA.Msr.IMsrFormatParameterSetSerializer>(new Agilent.SA.Msr.MsrFormatParameterSetSerializer());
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

        public static object GetService(Type serviceType) {
            object s;
            lock (Services)
                Services.TryGetValue(serviceType, out s);
            return s;
        }
    }
}
