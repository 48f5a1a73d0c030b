using System.ComponentModel;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  /// <summary>
  /// Load an ASUP in a background thread.
  /// </summary>
  public partial class LoadsAsupSectionsFromIntranetRepositoryInBackground : Component, ILoadAsupSections
  {
    /// <summary>
    /// Initializes a new instance of the LoadsAsupSectionsFromIntranetRepositoryInBackground class.
    /// </summary>
    public LoadsAsupSectionsFromIntranetRepositoryInBackground( )
    {
      InitializeComponent( );
    }

    /// <summary>
    /// Initializes a new instance of the LoadsAsupSectionsFromIntranetRepositoryInBackground class.
    /// </summary>
    public LoadsAsupSectionsFromIntranetRepositoryInBackground( IContainer container ): this( )
    {
      container.Add( this );
    }

    private System.ComponentModel.BackgroundWorker sectionLoadingBackgroundWorker;

    private IContainer components;

    private LoadsAsupSectionsFromIntranetRepository loader;

    /// <summary>
    /// Signals this instance that it should dispose of any resources it created.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose( );
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.loader = new LoadsAsupSectionsFromIntranetRepository();
      this.loader.ProgressReported += ( loader, args) => {
        // Forward the notification.
        this.sectionLoadingBackgroundWorker.ReportProgress( 1, args);
      };

      this.sectionLoadingBackgroundWorker = new System.ComponentModel.BackgroundWorker();
      
      // 
      // sectionLoadingBackgroundWorker
      // 
      this.sectionLoadingBackgroundWorker.WorkerReportsProgress = true;
      this.sectionLoadingBackgroundWorker.WorkerSupportsCancellation = true;
      this.sectionLoadingBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SectionLoadingBackgroundWorker_DoWork);
      this.sectionLoadingBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.SectionLoadingBackgroundWorker_RunWorkerCompleted);
      this.sectionLoadingBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.SectionLoadingBackgroundWorker_ProgressChanged);
    }

    /// <summary>
    /// Notifies system that the load should be cancelled.
    /// </summary>
    public void Cancel( ) {
      sectionLoadingBackgroundWorker.CancelAsync();
    }
    #endregion
  }
}
