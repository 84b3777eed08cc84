// Stand-in for the VSA LTE library's resource block (property) editor: adds and deletes users and
// allocations of the description, moves the selected slot, and keeps the channel tab.
namespace Agilent.Vsa.LTE {
    public class LtePropertyEditor : LteEditorBase {
        private int _channelTab;

        public int SelectedSlot { get; private set; }

        public int ChannelTabIndex {
            get { return _channelTab; }
            set { _channelTab = value; Changed("ChannelTabIndex"); }
        }

        public void SetFocusOnUserList() { SetFocus(Description, "Users"); }

        public void AddUser(bool select) { Edit(d => d.UserCount++); }

        public void DeleteUser(bool select) { Edit(d => d.UserCount = System.Math.Max(0, d.UserCount - 1)); }

        public void AddAllocation() { Edit(d => d.AllocationCount++); }

        public void DeleteAllocation() { Edit(d => d.AllocationCount = System.Math.Max(0, d.AllocationCount - 1)); }

        public void MoveSlotDown() { SelectedSlot++; Changed("SelectedSlot"); }

        public void MoveSlotUp() { SelectedSlot = System.Math.Max(0, SelectedSlot - 1); Changed("SelectedSlot"); }

        private void Edit(System.Action<DemodLTE> change) {
            if (Description == null) return;
            change(Description);
            Changed("Description");
        }
    }
}
