/*
 * Shared behaviour for panels that add or delete users in the resource-block editor. Derived
 * panels set Users, and the selected user becomes the panel Context. ConnectEvents hooks Users
 * property changes and pushes the current selection at once; DisconnectEvents unhooks them. The
 * Add and Delete soft keys call the container's RbEdit, then let the derived class refresh which
 * buttons are enabled.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using System;
using Agilent.SA.Measurements.Lte;
using System.ComponentModel;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    ///base panel handling add and delete users, since they handle completely different user types
    /// </summary>
    internal abstract class AddDelUserPanelBase : EditMappingBase
    {
        protected abstract void AdjustButtonsEnabled();

        protected INotifyPropertyChanged Users { get; set; }
        /// <summary>
        /// Reads and writes the base Context. Assigning the same object does nothing. A different
        /// non-null object becomes the Context, and InitializeParameters rebuilds the parameters
        /// against it. Null clears the Context without reinitializing.
        /// </summary>
        protected INotifyPropertyChanged SelectedUser
        {
            get { return Context; }
            set
            {
                if (value != Context)
                {
                    Context = value;

                    if (value != null) InitializeParameters();
                }
            }
        }
        public AddDelUserPanelBase(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected IImmediateActionSoftKeyInfo AddAddUserSoftKey(int helpID)
        {
            return AddImmediateActionSoftKey(LteResources.Add, new EventHandler(OnAddUserClick), helpID);
        }

        protected IImmediateActionSoftKeyInfo AddDeleteUserSoftKey(int helpID)
        {
            return AddImmediateActionSoftKey(LteResources.Delete, new EventHandler(OnDeleteUserClick), helpID);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (Users != null)
            {
                Users.PropertyChanged += new PropertyChangedEventHandler(OnSelectedUserChanged);
                // Called once directly so the derived panel picks up the current selection right
                // away, instead of waiting for the first PropertyChanged.
                OnSelectedUserChanged(Users, new PropertyChangedEventArgs("SelectedIndex"));
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (Users != null)
            {
                // A new delegate instance still unsubscribes, because delegates compare equal by
                // target and method.
                Users.PropertyChanged -= new PropertyChangedEventHandler(OnSelectedUserChanged);
            }
        }

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            ActiveFunctionControl activeFunction = this.MeasViewContainer.ActiveFunction;
            if (this.IsReturning)
            {
                if (activeFunction.SelectedObject != null)
                {
                    // On return, focus goes to the key of the setting selected in the active
                    // function, which is cast to ISetting. With nothing selected, the key is an
                    // empty string.
                    this.MeasViewContainer.SetFocus(Context, ((ISetting)(activeFunction.SelectedObject)).Key);
                }
                else
                {
                    this.MeasViewContainer.SetFocus(Context, string.Empty);
                }
            }
        }

        protected virtual void OnSelectedUserChanged(object sender, PropertyChangedEventArgs e)
        { }

        private void OnAddUserClick(object sender, EventArgs e)
        {
            this.MeasViewContainer.RbEdit.AddUser();
            AdjustButtonsEnabled();
        }

        private void OnDeleteUserClick(object sender, EventArgs e)
        {
            this.MeasViewContainer.RbEdit.DeleteUser();
            AdjustButtonsEnabled();
        }
    }
}
