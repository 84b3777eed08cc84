using System;
using System.ComponentModel;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Base class for NF uncertainity control view models
    /// </summary>
    public abstract class NFUncertCalcViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Connect events
        /// </summary>
        public virtual void ConnectEvents()
        {

        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        public virtual void DisconnectEvents()
        {

        }
    }
}
