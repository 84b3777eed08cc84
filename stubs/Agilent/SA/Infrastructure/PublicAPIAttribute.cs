// Stand-in for the host's PublicAPI attribute: marks a class as part of the public programming interface (a mark only).
using System;

namespace Agilent.SA.Infrastructure {
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PublicAPIAttribute : Attribute {
    }
}
