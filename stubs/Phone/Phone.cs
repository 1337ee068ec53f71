// The stand-in phone: it does the platform head's part for the app (Xamarin.Forms' platform
// services, the app's platform-side services, Shiny's start), runs the app on its one UI thread,
// prints its screen, and takes typed taps, text and hardware events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Hardware;
using Lottie.Forms;
using Prism;
using Prism.Services.Dialogs;
using Shiny;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZalriVo.DeviceCheck;
using ZalriVo.DeviceCheck.Api;
using ZalriVo.DeviceCheck.Helpers.TouchTracking;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Views;

namespace StandIn
{
    public sealed class Phone
    {
        readonly TextWriter _output;
        readonly UiThread _ui;
        DialogService _dialogs;
        Page _shown;
        Screen _screen;
        string _printed;
        bool _printedSinceCommand;

        Phone(TextWriter output)
        {
            _output = output;
            _ui = new UiThread(Crashed);
            _ui.Idle += () => Print(false);
        }

        /// <summary>
        /// True once the app has closed, crashed or the phone was turned off.
        /// </summary>
        public bool Closed { get; private set; }

        /// <summary>
        /// Turns the phone on with the app, its backend at the server address and its database in
        /// the data folder, and prints the first screen.
        /// </summary>
        public static Phone Open(string server, string dataFolder, TextWriter output)
        {
            var phone = new Phone(output);
            phone._ui.Invoke(() => phone.Boot(server, dataFolder));
            phone.Print(false);
            return phone;
        }

        bool Boot(string server, string dataFolder)
        {
            Values.Report = line => Write("* " + line);
            Device.PlatformServices = new PlatformServices(_ui, () => Close("The app has closed."), Path.Combine(dataFolder, "storage"));
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            RestApi.CommonApi = server;
            WebService.Google = server + "page";
            Directory.CreateDirectory(Path.Combine(dataFolder, "storage"));
            ShinyHost.Init(new ShinyAppStartUp());
            new App(new Initializer(dataFolder));
            _dialogs = (DialogService)PrismApplicationBase.Current.Container.Resolve(typeof(IDialogService));
            return true;
        }

