using System.IO;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.FlexibleCaptureMeasurement;
using Agilent.SA.Measurements.FrequencyScan;
using Agilent.SA.Types;
using Keysight.SA.Data;
using MeasHost;
using Xunit;

namespace MeasPresentation.Tests {
    /// <summary>
    /// The application's menus of a screen's mode (Mode Setup, File, Save and Recall), opened from
    /// the start's hard keys the way a user reaches them.
    /// </summary>
    public class ApplicationMenuTests {
        // Mode Setup on a GSM/EDGE screen: the mode turns its Radio key on, which opens the GSM radio menu; its Device key switches the radio device.
        [Fact]
        public void ModeSetupRadioOfTheGsmModeSwitchesTheRadioDevice() {
            Session session = new Session("Agilent.SA.Measurements.PvT.PvTViewContainer");
            Assert.True(session.PressHardKey("ModeSetup"));
            Assert.True(session.PressSoftKey("Radio"));
            Assert.IsType<GsmRadioPanelInfo>(session.Panel);
            IEnumParameter<RadioDevice> device = (IEnumParameter<RadioDevice>)session.Measurement.DataDictionary["Radio Device"];
            RadioDevice before = device.Value;
            Assert.True(session.PressSoftKey("Device"));
            Assert.NotEqual(before, device.Value);
        }

        // File on the frequency scan: a limit line exported writes a file, and importing it into another line reads its points back.
        [Fact]
        public void FileExportWritesAFreqScanLimitLineAndImportReadsItBack() {
            Session session = new Session("FreqScanViewContainer");
            FreqScanMeasurement scan = (FreqScanMeasurement)session.Measurement;
            scan.LimitHandler[0].X = new float[] { 30e6f, 300e6f };
            scan.LimitHandler[0].Y = new System.Collections.Generic.List<float> { 40, 47 };
            SaveRecallService files = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
            string file = files.FileName(FreqScanMeasurement.LimitsDataContainerType, 0);
            File.Delete(file);

            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.PressSoftKey("Limit 1"));
            Assert.True(session.PressSoftKey("Save As"));
            Assert.True(File.Exists(file));

