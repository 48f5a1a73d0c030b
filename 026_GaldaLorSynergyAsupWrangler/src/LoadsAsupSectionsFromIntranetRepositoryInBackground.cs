using System;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Asup.Fetch;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class LoadsAsupSectionsFromIntranetRepositoryInBackground : Component, ILoadAsupSections
  {

    private AsupSectionFilterOptions currentFilterOptions;

    private AsupSearchResults.FoundAsupRow currentAsup;

    /// <summary>
    /// Handlers run through ProgressChanged on the thread that called Load, when it has a
    /// synchronization context.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
    public event EventHandler< ProgressReportedEventArgs> ProgressReported;

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
    public event EventHandler< LoadCompletedEventArgs> LoadCompleted;

    /// <summary>
    /// Get the current pending 'cancel load' state from the section loading
    /// background worker in order to 'Cancel' the System.Web.HttpWebRequest if that
    /// is where we are when our worker asks to be cancelled.
    /// </summary>
    public bool CancellationPending { get { return sectionLoadingBackgroundWorker.CancellationPending; } }

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
    public IDownloadStrings StringDownloader { get { return loader.StringDownloader; } set { loader.StringDownloader = value; } }

    /// <summary>
    /// Load sections for this search result using a separate thread to allow
    /// cancellation.
    /// </summary>
    public void Load(AsupSearchResults.FoundAsupRow asup, AsupSectionFilterOptions filterOptions)
    {
      // The arguments are stored in fields for DoWork. Calling Load while the worker is busy makes
      // RunWorkerAsync throw.
      currentAsup = asup;
      currentFilterOptions = filterOptions;

      sectionLoadingBackgroundWorker.RunWorkerAsync( null);
    }

    private void SectionLoadingBackgroundWorker_DoWork( object sender, DoWorkEventArgs e)
    {
      // DoWork runs on a worker thread, and the result passes to RunWorkerCompleted through
      // e.Result.
      EventHandler< LoadCompletedEventArgs> setResult = ( loader, args) => {
        e.Result = args.LoadResults;
      };

      loader.LoadCompleted += setResult;
      // Lets the inner loader poll the worker's cancellation flag between sections.
      loader.TellsMeWhetherToCancel = () => sectionLoadingBackgroundWorker.CancellationPending;
      try {
        loader.Load( currentAsup, currentFilterOptions);
      }
      finally {
        // Unsubscribing keeps repeated loads from stacking handlers on the shared loader.
        loader.LoadCompleted -= setResult;
      }
    }

    private void SectionLoadingBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      OnProgressReport( e.UserState as ProgressReportedEventArgs);
    }

    private void SectionLoadingBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // If DoWork threw, e.Result is not read, since reading it rethrows that exception; the
      // result is then null, as it is when no completion was reported.
      var searchResults = null == e.Error ? e.Result as AsupSearchResults : null;
      
      OnCompletionReport( new LoadCompletedEventArgs( "Load complete.", searchResults));
    }

    protected virtual void OnProgressReport( ProgressReportedEventArgs e )
    {
      if ( null != ProgressReported )
      {
        ProgressReported( this, e );
      }
    }

    protected virtual void OnCompletionReport( LoadCompletedEventArgs e )
    {
      if ( null != LoadCompleted )
      {
        LoadCompleted( this, e );
      }
    }

  }
}
