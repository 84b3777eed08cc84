// Stand-in for the host's dynamic wrapper of a type's static members: a call on the wrapper runs the type's public static method of that name.
using System;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace Agilent.SA.Utils {
    public class StaticMembersDynamicWrapper : DynamicObject {
        private readonly Type _type;

        public StaticMembersDynamicWrapper(Type type) {
            _type = type;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
            result = null;
            if (_type == null)
                return false;
            MethodInfo method = _type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                .FirstOrDefault(m => m.Name == binder.Name && m.GetParameters().Length == args.Length);
            if (method == null)
                return false;
            result = method.Invoke(null, args);
            return true;
        }
    }
}
