// The stand-in phone's platform for Xamarin.Forms: one UI thread that runs queued work, timers
// and `await` continuations, and the platform services Xamarin.Forms asks the platform for.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Hardware;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>
    /// The UI thread: work runs one piece at a time in the order it was queued. Idle is called
    /// whenever the queue runs empty after work that may have changed the screen.
    /// </summary>
    sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(Action Work, bool Quiet)> _queue = new BlockingCollection<(Action, bool)>();
        readonly Thread _thread;
        readonly Action<Exception> _crashed;
        bool _dirty;

        public UiThread(Action<Exception> crashed)
        {
            _crashed = crashed;
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public event Action Idle;

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// Unlike the base SynchronizationContext, which runs posted work on the thread pool, this
        /// queues it for the UI thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Invoke(() => { d(state); return true; });
        }

        /// <summary>
        /// Returns this rather than the new base context the default gives, so copies still post to
        /// the UI thread.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Quiet work (animation frames) does not make the screen print again.
        /// </summary>
        public void Enqueue(Action work, bool quiet = false)
        {
            try
            {
                _queue.Add((work, quiet));
            }
            catch (InvalidOperationException)
            {
                // The phone is off.
            }
        }

        /// <summary>
        /// Runs the work on the UI thread and hands back its result or its exception.
        /// </summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            var done = new TaskCompletionSource<T>();
            Enqueue(() =>
            {
                try
                {
                    done.SetResult(work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Stop() => _queue.CompleteAdding();

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (work, quiet) in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                    _dirty |= !quiet;
                    if (_dirty && _queue.Count == 0)
                    {
                        _dirty = false;
                        Idle?.Invoke();
                    }
                }
                catch (Exception e)
                {
                    _crashed(e);
                }
            }
        }
    }

    /// <summary>
    /// What Xamarin.Forms asks of the platform: the main thread, timers, sizes of native views,
    /// and the phone's name for itself.
    /// </summary>
    sealed class PlatformServices : IPlatformServices
    {
        readonly UiThread _ui;
        readonly Action _quit;
        readonly string _storage;

        public PlatformServices(UiThread ui, Action quit, string storage)
        {
            _ui = ui;
            _quit = quit;
            _storage = storage;
        }

        public bool IsInvokeRequired => !_ui.IsCurrent;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => Values.Is("systemTheme", "dark") ? OSAppTheme.Dark : OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _ui.Enqueue(action);

        public Ticker CreateTicker() => new PhoneTicker(_ui);

        public Assembly[] GetAssemblies() => AssemblyLoadContext.GetLoadContext(typeof(PlatformServices).Assembly).Assemblies.ToArray();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        /// <summary>
        /// Fixed sizes in place of the platform's; the element type and useOldSizes are ignored.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            _ => 16
        };

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Gives an empty stream for every uri without downloading, unlike the platform, which
        /// fetches it.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());

        public IIsolatedStorageFile GetUserStoreForApplication() => new Storage(_storage);

        /// <summary>
        /// Only reports the uri; a phone would open it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Values.Report("Opens " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _ui.Enqueue(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => _quit();

        /// <summary>
        /// Text is about half as wide as it is high a character, and wraps at the width given.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text;
            double fontSize;
            switch (view)
            {
                case Label label:
                    text = label.Text ?? string.Concat(label.FormattedText?.Spans.Select(s => s.Text) ?? Enumerable.Empty<string>());
                    fontSize = label.FontSize;
                    break;
                case Entry entry:
                    text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder ?? " " : entry.Text;
                    fontSize = entry.FontSize;
                    break;
                case Button button:
                    text = button.Text ?? string.Empty;
                    fontSize = button.FontSize;
                    break;
                case Image _:
                case ImageButton _:
                    // Every image is 40 by 40, whatever its source.
                    return new SizeRequest(new Size(40, 40));
                default:
                    return new SizeRequest(new Size(0, 0));
            }

            fontSize = fontSize > 0 ? fontSize : 14;
            // Estimated, not measured: 10 characters at size 14 give a width of 70; against a
            // width constraint of 30 that wraps to ceil(70/30) = 3 lines, 3 * 14 * 1.3 = 54.6
            // high.
            var width = (text ?? string.Empty).Length * fontSize * 0.5;
            var lines = 1.0;
            if (!double.IsInfinity(widthConstraint) && widthConstraint > 0 && width > widthConstraint)
            {
                lines = Math.Ceiling(width / widthConstraint);
                width = widthConstraint;
            }
            return new SizeRequest(new Size(width, lines * fontSize * 1.3));
        }
    }

    /// <summary>
    /// Animation frames: a tick every 50 ms while an animation runs, one at a time on the UI
    /// thread.
    /// </summary>
    sealed class PhoneTicker : Ticker
    {
        readonly UiThread _ui;
        Timer _timer;
        int _pending;

        public PhoneTicker(UiThread ui) => _ui = ui;

        protected override void EnableTimer()
        {
            // Ticks every 50 ms rather than on the display's frames; _pending keeps at most one
            // frame waiting in the queue.
            _timer ??= new Timer(_ =>
            {
                if (Interlocked.Exchange(ref _pending, 1) == 0)
                    _ui.Enqueue(() =>
                    {
                        _pending = 0;
                        SendSignals(-1);
                    }, true);
            }, null, 0, 50);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>
    /// The app's own storage: a folder of the phone's data folder.
    /// </summary>
    sealed class Storage : IIsolatedStorageFile
    {
        readonly string _folder;

        public Storage(string folder) => _folder = folder;

        string Full(string path) => Path.Combine(_folder, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    sealed class PhoneDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width, Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Height);

        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);

        public override double ScalingFactor => Values.Number("density");
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty, where a platform supplies Xamarin.Forms' device styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
