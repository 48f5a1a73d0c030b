/*
 * Attached properties that run a ComposableCommand when a Selector, such as a list, is
 * double-clicked. Setting HandleDoubleClick to true hooks the selector's MouseDoubleClick event.
 * The command is read from CommandToRunOnMouseDoubleClick on the clicked element at each
 * double-click, so it can be set or changed independently of the hook.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.Common.Utility
{
	public static class DoubleClickCommandBehavior
	{
			public static readonly DependencyProperty HandleDoubleClickProperty =
				DependencyProperty.RegisterAttached( "HandleDoubleClick", typeof( bool ), typeof( DoubleClickCommandBehavior ),
				new FrameworkPropertyMetadata( false, OnHandleDoubleClickChanged ) );

			/// <summary>
			/// Holds the command; it has no change callback, so it takes effect only when
			/// OnMouseDoubleClick reads it.
			/// </summary>
			public static readonly DependencyProperty CommandToRunOnMouseDoubleClick =
				DependencyProperty.RegisterAttached( "CommandToRunOnMouseDoubleClick", typeof( ComposableCommand ),
				typeof( DoubleClickCommandBehavior ), new FrameworkPropertyMetadata( null ) );

			public static bool GetHandleDoubleClick( DependencyObject d )
			{
				return (bool) d.GetValue( HandleDoubleClickProperty );
			}
			public static void SetHandleDoubleClick( DependencyObject d, bool value )
			{
				d.SetValue( HandleDoubleClickProperty, value );
			}

			public static ComposableCommand GetCommandToRunOnMouseDoubleClick( DependencyObject d )
			{
				return (ComposableCommand) d.GetValue( CommandToRunOnMouseDoubleClick );
			}
			public static void SetCommandToRunOnMouseDoubleClick( DependencyObject d, ComposableCommand cmd )
			{
				d.SetValue( CommandToRunOnMouseDoubleClick, cmd );
			}

			public static void OnHandleDoubleClickChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
			{
				Selector selector = d as Selector;
				// Elements that are not Selectors are ignored; removing the handler before adding
				// it keeps repeated true assignments from attaching it twice.
				if ( selector != null && (bool) e.NewValue )
				{
					selector.MouseDoubleClick -= new MouseButtonEventHandler( OnMouseDoubleClick );
					selector.MouseDoubleClick += new MouseButtonEventHandler( OnMouseDoubleClick );
				}
			}

			public static void OnMouseDoubleClick( object sender, MouseButtonEventArgs e )
			{
				// The command runs with a null parameter and only when CanExecute(null) allows it;
				// with no command set, nothing happens.
				ICommand command = (ICommand) ( sender as DependencyObject ).GetValue( CommandToRunOnMouseDoubleClick );
				if ( command != null && command.CanExecute( null ) )
					command.Execute( null );
			}
	}
}
