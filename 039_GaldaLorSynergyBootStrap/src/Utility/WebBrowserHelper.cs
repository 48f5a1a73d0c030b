using System;

using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.BootStrap.Utility
{
    public static class WebBrowserHelper
    {
        #region Source

        public static readonly DependencyProperty SourceProperty =
        DependencyProperty.RegisterAttached("Source", typeof(string), typeof(WebBrowserHelper), new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        /// <summary>
        /// Gets the Source.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>string</returns>
        public static string GetSource(DependencyObject obj)
        {
            return (string)obj.GetValue(SourceProperty);
        }

        /// <summary>
        /// Sets the Source.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSource(DependencyObject obj, string value)
        {
            obj.SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Bindables the source property changed.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void BindableSourcePropertyChanged(
        DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser webBrowser = o as WebBrowser;
            if (webBrowser != null)
            {
                string uri = e.NewValue as string;
                if (!string.IsNullOrEmpty(uri))
                {
                    webBrowser.Source = new Uri(uri);
                }
            }
        }

        #endregion

        #region HTML

        public static readonly DependencyProperty HTMLProperty =
        DependencyProperty.RegisterAttached("HTML", typeof(string), typeof(WebBrowserHelper), new UIPropertyMetadata(null, BindableHTMLPropertyChanged));

        /// <summary>
        /// Gets the HTML.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>string</returns>
        public static string GetHTML(DependencyObject obj)
        {
            return (string)obj.GetValue(HTMLProperty);
        }
        
        /// <summary>
        /// Sets the HTML.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHTML(DependencyObject obj, string value)
        {
            obj.SetValue(HTMLProperty, value);
        }

        /// <summary>
        /// Bindables the HTML property changed.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public static void BindableHTMLPropertyChanged(
            DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser webBrowser = o as WebBrowser;
            if (webBrowser != null)
            {
                string htmlText = e.NewValue as string;
                if (!string.IsNullOrEmpty(htmlText))
                {
                    webBrowser.NavigateToString(htmlText);
                }
            }
        }

        #endregion
    }
}
