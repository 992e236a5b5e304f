// Part of the phone stand-in: the phone itself. It starts the real App on the headless platform,
// keeps the pages it shows enabled, shows alerts, and carries out a user's commands: tap, type,
// pick, back, scan a code, answer an alert.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;
using ZXing;
using ZXing.Net.Mobile.Forms;
using ZXing.QrCode;

namespace Phone
{
    public sealed class Handset : IDisposable
    {
        static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(60);

        readonly Loop loop = new();
        readonly TextWriter console = Console.Out;
        readonly StringBuilder transcript = new();
        readonly object subscriber = new();
        AlertArguments openAlert;
        ScreenReader lastScreen;

        /// <summary>
        /// A phone whose app keeps its files in storage (the documents folder of the app).
        /// </summary>
        public Handset(string storage)
        {
            Directory.CreateDirectory(Path.Combine(storage, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(storage));
            Console.SetOut(new Tee(console, transcript));
            loop.Crashed += e => Console.WriteLine("crash: " + e);
        }

        public Application App { get; private set; }

        /// <summary>All the phone has printed: alerts, browser, call and e-mail lines, crashes.</summary>
        public string Transcript => transcript.ToString();

        /// <summary>The page on top: the top of the modal stack, else the main page.</summary>
        public Page TopPage => App.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;

        public void Start()
        {
            Run(() =>
            {
                Device.PlatformServices = new HeadlessPlatform(loop);
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert");
                MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert", (_, alert) => ShowAlert(alert));

                App = new ZensaNex.CydeLio.App.App();
                App.ModalPushing += (_, e) => e.Modal.IsPlatformEnabled = true;
                App.PropertyChanged += (_, e) =>
                {
                    if (e.PropertyName != nameof(Application.MainPage) || App.MainPage == null)
                        return;
                    // A new main page replaces the whole screen, the open modal pages with it.
                    while (App.NavigationProxy.ModalStack.Count > 0)
                        App.NavigationProxy.PopModalAsync(false);
                    App.MainPage.IsPlatformEnabled = true;
                };
                App.MainPage.IsPlatformEnabled = true;
                App.SendStart();
            });
        }

        /// <summary>The screen as text; its numbers are what the commands name.</summary>
        public string Screen()
        {
            lastScreen = new ScreenReader(TopPage);
            var text = lastScreen.Text;
            if (openAlert != null)
                text += $"alert: {openAlert.Title} / {openAlert.Message} [{openAlert.Accept}/{openAlert.Cancel}] (y/n)\n";
            return text;
        }

        /// <summary>
        /// Carries out one command: "N" taps element N, "N text" types or picks, "back", "scan TEXT",
        /// "y"/"n" answer an alert. Returns what went wrong, or null.
        /// </summary>
        public string Do(string command)
        {
            command = command.Trim();
            if (openAlert != null && (command == "y" || command == "n"))
            {
                var alert = openAlert;
                openAlert = null;
                Run(() => alert.SetResult(command == "y"));
                return null;
            }
            if (openAlert != null)
                return "answer the alert first (y/n)";
            if (command == "back")
            {
                if (TopPage == App.MainPage)
                    return "nothing to go back to";
                Run(() => App.MainPage.Navigation.PopModalAsync());
                return null;
            }
            if (command.StartsWith("scan "))
                return Scan(command.Substring(5));

            var space = command.IndexOf(' ');
            var number = space < 0 ? command : command.Substring(0, space);
            var text = space < 0 ? null : command.Substring(space + 1);
            if (!int.TryParse(number, out var n))
                return "unknown command: " + command;
            var screen = lastScreen ?? new ScreenReader(TopPage);
            if (n < 1 || n > screen.Targets.Count)
                return "no element " + n;
            var target = screen.Targets[n - 1];
            if (target.Element is VisualElement { IsEnabled: false })
                return $"element {n} is disabled";
            string error = null;
            Run(() => error = Act(target, text));
            return error;
        }

        string Act(Target target, string text)
        {
            switch (target.Element)
            {
                case SearchBar search when text != null:
                    search.Text = text;
                    return null;
                case Entry entry when text != null:
                    entry.Text = text;
                    return null;
                case Picker picker when text != null:
                    var index = picker.Items.IndexOf(text);
                    if (index < 0 && (!int.TryParse(text, out index) || index < 0 || index >= picker.Items.Count))
                        return "no item " + text;
                    picker.SelectedIndex = index;
                    return null;
                case Button button:
                    button.SendClicked();
                    return null;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case ListView list:
                    list.NotifyRowTapped(target.Row, (Cell)target.Tag);
                    return null;
                case View view when target.Tag is Pin pin:
                    pin.SendClicked();
                    return null;
                case View view when ScreenReader.IsTappable(view):
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    return null;
                default:
                    return text == null ? "type text or pick an item there" : "nothing to type into there";
            }
        }

        /// <summary>
        /// Shows the open scanner the code as a picture: the text drawn as a QR code, one frame
        /// handed over from the camera's thread.
        /// </summary>
        string Scan(string text)
        {
            if (TopPage is not ZXingScannerPage scanner)
                return "no scanner open";
            var matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 240, 240);
            var frame = new byte[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    frame[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
            var found = false;
            Run(() => found = Task.Run(() => scanner.ProcessFrame(frame, matrix.Width, matrix.Height)).Result);
            return found ? null : "the scanner read nothing";
        }

        void ShowAlert(AlertArguments alert)
        {
            if (alert.Accept == null)
            {
                Console.WriteLine($"alert: {alert.Title} / {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
                return;
            }
            openAlert = alert;
        }

        /// <summary>
        /// Runs action on the phone's main thread, as the app's own code runs, and waits until the
        /// app has settled or waits for the user.
        /// </summary>
        public void Run(Action action)
        {
            if (!loop.Run(action, () => openAlert != null, SettleTimeout))
                Console.WriteLine("(the app is still busy)");
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, "Xamarin.SendAlert");
            Console.SetOut(console);
        }

        /// <summary>Writes to the terminal and keeps a copy.</summary>
        sealed class Tee : TextWriter
        {
            readonly TextWriter terminal;
            readonly StringBuilder copy;

            public Tee(TextWriter terminal, StringBuilder copy)
            {
                this.terminal = terminal;
                this.copy = copy;
            }

            public override Encoding Encoding => terminal.Encoding;

            public override void Write(char value)
            {
                lock (copy)
                    copy.Append(value);
                terminal.Write(value);
            }

            public override void Write(string value)
            {
                lock (copy)
                    copy.Append(value);
                terminal.Write(value);
            }
        }
    }
}
