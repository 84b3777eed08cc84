// Stand-in for the host's hardware status events: what a smart noise source check reports when it completes.
using System;

namespace Agilent.SA.GpsaEngine {
    public static class PhysicsStatus {
        public class CompleteEventArgs : EventArgs {
            public CompleteEventArgs(bool snsConnected) {
                SNSConnected = snsConnected;
            }

            public bool SNSConnected { get; private set; }
        }
    }
}
