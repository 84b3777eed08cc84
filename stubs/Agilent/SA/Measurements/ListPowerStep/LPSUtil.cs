// Stand-in for the host's list power step helpers: the result table's categories, one a list entry, with a
// row for each of its steps giving the step's power ("LPS_StepPowerTrace", in step order over the entries
// that are on); the rows follow the list as it is when the table reads them.
using System.Collections.Generic;
using System.Globalization;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ListPowerStep {
    public static class LPSUtil {
        public static ICategory[] GetResultCategories(IDataDictionary data) {
            IBooleanParameterArray states = data.SafeGet<IBooleanParameterArray>("SweepStateArray");
            List<ICategory> categories = new List<ICategory>();
            for (int entry = 0; entry < states.Size; entry++)
                categories.Add(new ResultCategory("Sweep " + (entry + 1), states[entry], Steps(data, entry)));
            return categories.ToArray();
        }

        private static IEnumerable<ICategoryItem> Steps(IDataDictionary data, int entry) {
            IBooleanParameterArray states = data.SafeGet<IBooleanParameterArray>("SweepStateArray");
            IIntParameterArray steps = data.SafeGet<IIntParameterArray>("NumOfStepsArray");
            SAListParameter<double> powers = (SAListParameter<double>)data["LPS_StepPowerTrace"];
            int first = 0;
            for (int i = 0; i < entry; i++)
                if (states[i].Value) first += steps[i].Value;
            for (int step = 0; step < steps[entry].Value; step++) {
                int index = first + step;
                yield return new ResultCategoryItem("Sweep " + (entry + 1), "Step " + (step + 1), () =>
                    index < powers.Value.Length ? powers.Value[index].ToString("0.00", CultureInfo.InvariantCulture) + " dBm" : "---");
            }
        }
    }
}
