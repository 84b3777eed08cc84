/*
 * Drives QPSK EVM, W-CDMA rho and code domain, TD-SCDMA EVM and code domain and combined W-CDMA
 * screens through a Session by container name, and checks result vectors, views, limits, markers
 * and graph scales in the measurement's dictionary and in the controls on screen. Shown walks only
 * visible controls, so graphs of views not on display are skipped. Paint makes a control draw
 * itself into a bitmap, so properties set during painting can be checked. Settle pumps messages
 * and redraws several times, so marker moves started by key presses have reached the graphs and
 * readouts. The marker tests work out the expected peak from the data arrays themselves and
 * compare it with marker positions and readout text.
 */
using Agilent.SA.Measurements.QpskEvm;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>The QPSK EVM screen, opened and driven the way the start (host/) does.</summary>
    public class QpskEvmTests {
        [Fact]
        public void MeasIntervalEnteredInMeasSetupSetsTheChipsMeasured() {
            Session session = new Session("QpskEvmViewContainer");
            Assert.True(session.PressHardKey("Meas Setup"));
            Assert.True(session.PressSoftKey("Meas Interval"));
            // The entry result is asserted along with the key results, so any false return stops
            // the test.
            Assert.True(session.Enter("512"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(512, d.SafeGet<IIntParameter>("MeasInterval").Value);
            // The interval of 512 must reach the stored setting and also give an EVM vector of 512
            // points.
            Assert.Equal(512, d.SafeGet<SAListParameter<double>>("QPSK EVM EVM Vector").Value.Length);
        }

        [Fact]
        public void RhoViewDisplayKeySwitchesToTheIqErrorLayout() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("I/Q Error"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(Agilent.SA.Measurements.WcdmaRho.ViewSelect.IQError, d.SafeGet<IEnumParameter>("ViewSwitch").Value);
            // The container's current view must switch as well as the parameter, checked by its
            // view name.
            Assert.Equal("I/Q Error", session.Container.CurrentView.ViewName);
        }

        [Fact]
        public void TdEvmViewDisplayKeyOpensTheCodeDomainView() {
            Session session = new Session("TdEvmViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Code Domain Power"));

            IDataDictionary d = session.Measurement.DataDictionary;
            Assert.Equal(Agilent.SA.Measurements.TdEvm.ViewSelect.CDP, d.SafeGet<IEnumParameter>("ViewSwitch").Value);
            Assert.Equal("CDP View", session.Container.CurrentView.ViewName);
            // The code domain vector must hold 16 values once that view shows.
            Assert.Equal(16, d.SafeGet<SAListParameter<double>>("Display CDP Vector").Value.Length);
        }

        [Fact]
        public void TdEvmViewDisplayMenuShowsEachViewKeyOnce() {
            Session session = new Session("TdEvmViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));

            var keys = session.Panel.VisibleKeys;
            // Distinct uses the keys' default equality, so the list equals its distinct form only
            // if no key object appears twice.
            Assert.Equal(System.Linq.Enumerable.Distinct(keys), keys);
        }

        [Fact]
        public void CdpWcdmaPeakSearchPutsTheMarkerOnTheStrongestCode() {
            Session session = new Session("CdpWcdmaViewContainer");
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));

            IDataDictionary d = session.Measurement.DataDictionary;
            // Trace index 2 holds the code powers the marker searches; IndexOf returns the first
            // index of the maximum, so on a tie the lowest code is expected.
            double[] power = d.SafeGet<SAListParameterArray<double>>("TraceArray")[2].Value;
            int strongest = System.Array.IndexOf(power, System.Linq.Enumerable.Max(power));
            Assert.Equal(strongest, d.SafeGet<IDoubleParameterArray>("MarkerXIndex")[0].Value);
        }

        [Fact]
        public void TdCdpCodeChannelEnteredInMeasSetupDespreadsThatChannel() {
            Session session = new Session("TdCdpViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            // The vector is captured before any entry so its length can be compared after the code
            // channel changes.
            double[] before = d.SafeGet<SAListParameter<double>>("Symbol Power Display Vector").Value;
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Spread Code Length"));
            Assert.True(session.Enter("8"));
            Assert.True(session.PressSoftKey("Code Channel"));
            Assert.True(session.Enter("3"));

            Assert.Equal(3, d.SafeGet<IIntParameter>("Cdp Code Channel").Value);
            double[] after = d.SafeGet<SAListParameter<double>>("Symbol Power Display Vector").Value;
            // Entering spread code length 8 and channel 3 must double the symbol power vector, for
            // example 20 points before and 40 after.
            Assert.Equal(2 * before.Length, after.Length);
        }

        // TD-SCDMA code domain: a graph made while its reference position is Top hangs from the reference value,
        // as a position set later places it (the EVM graph of the I/Q Error view, the symbol power graph of Code Domain).
        [Theory]
        [InlineData("I/Q Error", "Evm", typeof(Agilent.SA.Measurements.TdCdp.EvmResultControl))]
        [InlineData("Code Domain", "Cdsp", typeof(Agilent.SA.Measurements.TdCdp.SymbolPowerResultControlBase))]
        public void TdCdpGraphMadeAtRefPositionTopHangsFromTheReference(string view, string trace, System.Type control) {
            Session session = new Session("TdCdpViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            // The reference position is set as a string, and the reference value as -20, before
            // the view that makes the graph is opened.
            d.SafeGet<IEnumParameter>("YScaleRefPos" + trace).Value = "Top";
            d.SafeGet<IDoubleParameter>("YScaleRef" + trace).Value = -20;
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey(view));

            // Only visible controls of exactly the row's type count, so a control derived from the
            // base type would not match.
            object result = System.Linq.Enumerable.First(Shown<System.Windows.Forms.Control>(session.Container.CurrentView), c => c.GetType() == control);
            // The graph is read by reflection through a property named CdpTimeDomainGraph on the
            // row's control type.
            var graph = (Agilent.SA.Graph.DisplayBase)control.GetProperty("CdpTimeDomainGraph").GetValue(result);
            // With the reference at the top, the top edge equals the reference value.
            Assert.Equal(-20, graph.YTop, 6);
            // The bottom lies ten divisions below: with 10 per division, -20 - 100 = -120.
            Assert.Equal(-20 - 10 * d.SafeGet<IRelativeAmplitudeParameter>("YScaleDiv" + trace).Value, graph.YBottom, 6);
        }

        [Fact]
        public void CombinedWcdmaInterpolationSetsEightPointsASymbol() {
            Session session = new Session("CombinedWcdmaViewContainer");
            // The Frequency menu is opened before the switch is set directly; DoEvents then lets
            // the change be handled before the check.
            Assert.True(session.PressHardKey("Frequency"));
            IDataDictionary d = session.Measurement.DataDictionary;
            d.SafeGet<IBooleanParameter>("Interpolation").Value = true;
            System.Windows.Forms.Application.DoEvents();

            // 0.125 is 1/8 of a symbol per point, which is the eight points a symbol named in the
            // test.
            Assert.Equal(0.125, d.SafeGet<IDoubleParameter>("X Delta").Value);
        }

        [Fact]
        public void TdEvmLimitEnteredInMeasSetupDecidesTheVerdict() {
            Session session = new Session("TdEvmViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            // The verdict starts as pass, so the later false must come from the entered limit.
            Assert.True(d.SafeGet<IBooleanParameter>("Pass/Fail Result").Value);
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Limits"));
            Assert.True(session.PressSoftKey("Rho"));
            Assert.True(session.Enter("1"));

            // The entry lands in index 1 of the rho limit array.
            Assert.Equal(1, d.SafeGet<IDoubleParameterArray>("Rho")[1].Value);
            Assert.False(d.SafeGet<IBooleanParameter>("Pass/Fail Result").Value);
        }

        [Fact]
        public void RhoMeasPresetMeasuresTheSlotsAgain() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("MeasSetup"));
            Assert.True(session.PressSoftKey("Meas Preset"));

            IDataDictionary d = session.Measurement.DataDictionary;
            // A W-CDMA frame has 15 slots, and a preset must measure all of them again.
            Assert.Equal(15, d.SafeGet<SAListParameter<double>>("RMS Magnitude Error per Slot").Value.Length);
        }
    
        // The graphs of a type on the shown view.
        private static System.Collections.Generic.IEnumerable<T> Shown<T>(System.Windows.Forms.Control root) where T : System.Windows.Forms.Control {
            // Hidden controls are skipped together with everything under them, so graphs on views
            // not shown are never yielded.
            foreach (System.Windows.Forms.Control c in root.Controls) {
                if (!c.Visible) continue;
                if (c is T) yield return (T)c;
                // A matching control is yielded and then also searched, so graphs nested in other
                // graphs are found.
                foreach (T inner in Shown<T>(c)) yield return inner;
            }
        }

        private static void Paint(System.Windows.Forms.Control graph) {
            // Bitmap throws on a zero width or height, so each side is at least 1; the bitmap is
            // disposed once the control has drawn into it.
            using (var bitmap = new System.Drawing.Bitmap(System.Math.Max(1, graph.Width), System.Math.Max(1, graph.Height)))
                graph.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
        }

        [Fact]
        public void RhoSlotEvmGraphDrawsEachSlotsEvmWithinItsScale() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Slot CDE/EVM"));
            // The redraw and the pumped messages let the slot view draw its graphs before they are
            // searched.
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();

            // Single by title picks the one EVM graph among the shown slot graphs.
            Agilent.SA.Graph.SlotDomainGraph evm = System.Linq.Enumerable.Single(Shown<Agilent.SA.Graph.SlotDomainGraph>(session.Container), g => g.Title == "EVM");
            double[] slots = session.Measurement.DataDictionary.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot").Value;
            // The graph's first trace must hold the slot values themselves, one per slot.
            Assert.Equal(slots, evm.Traces[0].Data);
            // Each slot value must lie between the graph's bottom and top, so no point is drawn
            // off scale.
            Assert.All(slots, v => Assert.InRange(v, evm.YBottom, evm.YTop));
        }

        // The slot EVM control made straight for the measurement and its screen reads its own Y scale.
        [Fact]
        public void RhoSlotEvmControlMadeForTheMeasurementDrawsOnItsOwnScale() {
            Session session = new Session("RhoWcdmaViewContainer");
            // The scale is set before the control is made, so the control has to read it at
            // construction.
            session.Measurement.DataDictionary.SafeGet<IDoubleParameter>("Y Scale Ref CDE/EVM").Value = 30;
            var control = new Agilent.SA.Measurements.WcdmaRho.SlotEvmResultControl(
                (IEvmMeasurement)session.Measurement, (IEvmViewContainer)session.Container);

            // The graph's reference must take the 30 and carry percent as its unit.
            Assert.Equal(30, control.RhoSlotDomainGraph.YRef.Value);
            Assert.Equal(Agilent.SA.Types.YUnitType.Percent, control.RhoSlotDomainGraph.YRef.UnitType);
        }

        // A small frequency error and time offset are drawn in µHz and µchips; a second paint keeps the values as given.
        [Fact]
        public void TdEvmMetricsKeepASmallFreqErrorAndTimeOffsetOverRepaints() {
            Session session = new Session("TdEvmViewContainer", true);
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();
            var display = System.Linq.Enumerable.First(Shown<Agilent.SA.Measurements.TdEvm.TdEvmResultDisplay>(session.Container));
            // Set straight on the display, after it has drawn once, so the painting alone is under
            // test.
            display.FreqError = 0.0005;
            display.TimeOffset = 0.0004;
            System.Windows.Forms.Application.DoEvents();

            Paint(display);
            // A second paint would expose any conversion written back into the properties: 0.0005
            // shown as 500 µHz must not be stored as 500.
            Paint(display);
            // Both values must come back unchanged to 9 decimal places.
            Assert.Equal(0.0005, display.FreqError, 9);
            Assert.Equal(0.0004, display.TimeOffset, 9);
        }

        [Fact]
        public void TdEvmErrorGraphsReadTheirUnitOverTheSlotsChips() {
            Session session = new Session("TdEvmViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("I/Q Error"));
            session.Container.Redraw();
            System.Windows.Forms.Application.DoEvents();

            var graphs = System.Linq.Enumerable.ToArray(Shown<Agilent.SA.Graph.EvmTimeDomainGraph>(session.Container));
            // The I/Q Error view shows three time-domain error graphs.
            Assert.Equal(3, graphs.Length);
            // Each graph is painted before its unit and axis texts are read.
            foreach (var graph in graphs) Paint(graph);
            // EVM and magnitude error in %, phase error in degrees, each over the 864 chips of the slot.
            Assert.Equal(new[] { "%", "%", "deg" }, System.Linq.Enumerable.Select(System.Linq.Enumerable.OrderBy(graphs, g => g.Title), g => g.YUnit));
            // Every graph's x axis must run from 0 to 864, the chips of a TD-SCDMA slot.
            Assert.All(graphs, g => Assert.Equal(new[] { "0", "864" }, new[] { g.LowerLeftText, g.LowerRightText }));
        }

        [Fact]
        public void TdEvmPeakSearchPutsMarkerOneOnThePolarPointOfTheLargestMagnitude() {
            Session session = new Session("TdEvmViewContainer");
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            session.Container.Redraw();

            var meas = (Agilent.SA.Measurements.TdEvm.TdEvmMeasurement)session.Measurement;
            double[] i = meas.MarkerDataHandler.PolarI, q = meas.MarkerDataHandler.PolarQ;
            // Squared magnitude is enough: the square root keeps the order, so the largest index
            // is the same.
            double[] magnitude = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(i, (v, k) => v * v + q[k] * q[k]));
            int chip = System.Array.IndexOf(magnitude, System.Linq.Enumerable.Max(magnitude));
            // The marker's absolute x is the chip index of that point.
            Assert.Equal(chip, session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX")[0].Value);
            // The readout: the point's I and Q.
            Assert.Equal(new[] { i[chip], q[chip] }, new[] { session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[0].Value,
                session.Measurement.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].Value });
            Agilent.SA.Graph.GraphMarker marker = System.Linq.Enumerable.Single(Shown<Agilent.SA.Graph.ConstellationGraph>(session.Container)).Markers[0];
            Assert.NotEqual(Agilent.SA.Graph.MarkerMode.Off, marker.Mode);
            Assert.Equal(new[] { i[chip], q[chip] }, new[] { marker.X, marker.Y });
        }

        // Delta puts marker 2 where marker 1 stood (the peak); Next Peak moves marker 1 to the next weaker code, and its
        // readout reads its code and power from marker 2's.
        [Fact]
        public void CdpWcdmaDeltaMarkerReadsItsDifferenceFromItsReference() {
            Session session = new Session("CdpWcdmaViewContainer", true);
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            // Pumping and redrawing several times lets the delta and next-peak moves reach the
            // graph readout before it is read.
            for (int k = 0; k < 5; k++) { System.Windows.Forms.Application.DoEvents(); session.Container.Redraw(); }
            System.Windows.Forms.Application.DoEvents();

            IDataDictionary d = session.Measurement.DataDictionary;
            double[] power = d.SafeGet<SAListParameterArray<double>>("TraceArray")[2].Value;
            int peak = System.Array.IndexOf(power, System.Linq.Enumerable.Max(power));
            // Marker 1, moved by Next Peak, is the weaker code; marker 2 (index 1) must stay on
            // the peak.
            int next = (int)d.SafeGet<IDoubleParameterArray>("MarkerXIndex")[0].Value;
            Assert.Equal(peak, d.SafeGet<IDoubleParameterArray>("MarkerXIndex")[1].Value);
            Assert.True(power[next] < power[peak]);
            // Both x and y are marker 1 minus its reference: peak at code 5 and next at 12 gives
            // 7.
            Assert.Equal(next - peak, d.SafeGet<IDoubleParameterArray>("MarkerXPosition")[0].Value);
            Assert.Equal(power[next] - power[peak], d.SafeGet<IDoubleParameterArray>("MarkerYPosition")[0].Value, 6);
            var readout = ((Agilent.SA.Measurements.CodeDomainWcdma.CdpWcdmaViewContainer)session.Container).CdpGraph.CodeDomainOvsfGraph.MarkerReadOut;
            // With that example the first line reads "ΔMkr1 7 code".
            Assert.Equal("ΔMkr1 " + (next - peak) + " code", readout.FirstLineText.FormatedString);
            // The power difference is formatted to two decimals with the current culture, so
            // -3.456 reads "-3.46dB".
            Assert.Equal((power[next] - power[peak]).ToString("F2") + "dB", readout.SecondLineText.FormatedString);
        }

        /// <summary>
        /// Five rounds of DoEvents and redraw, then a last DoEvents, the same sequence the delta
        /// marker test writes inline.
        /// </summary>
        private static void Settle(Session session) {
            for (int k = 0; k < 5; k++) { System.Windows.Forms.Application.DoEvents(); session.Container.Redraw(); }
            System.Windows.Forms.Application.DoEvents();
        }

        // W-CDMA rho, I/Q Error view, marker 1 on the EVM trace: Peak Search draws it on the largest EVM; Delta leaves marker 2
        // there, and Next Peak moves marker 1 to the next largest, its readout the chips and EVM from marker 2's.
        [Fact]
        public void RhoEvmMarkerPeakSearchThenDeltaNextPeakReadFromTheReference() {
            Session session = new Session("RhoWcdmaViewContainer", true);
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("I/Q Error"));
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            // Properties then Marker Trace then EVM moves marker 1 onto the EVM trace before the
            // search.
            Assert.True(session.PressSoftKey("Properties"));
            Assert.True(session.PressSoftKey("Marker Trace"));
            Assert.True(session.PressSoftKey("EVM"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Settle(session);

            IDataDictionary d = session.Measurement.DataDictionary;
            double[] evm = d.SafeGet<SAListParameter<double>>("EVM Vector").Value;
            int peak = System.Array.IndexOf(evm, System.Linq.Enumerable.Max(evm));
            var graph = ((Agilent.SA.Measurements.WcdmaRho.RhoWcdmaViewContainer)session.Container).EvmResultControl.EvmTimeDomainGraph;
            Assert.Equal(Agilent.SA.Graph.MarkerMode.Normal, graph.Markers[0].Mode);
            // Marker 1 sits at the chip of the largest EVM, x being the chip index and y the EVM
            // there.
            Assert.Equal(new[] { peak, evm[peak] }, new[] { graph.Markers[0].X, graph.Markers[0].Y });

            Assert.True(session.PressSoftKey("Marker Delta"));
            Assert.True(session.PressSoftKey("Next Peak"));
            Settle(session);
            // The expected next peak is the largest EVM strictly below the peak. Equal values are
            // excluded, and among ties the lowest chip wins because the ordering keeps index
            // order.
            int next = System.Linq.Enumerable.First(System.Linq.Enumerable.OrderByDescending(
                System.Linq.Enumerable.Where(System.Linq.Enumerable.Range(0, evm.Length), k => evm[k] < evm[peak]), k => evm[k]));
            // Marker 2 keeps the old peak and marker 1 moves to the next one.
            Assert.Equal(new double[] { peak, next }, new[] { graph.Markers[1].X, graph.Markers[0].X });
            Assert.Equal(evm[next], graph.Markers[0].Y);
            // The delta readout counts in chips, for example "ΔMkr1 -3 chip" if the next peak is 3
            // chips earlier.
            Assert.Equal("ΔMkr1 " + (next - peak) + " chip", ((Agilent.SA.Graph.DisplayBase)graph).MarkerReadOut.FirstLineText.FormatedString);
            // The y value is marker 1's EVM minus marker 2's, which is never positive here.
            Assert.Equal(evm[next] - evm[peak], d.SafeGet<IDoubleParameterArray>("MarkerYValue")[0].Value, 6);
        }

        // W-CDMA rho polar graph: Next Peak after Peak Search puts marker 1 on the point of the next largest magnitude.
        [Fact]
        public void RhoPolarNextPeakPutsMarkerOneOnTheNextLargestPoint() {
            Session session = new Session("RhoWcdmaViewContainer", true);
            Assert.True(session.PressHardKey("Marker"));
            Assert.True(session.PressSoftKey("Normal"));
            Assert.True(session.PressHardKey("PeakSearch"));
            Assert.True(session.PressSoftKey("Next Peak"));
            Settle(session);

            IDataDictionary d = session.Measurement.DataDictionary;
            double[] i = d.SafeGet<SAListParameter<double>>("I Polar Vector").Value, q = d.SafeGet<SAListParameter<double>>("Q Polar Vector").Value;
            // The true magnitude is taken here; the check only compares magnitudes, so squaring
            // would do as well.
            double[] magnitude = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(i, (v, k) => System.Math.Sqrt(v * v + q[k] * q[k])));
            int chip = (int)d.SafeGet<IDoubleParameterArray>("MarkerInChip")[0].Value;
            // Exactly one point may be larger than the marker's, which puts the marker on the
            // second largest magnitude.
            Assert.Equal(1, System.Linq.Enumerable.Count(magnitude, m => m > magnitude[chip]));
            var marker = ((Agilent.SA.Measurements.WcdmaRho.RhoWcdmaViewContainer)session.Container).PolarResultControl.PolarGraph.Markers[0];
            Assert.Equal(i[chip], marker.X, 5);
            Assert.Equal(q[chip], marker.Y, 5);
        }

        // The result views menu: each entry shows the layout it names.
        [Fact]
        public void ResultViewsMenuEntriesShowTheLayoutsTheyName() {
            Session session = new Session("QpskEvmViewContainer");
            // Entries are chosen by their menu text; DoEvents lets the layout change take effect
            // before the name is read.
            session.Container.ResultViewsMenu.Select("I/Q Error");
            System.Windows.Forms.Application.DoEvents();
            Assert.Equal("QpskEvmQuadView", session.Container.ActiveLayoutName);

            session.Container.ResultViewsMenu.Select("I/Q Measured Polar Graph");
            System.Windows.Forms.Application.DoEvents();
            Assert.Equal("QpskEvmIqPolar", session.Container.ActiveLayoutName);
        }

        // W-CDMA rho Peak/Avg Metrics: a failed time offset limit and a failed peak R-CDE limit mark their own rows.
        [Fact]
        public void RhoResultMetricsMarkTheFailedTimeOffsetAndPeakRcdeOnTheirRows() {
            Session session = new Session("RhoWcdmaViewContainer");
            Assert.True(session.PressHardKey("ViewDisplay"));
            Assert.True(session.PressSoftKey("Peak/Avg Metrics"));
            IDataDictionary d = session.Measurement.DataDictionary;
            // Six verdicts, with only the last two set to 1, are written before the metrics view
            // is drawn again.
            d.SafeGet<SAListParameter<double>>("Pass/Fail List Average").Value = new SAListValue<double>(new double[] { 0, 0, 0, 0, 1, 1 });
            ((Agilent.SA.Measurements.WcdmaRho.RhoWcdmaViewContainer)session.Container).DrawResults_ResultMetricsView();
            System.Windows.Forms.Application.DoEvents();

            // The table is found by control name, and OfType keeps only the metrics control type,
            // of which exactly one must exist.
            var table = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<Agilent.SA.Measurements.WcdmaRho.RhoWcdmaResultMetricsAll>(
                session.Container.Controls.Find("m_RhoWcdmaResultMetricsAll", true))).ResultTable;
            // A row counts as failed when its first fail column holds the string "F"; any other
            // value, null included, is not a failure.
            var failed = System.Linq.Enumerable.Where(System.Linq.Enumerable.Range(0, table.Rows.Count), k => "F".Equals(table.Rows[k]["FailIndicator1"]));
            // The failed row numbers must be exactly the positions of the time offset and peak
            // R-CDE fields, so the two failing entries land on those two rows.
            Assert.Equal(new[] { Agilent.SA.Measurements.WcdmaRho.RhoResultMetricsField.TimeOffest, Agilent.SA.Measurements.WcdmaRho.RhoResultMetricsField.PeakRCde }, failed);
        }

        // W-CDMA rho polar metrics: after the time offset unit changes, the time offset shows what a new result shows in that unit.
        [Fact]
        public void RhoPolarTimeOffsetFollowsAChangeOfItsUnit() {
            Session session = new Session("RhoWcdmaViewContainer");
            IDataDictionary d = session.Measurement.DataDictionary;
            d.SafeGet<IDoubleParameter>("Time Offset Meas Offset").Value = 384;
            var digest = ((Agilent.SA.Measurements.WcdmaRho.RhoWcdmaViewContainer)session.Container).PolarResultMetrics;
            var polar = System.Linq.Enumerable.Single(System.Linq.Enumerable.OfType<Agilent.SA.Measurements.WcdmaRho.RhoWcdmaResultMetricsPolar>(
                digest.Controls.Find("m_RhoWcdmaResultMetricsPolar", true)));
            // A first update fills the polar metrics before the unit changes.
            digest.OnResultsUpdated();
            System.Windows.Forms.Application.DoEvents();

            d.SafeGet<IEnumParameter>("Time Offset Unit").Value = Agilent.SA.Measurements.WcdmaRho.TimeOffsetUnit.Second;
            System.Windows.Forms.Application.DoEvents();
            // Messages are pumped twice so the unit change, and any work it queues, is handled
            // before the value is read.
            System.Windows.Forms.Application.DoEvents();
            double shown = polar.TimeOffset;
            digest.OnResultsUpdated();
            System.Windows.Forms.Application.DoEvents();
            // A fresh update after the change must show the same time offset as the change itself
            // left on screen.
            Assert.Equal(polar.TimeOffset, shown);
        }
}
}