        /// <summary>
        /// Runs one command line and prints the screen after it; gives back the screen's text.
        /// </summary>
        public string Run(string command)
        {
            if (Closed)
                throw new InvalidOperationException("The phone is off.");
            Write("> " + command);
            _printedSinceCommand = false;
            var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0] : "show";
            var rest = words.Length > 1 ? words[1] : string.Empty;
            try
            {
                switch (verb)
                {
                    case "quit":
                        Close("The phone is off.");
                        return string.Empty;
                    case "wait":
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, CultureInfo.InvariantCulture)));
                        break;
                    case "repeat":
                        var repeat = rest.Split(' ', 2);
                        for (var i = 0; i < int.Parse(repeat[0]) && !Closed; i++)
                            foreach (var part in repeat[1].Split(';').TakeWhile(_ => !Closed))
                                _ui.Invoke(() => Execute(part.Trim()));
                        break;
                    default:
                        _ui.Invoke(() => Execute(command.Trim()));
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Write("?? " + e.Message);
            }
            return Print(null);
        }

        /// <summary>
        /// The screen as it is now, without printing it.
        /// </summary>
        public string Look() => Closed ? string.Empty : _ui.Invoke(() => Render().Text);

        public void Close() => Close("The phone is off.");

        /// <summary>
        /// Runs one command on the UI thread. A malformed command throws to the caller before the
        /// app sees it; what the app throws while it handles the command crashes it, as on a phone.
        /// </summary>
        bool Execute(string command)
        {
            var handle = Parse(command);
            try
            {
                handle();
            }
            catch (Exception e)
            {
                Crashed(e);
            }
            return true;
        }

        /// <summary>
        /// Reads a command and gives back what it does to the app.
        /// </summary>
        Action Parse(string command)
        {
            var words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0] : "show";
            var rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            var arguments = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "show":
                    return () => { };
                case "tap":
                    var element = Item(arguments[0]);
                    return () => Tap(element);
                case "type":
                    var entry = Item(arguments[0]) as Entry ?? throw new ArgumentException(arguments[0] + " is not an entry.");
                    var text = arguments.Length > 1 ? rest.Substring(rest.IndexOf(' ') + 1) : string.Empty;
                    return () => Type(entry, text);
                case "back":
                    return () =>
                    {
                        if (!_dialogs.CloseTop(TopPage))
                            Application.Current.MainPage?.SendBackButtonPressed();
                    };
                case "key":
                    var key = arguments[0];
                    return () => ObserveService.Instance.SendMessage(ObserverType.KeyDown, key);
                case "touch":
                    var (x, y) = (Number(arguments[0]), Number(arguments[1]));
                    return () => Touch(x, y);
                case "sensor":
                    var (sensor, reading) = (arguments[0], arguments.Skip(1).Select(v => v == "near" ? 1 : v == "far" ? 0 : Number(v)).ToArray());
                    return () => Values.Sensor(sensor, reading);
                case "set":
                    if (arguments.Length == 0)
                        Write(string.Join(Environment.NewLine, Values.Names.Select(n => $"  {n} = {Values.Get(n)}")));
                    else
                        Values.Set(arguments[0], rest.Substring(arguments[0].Length).Trim());
                    return () => { };
                case "say":
                    return () => Values.Say(rest);
                default:
                    throw new ArgumentException("Unknown command: " + verb);
            }
        }

        static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        Element Item(string number)
        {
            var index = int.Parse(number) - 1;
            if (_screen == null || index < 0 || index >= _screen.Items.Count)
                throw new ArgumentException("There is no " + number + " on the screen.");
            return _screen.Items[index];
        }

        static void Tap(Element element)
        {
            switch (element)
            {
                case Button button:
                    button.SendClicked();
                    break;
                case ImageButton imageButton:
                    imageButton.SendClicked();
                    break;
                case AnimationView animation:
                    animation.SendClicked();
                    break;
                case View view:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    break;
            }
        }

        /// <summary>
        /// Types like a keyboard: the entry is cleared, then takes one character at a time, up to
        /// its MaxLength.
        /// </summary>
        static void Type(Entry entry, string text)
        {
            entry.Text = string.Empty;
            foreach (var character in text)
                if ((entry.Text ?? string.Empty).Length < entry.MaxLength)
                    entry.Text = (entry.Text ?? string.Empty) + character;
        }

        /// <summary>
        /// A touch at a point of the screen, in pixels: the topmost view there that follows touches
        /// is pressed and released.
        /// </summary>
        void Touch(double x, double y)
        {
            var target = Layers().SelectMany(Screen.Visuals)
                .Where(v => v.Effects.OfType<TouchEffect>().Any() && Screen.PixelBounds(v).Contains(x, y))
                .LastOrDefault();
            if (target == null)
                return;
            var bounds = Screen.PixelBounds(target);
            var density = Values.Number("density");
            var location = new Point((x - bounds.X) / density, (y - bounds.Y) / density);
            foreach (var effect in target.Effects.OfType<TouchEffect>().ToList())
            {
                effect.OnTouchAction(target, new TouchActionEventArgs(TouchActionType.Pressed, location, bounds));
                effect.OnTouchAction(target, new TouchActionEventArgs(TouchActionType.Released, location, bounds));
            }
        }

        static Page TopPage => Application.Current?.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current?.MainPage;

        IEnumerable<Element> Layers() => new Element[] { TopPage }.Concat(_dialogs?.DialogsOver(TopPage) ?? new List<View>()).Where(e => e != null);

        /// <summary>
        /// What the platform does before it draws: a new top page appears, and the top page and
        /// its dialogs are laid out on the whole screen.
        /// </summary>
        Screen Render()
        {
            var top = TopPage;
            if (top != _shown)
            {
                _shown?.SendDisappearing();
                _shown = top;
                _shown?.SendAppearing();
            }

            var display = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo;
            var size = new Rectangle(0, 0, display.Width / display.Density, display.Height / display.Density);
            foreach (var layer in Layers().Cast<VisualElement>())
            {
                foreach (var element in new Element[] { layer }.Concat(((IElementController)layer).Descendants()).OfType<VisualElement>())
                    element.IsPlatformEnabled = true;
                if (layer.Bounds != size)
                    layer.Layout(size);
            }

            _screen = Screen.Render(top, _dialogs?.DialogsOver(top) ?? new List<View>());
            return _screen;
        }

        /// <summary>
        /// Prints the screen if it changed; after a command (always null) also if nothing was
        /// printed since the command began.
        /// </summary>
        string Print(bool? always) => Closed ? string.Empty : _ui.Invoke(() =>
        {
            var text = Render().Text;
            if (text != _printed || always == null && !_printedSinceCommand)
            {
                _printed = text;
                _printedSinceCommand = true;
                Write(text.TrimEnd());
            }
            return text;
        });

        void Write(string text)
        {
            lock (_output)
                _output.WriteLine(text);
        }

        void Crashed(Exception e) => Close("!! The app crashed: " + e);

        void Close(string why)
        {
            if (Closed)
                return;
            Closed = true;
            Write(why);
            _ui.Stop();
        }
    }
}
