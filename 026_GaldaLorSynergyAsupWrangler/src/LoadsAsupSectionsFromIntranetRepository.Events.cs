/*
 * Raises the progress and completion events of the synchronous loader.
 */
using System;
using GaldaLor.Synergy.Asup.Fetch;
using System.ComponentModel;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class LoadsAsupSectionsFromIntranetRepository: Component, ILoadAsupSections
  {
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
    public event EventHandler< ProgressReportedEventArgs> ProgressReported;

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
    public event EventHandler< LoadCompletedEventArgs> LoadCompleted;

    /// <summary>
    /// Handlers run on the calling thread; when wrapped by the background loader this is the worker
    /// thread.
    /// </summary>
    protected virtual void OnProgressReport( ProgressReportedEventArgs e )
    {
      if ( null != ProgressReported )
      {
        ProgressReported( this, e );
      }
    }

    /// <summary>
    /// Raised once at the end of Load, carrying the built results.
    /// </summary>
    protected virtual void OnCompletionReport( LoadCompletedEventArgs e )
    {
      if ( null != LoadCompleted )
      {
        LoadCompleted( this, e );
      }
    }
  }
}
