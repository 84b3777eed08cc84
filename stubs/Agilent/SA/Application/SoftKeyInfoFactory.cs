// Stand-in for the host's SoftKeyInfoFactory: makes the key info that stands behind a key interface.
using System;

namespace Agilent.SA.Application {
    public static class SoftKeyInfoFactory {
        /// <summary>The field is only a type hint (it is usually still null); the key made is of the field's interface type.</summary>
        public static T CreateInstance<T>(T field) where T : class, ISoftKeyInfo {
            return (T)Create(typeof(T));
        }

        /// <summary>Makes the key info that stands behind the key interface T.</summary>
        public static T CreateInstance<T>() where T : class, ISoftKeyInfo {
            return (T)Create(typeof(T));
        }

        public static ISoftKeyInfo Create(Type keyType) {
            if (keyType == typeof(IActiveFunctionSoftKeyInfo)) return new ActiveFunctionSoftKeyInfo();
            if (keyType == typeof(IActiveOneOfNSelectionSoftKeyInfo)) return new ActiveOneOfNSelectionSoftKeyInfo();
            if (keyType == typeof(IAlertOneOfNSelectionSoftKeyInfo)) return new AlertOneOfNSelectionSoftKeyInfo();
            if (keyType == typeof(IOneOfNSelectionSoftKeyInfo) || keyType == typeof(IOneOfNSelectionInfo)) return new OneOfNSelectionSoftKeyInfo();
            if (keyType == typeof(IAutoSoftKeyInfo)) return new AutoSoftKeyInfo();
            if (keyType == typeof(IAlertImmediateActionSoftKeyInfo)) return new AlertImmediateActionSoftKeyInfo();
            if (keyType == typeof(IImmediateActionWithImageSoftKeyInfo)) return new ImmediateActionWithImageSoftKeyInfo();
            if (keyType == typeof(IImmediateActionSoftKeyInfo) || keyType == typeof(ISoftKeyInfo)) return new ImmediateActionSoftKeyInfo();
            if (keyType == typeof(IAlertGreenSoftKeyInfo)) return new AlertGreenSoftKeyInfo();
            if (keyType == typeof(IGreenSoftKeyInfo)) return new GreenSoftKeyInfo();
            if (keyType == typeof(IOneOfNSelectionBranchSoftKeyInfo)) return new OneOfNSelectionBranchSoftKeyInfo();
            if (keyType == typeof(IBranchSoftKeyInfo)) return new BranchSoftKeyInfo();
            if (keyType == typeof(IAutoOneOfNSoftKeyInfo)) return new AutoOneOfNSoftKeyInfo();
            if (keyType == typeof(IOneOfNFanoutSoftKeyInfo)) return new OneOfNFanoutSoftKeyInfo();
            if (keyType == typeof(IOneOfNBranchSoftKeyInfo)) return new OneOfNBranchSoftKeyInfo();
            if (keyType == typeof(IOneOfNMenuSoftKeyInfo)) return new OneOfNMenuSoftKeyInfo();
            if (keyType == typeof(IAlertRotarySoftkeyInfo)) return new AlertRotarySoftkeyInfo();
            if (keyType == typeof(IRotarySoftKeyInfo)) return new RotarySoftKeyInfo();
            if (!keyType.IsInterface && !keyType.IsAbstract && typeof(ISoftKeyInfo).IsAssignableFrom(keyType)) {
                return (ISoftKeyInfo)Activator.CreateInstance(keyType);
            }
            throw new ArgumentException("No soft key info for " + keyType.FullName);
        }
    }
}
