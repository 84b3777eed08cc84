using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MeasHost {
    /// <summary>
    /// The start: does the application's part for one view container of MeasPresentation.
    /// `MeasHost NAME` opens the container NAME; with no NAME it lists the containers it can open.
    /// Lines on standard input drive it without a mouse: key, soft, enter, show, quit.
    /// </summary>
    public static class Program {
        [STAThread]
        public static int Main(string[] args) {
            if (args.Length == 0) {
                foreach (string name in Session.ContainerNames())
                    Console.WriteLine(name);
                return 0;
            }
            // The application's install holds the VSA default files in a folder beside its assemblies' folder (the
            // digital demod's sync pattern dialog copies its predefined patterns from there); this start has none.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\VsaFiles"));
            Session session;
            try {
                session = new Session(args[0], true);
            } catch (ArgumentException e) {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
            Application.EnableVisualStyles();
            var window = new HostWindow(session);
            window.Shown += (s, e) => StartScript(window);
            Application.Run(window);
            return 0;
        }

        /// <summary>
        /// Reads command lines on a background thread and runs each on the window's thread; the
        /// end of the input closes the window.
        /// </summary>
        private static void StartScript(HostWindow window) {
            var reader = new Thread(() => {
                string line;
                while ((line = Console.In.ReadLine()) != null) {
                    string command = line;
                    bool more = (bool)window.Invoke(new Func<bool>(() => window.RunCommand(command, Console.Out)));
                    if (!more)
                        return;
                }
                if (Console.IsInputRedirected)
                    window.BeginInvoke(new MethodInvoker(window.Close));
            });
            reader.IsBackground = true;
            reader.Start();
        }
    }
}
