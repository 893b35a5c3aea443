/*
 * Hosts a web app inside an Android activity. On creation it initializes Forms, builds a
 * GeoWebView aimed at the launching intent's data string, binds that to a GeoWebViewRenderer and
 * shows the renderer as the content. Back steps through web history and closes the app only when
 * there is nothing to return to. Pause and resume go to the renderer.
 */
using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Eltera.WebAppWrapper.Droid
{
    public class MainActivity : Activity
    {
        private readonly IWrapperNativeMethods nativeMethods = new WrapperNativeMethods();
        private GeoWebView webView;
        private GeoWebViewRenderer renderer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forms must be initialized before any Forms element or renderer is created below.
            Forms.Init(this, savedInstanceState);
            webView = new GeoWebView { Uri = Intent.DataString };
            renderer = new GeoWebViewRenderer(this);
            renderer.SetElement(webView);
            SetContentView(renderer);
        }

        public override void OnBackPressed()
        {
            if (webView.CanGoBack)
            {
                webView.GoBack();
            }
            else
            {
                nativeMethods.CloseApp();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            renderer.Pause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            renderer.Resume();
        }
    }
}