            File.Copy(file, files.FileName(FreqScanMeasurement.LimitsDataContainerType, 1), true);
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.PressSoftKey("Select Limit"));
            Assert.True(session.PressSoftKey("Limit 2"));
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Open"));
            Assert.Equal(new float[] { 30e6f, 300e6f }, scan.LimitHandler[1].X);
            Assert.Equal(new float[] { 40, 47 }, scan.LimitHandler[1].Y.ToArray());
        }

        // Save and Recall on the flexible capture screen: its own save menu (no Trace key) leads to its sequence save;
        // its recall menu hides Trace Update. A screen whose mode has neither has no Save key.
        [Fact]
        public void SaveAndRecallOpenTheFlexibleCapturePanels() {
            Session session = new Session("FlexibleCaptureMeasViewContainer");
            Assert.True(session.PressHardKey("Save"));
            Assert.IsType<FlexCapSavePanelInfo>(session.Panel);
            Assert.DoesNotContain(session.Panel.VisibleKeys, k => k.Label == "Trace");
            Assert.True(session.PressSoftKey("Sequence"));
            Assert.IsType<FlexCapSaveSequencePanel>(session.View.PanelBase.CurrentContext);

            Assert.True(session.PressHardKey("Recall"));
            Assert.IsType<FlexCapRecallPanel>(session.View.PanelBase.CurrentContext);
            Assert.DoesNotContain(session.OwnKeys(), k => Session.LabelOf(k) == "Trace Update");
            Assert.False(new Session("GpsaMeasViewContainer").PressHardKey("Save"));
        }

        // File on the EMI monitor: its traces are numbered from 0, its limit lines from 1 on export and from 0 on import;
        // a trace exported is read into another trace, and a limit line exported is read back into itself.
        [Fact]
        public void FileExportAndImportOfTheEmiMonitorRoundTripATraceAndALimitLine() {
            Session session = new Session("MonitorSpectrumViewContainer");
            var emi = (Agilent.SA.Measurements.IFMonitorSpectrum.MonitorSpectrumMeasurement)session.Measurement;
            var traces = (SAListParameterArray<float>)emi.DataDictionary["DataTrace"];
            SaveRecallService files = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
            File.Delete(files.FileName(Agilent.SA.Serialize.DataContainerType.Trace, 1));
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            Assert.True(session.PressSoftKey("Trace"));
            Assert.True(session.PressSoftKey("Trace 2"));
            Assert.True(session.PressSoftKey("Save As"));
            File.Copy(files.FileName(Agilent.SA.Serialize.DataContainerType.Trace, 1), files.FileName(Agilent.SA.Serialize.DataContainerType.Trace, 0), true);
            Assert.NotEqual(traces[1].Value.ToArray(), traces[0].Value.ToArray());
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Trace"));
            Assert.True(session.PressSoftKey("Trace 1"));
            Assert.True(session.PressSoftKey("Open Dots"));
            Assert.Equal(traces[1].Value.ToArray(), traces[0].Value.ToArray());

            emi.LimitHandler[0].X = new float[] { 30e6f, 300e6f };
            emi.LimitHandler[0].Y = new System.Collections.Generic.List<float> { 40, 47 };
            File.Delete(files.FileName(Agilent.SA.Serialize.DataContainerType.LimitLine, 0));
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.PressSoftKey("Limit 1"));
            Assert.True(session.PressSoftKey("Save As"));
            emi.LimitHandler[0].X = new float[] { 1e6f };
            emi.LimitHandler[0].Y = new System.Collections.Generic.List<float> { 0 };
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.PressSoftKey("Select Limit"));
            Assert.True(session.PressSoftKey("Limit 1"));
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Open Dots"));
            Assert.Equal(new float[] { 30e6f, 300e6f }, emi.LimitHandler[0].X);
            Assert.Equal(new float[] { 40, 47 }, emi.LimitHandler[0].Y.ToArray());
        }

        // File on the IQ analyzer waveform: the capture buffer exported writes the capture's I/Q samples, and importing it after
        // a new capture brings those samples, and the results computed from them, back on the screen.
        [Fact]
        public void FileExportAndImportOfTheIQAnalyzerRoundTripTheCaptureBuffer() {
            Session session = new Session("IQAnalyzerWaveformViewContainer");
            Agilent.SA.Measurements.Waveform.WaveformMeas wave = (Agilent.SA.Measurements.Waveform.WaveformMeas)session.Measurement;
            SaveRecallService files = (SaveRecallService)InstrumentServiceProvider.GetService<ISaveRecallService>();
            File.Delete(files.FileName(Agilent.SA.Serialize.DataContainerType.IqCaptureBuffer, 0));
            float[] captured = wave.IQSamples;
            double mean = ((IAmplitudeParameter)wave.DataDictionary["WAV_MeanPwr"]).Value;

            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            Assert.True(session.PressSoftKey("Capture Buffer"));
            Assert.True(session.PressSoftKey("Save As..."));
            Assert.True(File.Exists(files.FileName(Agilent.SA.Serialize.DataContainerType.IqCaptureBuffer, 0)));

            wave.Acquire();
            Assert.NotEqual(captured, wave.IQSamples);
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Open..."));
            Assert.Equal(captured, wave.IQSamples);
            Assert.Equal(captured, ((IIQCaptureApplication)wave.ParentApplication).CaptureBuffer);
            Assert.Equal(mean, ((IAmplitudeParameter)wave.DataDictionary["WAV_MeanPwr"]).Value, 3);
        }

        // File > Import Data on the VSA screen: the trace key shows its label lines (not the control's name that its designer
        // code sets after them), and pressed by them it opens the data registers.
        [Fact]
        public void VsaImportDataTraceKeyShowsItsLabelLines() {
            Session session = new Session("VsaMeasViewContainer");
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.Contains(session.OwnKeys(), k => Session.LabelOf(k) == "Trace (to)");
            Assert.True(session.PressSoftKey("Trace (to)"));
            Assert.IsType<Agilent.SA.UI.VSA.SoftPanels.ImportRegPanel>(session.View.PanelBase.CurrentContext);
        }

        // A data register key of File > Import Data > Trace (to) on the VSA screen writes its number to the import register
        // setting, and the menu opened again shows that key as chosen.
        [Fact]
        public void VsaImportDataRegisterKeyWritesTheRegisterAndShowsItChosen() {
            Session session = new Session("VsaMeasViewContainer");
            string[] path = { "Import Data", "Trace (to)" };
            Assert.True(session.PressHardKey("File"));
            foreach (string key in path) Assert.True(session.PressSoftKey(key));
            Assert.True(session.PressSoftKey("Data 3"));
            Assert.Equal(3, ((IIntParameter)session.View.DataDictionary[Agilent.SA.Measurements.VSA.NameStringApp.ImportRegNum]).Value);
            Assert.True(session.PressHardKey("File"));
            foreach (string key in path) Assert.True(session.PressSoftKey(key));
            Assert.Equal("selected", Session.StateOf(session.OwnKeys().Single(k => Session.LabelOf(k) == "Data 3")));
        }

        // File > Export Data > Limit on the swept SA: a chosen limit line goes back to the export menu with Limit chosen.
        [Fact]
        public void ExportDataLimitChoiceReturnsWithLimitChosen() {
            Session session = new Session("GpsaMeasViewContainer");
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Export Data"));
            Assert.True(session.PressSoftKey("Limit"));
            Assert.True(session.PressSoftKey("Limit 3"));
            Assert.Equal("3 selected", Session.StateOf(session.OwnKeys().Single(k => Session.LabelOf(k) == "Limit")));
        }

        // File > Import Data > Trace on the swept SA: `show` reads the chosen trace key as selected and the others as plain keys.
        [Fact]
        public void ImportTraceKeysShowTheChosenTraceAsSelected() {
            Session session = new Session("GpsaMeasViewContainer");
            Assert.True(session.PressHardKey("File"));
            Assert.True(session.PressSoftKey("Import Data"));
            Assert.True(session.PressSoftKey("Trace"));
            Assert.True(session.PressSoftKey("Trace 3"));
            Assert.True(session.PressSoftKey("Trace"));
            StringWriter shown = new StringWriter();
            session.Show(shown);
            Assert.Contains("  [Trace 3] selected" + shown.NewLine + "  [Trace 4]" + shown.NewLine, shown.ToString());
        }
    }
}
