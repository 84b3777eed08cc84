// Stand-in for the host's limit line state factory of a measurement: deletes a limit (1-based): the limit is
// turned off and its point lists (each list array the measurement names) are emptied.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class LimitLineStateFactory {
        private readonly IDataDictionary _data;
        private readonly string[] _lists;

        public LimitLineStateFactory(IDataDictionary data, params string[] lists) {
            _data = data;
            _lists = lists;
        }

        public void DeleteLimit(int limit) {
            IBooleanParameterArray on = _data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            if (on != null) on[limit - 1].Value = false;
            foreach (string name in _lists) {
                IListParameterArray lists = _data.SafeGet<IListParameterArray>(name);
                if (lists != null) ((IDataObject)lists[limit - 1]).Value = new System.Collections.ArrayList();
            }
        }
    }
}
