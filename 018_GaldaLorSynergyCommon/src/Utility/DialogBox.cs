/*
 * Hosts a UserControl in a WPF window sized from the control's measured size, shown either modally
 * or modelessly. Settings made on the instance are copied to the window only when Show runs. When
 * HideClose is set, the Loaded handler removes the window's system menu through the Win32 style
 * bits. Closing is governed by a static flag shared by every instance, so AllowWindowClose(false)
 * stops all of these windows from closing until it is set back.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;

namespace GaldaLor.Synergy.Common.Utility
{
	/// <summary>
	/// Wraps one WPF Window. After a Close that is not cancelled the window reference is gone, so
	/// an instance shows only once.
	/// </summary>
	public class DialogBox
	{
		/// <summary>
		/// GWL_STYLE selects the window style word; clearing WS_SYSMENU removes the title-bar
		/// system menu along with its close button.
		/// </summary>
		const int GWL_STYLE = -16;
		const int WS_SYSMENU = 0x00080000;

		[DllImport( "user32.dll", SetLastError = true )]
		static extern int GetWindowLong( IntPtr ptr , int index );

		[DllImport("user32.dll")]
		static extern int SetWindowLong( IntPtr ptr, int index, int newLong );

		public delegate void OnIconCloseClick (string strValue);
		public event OnIconCloseClick IconCloseHandler;

		public DialogBox()
		{
			dialogWindow = new Window();
			dialogWindow.Loaded += DialogWindow_Loaded;
			dialogWindow.Closing += DialogWindow_Closing;
			ToolWindowStyle = WindowStyle.SingleBorderWindow;
			ShowInTaskBar = true;
			HideClose = false;
			// Defaults: a normal bordered window, shown in the taskbar, with the close button
			// kept, opened modally.
			IsDialogBox = true;
		}

		private void DialogWindow_Loaded ( object sender , RoutedEventArgs e )
		{
			// This runs on Loaded because the window handle exists only after the window has been
			// created.
			if ( HideClose )
			{
				// get window handle;
				IntPtr hWnd = new WindowInteropHelper( dialogWindow ).Handle;
				// update window style to not have close box

				SetWindowLong( hWnd , GWL_STYLE , GetWindowLong( hWnd , GWL_STYLE ) & ~WS_SYSMENU );
			}
		}

		Window dialogWindow;

		public Window DialogWindow
		{
			get { return dialogWindow; }
			set { dialogWindow = value; }
		}

		public WindowStyle ToolWindowStyle
		{
			private get;
			set;
		}

		public bool ShowInTaskBar
		{
			private get;
			set;
		}

		public bool Cancelled
		{
			get;
			set;
		}
		
		public bool Closed
		{
			get;
			set;
		}

		public bool HideClose
		{
			get;
			set;
		}

		public bool IsDialogBox
		{
			get;
			set;
		}

		/// <summary>
		/// Static, so it applies to all DialogBox instances at once; true by default.
		/// </summary>
		private static bool canClose = true;

		/// <summary>
		/// Left unset, this is ResizeMode.NoResize, the enum's zero value.
		/// </summary>
		ResizeMode resize;
		public ResizeMode Resize
		{
			get { return resize; }
			set { resize = value; }
		}

		public void UpdateTitle( string title )
		{
			if ( dialogWindow != null )
			{
				dialogWindow.Title = title;
			}
		}

		public void Show( UserControl view, string title, ImageSource icon, Window owner, bool topMost)
		{
			try
			{
        // Measuring against a very large bound gives the control's natural size before any window
        // constrains it.
        view.Measure( new Size( 9999 , 9999 ) );

        Size desired = view.DesiredSize;
				dialogWindow.Content = view;

        if ( this.ToolWindowStyle == System.Windows.WindowStyle.SingleBorderWindow )
        {
          // A single-border window gets an extra 30 in height and 8 in width, so a control wanting
          // 400 by 300 gets a 408 by 330 window.
          dialogWindow.Height = desired.Height + 30;
          dialogWindow.Width = desired.Width + 8;
        }
        else
        {
          dialogWindow.Height = desired.Height;
          dialogWindow.Width = desired.Width;
        }
          
				dialogWindow.Icon = icon;
				dialogWindow.Owner = owner;
				dialogWindow.Topmost = topMost;

				dialogWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				dialogWindow.WindowStyle = ToolWindowStyle;
				dialogWindow.ShowInTaskbar = ShowInTaskBar;

				dialogWindow.ResizeMode = Resize;

				dialogWindow.Title = title;

				if ( IsDialogBox )
				{
					// ShowDialog blocks until the window closes; Show returns at once.
					dialogWindow.ShowDialog();
				}
				else
				{
					dialogWindow.Show();
				}
			}
			catch ( Exception e )
			{
				// Any failure is shown as a message box with the exception text instead of being
				// thrown to the caller.
				MessageBox.Show ( e.Message );
			}
		}

		public static void AllowWindowClose( bool allowClose )
		{
			DialogBox.canClose = allowClose;
		}

		void DialogWindow_Closing( object sender , System.ComponentModel.CancelEventArgs e )
		{
			// Raised with an empty string on every close attempt, including Close calls and
			// attempts that end up cancelled.
			if ( IconCloseHandler != null )
			{
				IconCloseHandler ( string.Empty );
			}

			// Closed becomes true even when canClose cancels the close.
			Closed = true;
			e.Cancel = ! canClose;
		}

		public static string ShowSaveDialog( string title , string fileName , string filter , string defaultExtension )
		{
			SaveFileDialog dlg = new SaveFileDialog();

			dlg.Title = title;
			dlg.FileName = fileName;
			dlg.Filter = filter;
			dlg.AddExtension = true;
			dlg.OverwritePrompt = true;
			dlg.DefaultExt = defaultExtension;

			bool? result = dlg.ShowDialog();

			// A cancelled dialog returns false or null, and both give an empty string;
			// AddExtension with DefaultExt appends the extension when the user types none, and
			// OverwritePrompt asks before replacing a file.
			if ( result.GetValueOrDefault() == true )
			{
				return dlg.FileName;
			}
			else
			{
				return string.Empty;
			}
		}

		public static string OpenFileDialog ( string title, string filter )
		{
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Title = title;
			dlg.Filter = filter;

			bool? result = dlg.ShowDialog();

			if ( result.GetValueOrDefault() == true )
			{
				return dlg.FileName;
			}
			else
			{
				return string.Empty;
			}
		}
		public void Close()
		{
			if ( dialogWindow != null )
			{
				Closed = true;
				dialogWindow.Close();
				// When closing is blocked the window stays open, so the reference is kept for a
				// later Close.
				if ( canClose )
				{
					dialogWindow = null;
				}
			}
		}

		public void DialogCancelled()
		{
			Cancelled = true;
		}
	}
}
