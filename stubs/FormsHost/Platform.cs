// Stand-in for the Xamarin.Forms platform (what Forms.Init sets up on a phone) and for the device's own UI
// (toasts, status bar, busy indicator): a single "UI thread" that runs queued work, the platform services,
// the screen size, and device-UI services that print what they would show.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Evlefen;
using Evlefen.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    /// <summary>The UI thread: work posted to it runs when the host drains the queue.</summary>
    public class UiContext : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int running;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));
        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        /// <summary>Async event handlers and commands still running.</summary>
        public int Running => running;

        /// <summary>Runs queued work until the queue stays empty for the given time; false on time-out.</summary>
        public bool RunOnce(TimeSpan wait)
        {
            if (!queue.TryTake(out var item, wait))
                return false;
            item.Item1(item.Item2);
            return true;
        }
    }

    class PlatformServices : IPlatformServices
    {
        readonly Assembly[] assemblies;
        static readonly HttpClient http = new HttpClient();

        public PlatformServices(params Assembly[] assemblies) => this.assemblies = assemblies;

        static UiContext ui => Host.Current.Ui;

        public bool IsInvokeRequired => SynchronizationContext.Current != ui;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => assemblies;
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size switch { NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Large => 20, _ => 14 };
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(Path.GetTempPath(), "evlefen-image-cache"));
        public void OpenUriAction(Uri uri) => Host.Current?.Print("opened " + uri);
        public void QuitApplication() => Host.Current?.Print("(the app quits)");
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // Each tick runs on the UI thread; the timer stops when the callback returns false.
            Task.Delay(interval).ContinueWith(_ => ui.Post(__ => { if (callback()) StartTimer(interval, callback); }, null));
        }
    }

    /// <summary>The app's private storage (Forms keeps its image cache there): a folder of the host's.</summary>
    class FolderStore : IIsolatedStorageFile
    {
        readonly string root;
        public FolderStore(string root) => Directory.CreateDirectory(this.root = root);
        string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    class HostTicker : Ticker
    {
        Timer timer;
        protected override void EnableTimer()
        {
            var ui = Host.Current.Ui;
            timer = new Timer(_ => ui.Post(__ => SendSignals(), null), null, 16, 16);
        }
        protected override void DisableTimer() => timer?.Dispose();
    }

    class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(360, 780);
        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The device's toast, status bar and busy indicator: each prints what it would show.</summary>
    class DeviceUi : IToastService, IStatusBarColor, IProgressService
    {
        public void ShowToast(string message) => Host.Current?.Print("toast: " + message);
        public void ChangeColor(string colorCode) => Host.Current?.Log("status bar colour " + colorCode);
        public void SetStyle(string style) => Host.Current?.Log("status bar style " + style);
        public void ShowProgress(string message)
        {
            Host.Current?.Print("busy: " + message);
            if (Host.Current != null)
                Host.Current.Busy = true;
        }
        public void HideProgress()
        {
            Host.Current?.Log("busy: done");
            if (Host.Current != null)
                Host.Current.Busy = false;
        }
    }

    /// <summary>
    /// The app's HttpClient: a request in flight keeps the UI thread busy, as an awaited call would, so the host
    /// waits for its reply even when the app does not await the task that made it.
    /// </summary>
    class HostHttp : INativeHttpClientService
    {
        public HttpClient GetHttpClient() => new HttpClient(new InFlight { InnerHandler = new HttpClientHandler() });

        class InFlight : DelegatingHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var ui = Host.Current?.Ui;
                ui?.OperationStarted();
                try
                {
                    var response = await base.SendAsync(request, cancellationToken);
                    await response.Content.LoadIntoBufferAsync();
                    return response;
                }
                finally
                {
                    ui?.Post(_ => ui.OperationCompleted(), null);
                }
            }
        }
    }
}
