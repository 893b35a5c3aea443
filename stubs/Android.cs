// Stand-in for Mono.Android and Xamarin.Forms.Platform.Android; its Main plays the device.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Xamarin.Forms.Internals;

namespace Android.Runtime { }
namespace Android.Widget { }

namespace Android.OS
{
    public class Bundle { }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;
        public static void KillProcess(int pid) => System.Diagnostics.Process.GetProcessById(pid).Kill();
    }
}

namespace Android.Content
{
    public class Context { }

    public class Intent { public string DataString { get; set; } }
}

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; } = new();
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPause() { }
        protected virtual void OnResume() { }
        public virtual void OnBackPressed() { }
        /// <summary>
        /// SetContentView shows nothing in this stub, unlike Android, which makes the view the
        /// activity's content.
        /// </summary>
        public void SetContentView(View view) { }

        public static void Main(string[] args)
        {
            var activity = new Eltera.WebAppWrapper.Droid.MainActivity();
            activity.Intent.DataString = args[0];
            activity.OnCreate(null);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                if (line == "back") activity.OnBackPressed();
                else if (line == "pause") activity.OnPause();
                else if (line == "resume") activity.OnResume();
                else if (line.StartsWith("geo ")) WebView.Shown.AskLocation(line.Substring(4));
                else WebView.Shown.Tap(line);
            }
        }
    }
}

namespace Android.Views
{
    public class View { public ViewGroup.LayoutParams LayoutParameters { get; set; } }

    public class ViewGroup { public record LayoutParams(int Width, int Height) { public const int MatchParent = -1; } }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest { Uri Url { get; } }

    public record Request(Uri Url) : IWebResourceRequest;

    public class WebSettings
    {
        public bool JavaScriptEnabled, DomStorageEnabled;
        internal bool GeolocationEnabled;
        public void SetGeolocationEnabled(bool flag) => GeolocationEnabled = flag;
    }

    public class GeolocationPermissions { public interface ICallback { void Invoke(string origin, bool allow, bool retain); } }

    public class WebChromeClient
    {
        public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebView : View, GeolocationPermissions.ICallback
    {
        internal static WebView Shown;
        private readonly List<string> pages = new();
        private WebViewClient client;
        private WebChromeClient chromeClient;

        public WebView(Context context) => Shown = this;
        public WebSettings Settings { get; } = new();
        public void SetWebViewClient(WebViewClient client) => this.client = client;
        public void SetWebChromeClient(WebChromeClient client) => chromeClient = client;
        public bool CanGoBack() => pages.Count > 1;
        public void OnPause() => Console.WriteLine("paused");
        public void OnResume() => Console.WriteLine("resumed");

        public void LoadUrl(string url) { pages.Add(url); Show(); }
        public void GoBack() { pages.RemoveAt(pages.Count - 1); Show(); }
        /// <summary>
        /// Page-finished is reported at once and synchronously here, whereas Android reports it
        /// once the page has loaded.
        /// </summary>
        private void Show() { Console.WriteLine("page " + pages[^1]); client.OnPageFinished(this, pages[^1]); }
        internal void Tap(string url) { if (!client.ShouldOverrideUrlLoading(this, new Request(new Uri(url)))) LoadUrl(url); }
        internal void AskLocation(string origin) { if (Settings.JavaScriptEnabled && Settings.GeolocationEnabled) chromeClient.OnGeolocationPermissionsShowPrompt(origin, this); }
        public void Invoke(string origin, bool allow, bool retain) => Console.WriteLine($"location for {origin}: {allow}");
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public record ElementChangedEventArgs<TElement>(TElement OldElement, TElement NewElement);

    public class ViewRenderer<TView, TNativeView> : global::Android.Views.View
    {
        public ViewRenderer(Context context) { }
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
        protected void SetNativeControl(TNativeView control) => Control = control;
        public void SetElement(TView element) => OnElementChanged(new ElementChangedEventArgs<TView>(Element, Element = element));
    }

    public static class Forms
    {
        /// <summary>
        /// Init ignores both arguments in this stub and only installs a proxy as
        /// Device.PlatformServices, unlike Xamarin.Forms, which sets up the Forms platform for the
        /// activity.
        /// </summary>
        public static void Init(Context activity, Bundle bundle) => Device.PlatformServices = DispatchProxy.Create<IPlatformServices, PlatformServices>();
    }

    public class PlatformServices : DispatchProxy
    {
        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Any platform service other than OpenUriAction throws here, and OpenUriAction prints
            // the URI instead of opening it as Xamarin.Forms does.
            if (method.Name != nameof(IPlatformServices.OpenUriAction)) throw new NotSupportedException(method.Name);
            Console.WriteLine("open " + args[0]);
            return null;
        }
    }
}
