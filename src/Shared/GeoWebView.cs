/*
 * A Xamarin.Forms view holding a URL and back-navigation flag, which raises events for going back
 * and finished loads, plus an interface for closing the app.
 */
using System;
using Xamarin.Forms;

namespace Eltera.WebAppWrapper
{
    public class GeoWebView : View
    {
        public event EventHandler GoBackRequested;
        public event EventHandler<string> FinishedLoading;
        public string Uri { get; set; }
        public bool CanGoBack { get; set; }

        public void GoBack() => GoBackRequested?.Invoke(this, EventArgs.Empty);
        public void OnFinishedLoading(string url) => FinishedLoading?.Invoke(this, url);
        /// <summary>
        /// Drops only FinishedLoading subscribers; GoBackRequested handlers remain attached.
        /// </summary>
        public void Cleanup() => FinishedLoading = null;
    }

    public interface IWrapperNativeMethods
    {
        void CloseApp();
    }
}
