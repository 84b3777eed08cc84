// Stand-in for the VSA LTE library's object model base: a described object that tells of its property changes.
using System.ComponentModel;

namespace Agilent.Vsa.LTE {
    public class LteObject : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Changed(string property) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
