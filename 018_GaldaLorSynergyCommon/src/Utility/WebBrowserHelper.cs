/*
 * Adds bindable Source and HTML attached properties for the WPF WebBrowser control. Each
 * property's change callback pushes the new value into the browser: Source is parsed as a Uri and
 * assigned to WebBrowser.Source, and HTML is loaded with NavigateToString. Because both callbacks
 * act only on change, whichever property changed most recently decides what the browser shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class WebBrowserHelper
    {
        // Using a DependencyProperty as the backing store for Source.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached("Source", typeof(string), typeof(WebBrowserHelper),
                                                new UIPropertyMetadata(null, BindableSourcePropertyChanged));
        
        // Using a DependencyProperty as the backing store for HTML.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HTMLProperty =
            DependencyProperty.RegisterAttached("HTML", typeof(String), typeof(WebBrowserHelper),
                                                new UIPropertyMetadata(null, BindableHTMLPropertyChanged));

        public static string GetSource(DependencyObject obj)
        {
            return (string)obj.GetValue(SourceProperty);
        }

        public static void SetSource(DependencyObject obj, string value)
        {
            obj.SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Runs only when the value changes; setting the same string again does not navigate again.
        /// </summary>
        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var browser = o as WebBrowser;
            if (browser != null)
            {
                var uri = e.NewValue as String;

                // Null or empty values are skipped, so clearing the bound value leaves the current
                // page displayed.
                if (!String.IsNullOrEmpty(uri))
                {
                    // The Uri constructor expects an absolute address and throws
                    // UriFormatException for a relative or malformed string.
                    browser.Source = new Uri(uri);
                }
            }
        }

        public static string GetHTML(DependencyObject obj)
        {
            return (string)obj.GetValue(HTMLProperty);
        }

        public static void SetHTML(DependencyObject obj, string value)
        {
            obj.SetValue(HTMLProperty, value);
        }

        public static void BindableHTMLPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var browser = o as WebBrowser;
            if (browser != null)
            {
                var html = e.NewValue as String;

                // An empty or null string is ignored rather than loaded, so the previous content
                // remains visible.
                if (!String.IsNullOrEmpty(html))
                {
                    browser.NavigateToString(html);
                }


            }
        }

    }
}
