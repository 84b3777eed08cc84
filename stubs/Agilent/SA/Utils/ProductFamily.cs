// Stand-in for the host's instrument product family value: named by either product family enum
// (the licence handler's or the instrument configuration's), compared by name.
namespace Agilent.SA.Utils {
    public struct ProductFamily {
        private readonly string _name;

        private ProductFamily(string name) {
            _name = name;
        }

        public static implicit operator ProductFamily(Agilent.SA.LicenseHandlerInterfaces.ProductFamilyEnum family) {
            return new ProductFamily(family.ToString());
        }

        public static implicit operator ProductFamily(Keysight.SA.InstConfInterfaces.ProductFamilyEnum family) {
            return new ProductFamily(family.ToString());
        }

        public static bool operator ==(ProductFamily a, ProductFamily b) {
            return a._name == b._name;
        }

        public static bool operator !=(ProductFamily a, ProductFamily b) {
            return a._name != b._name;
        }

        public override bool Equals(object obj) {
            return obj is ProductFamily && ((ProductFamily)obj)._name == _name;
        }

        public override int GetHashCode() {
            return (_name ?? string.Empty).GetHashCode();
        }

        public override string ToString() {
            return _name;
        }
    }
}
