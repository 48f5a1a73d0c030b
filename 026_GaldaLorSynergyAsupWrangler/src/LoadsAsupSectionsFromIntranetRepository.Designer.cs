using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  /// <summary>
  /// Load an AutoSupport's sections from the Intranet AutoSupport Repository.
  /// </summary>
  /// <remarks>
  /// <para>
  /// We use a JsonObject to deserialize the loaded asup structure.
  /// </para>
  /// <para>
  /// The result is a large JSON structure. The core of it consists of a list of
  /// sections. Each section has a name, e.g., "ASUP/AGGR-STATUS". Under "ASUP" are
  /// nested one level of hierarchy per nested named section. The section names can
  /// contain forward slashes ("/") but are relative (never start with a forward
  /// slash).
  /// </para>
  /// </remarks>
  public partial class LoadsAsupSectionsFromIntranetRepository : Component, ILoadAsupSections, IWantToKnowWhetherToCancel, IPopulateJsonObject {
    private IContainer components;

    /// <summary>
    /// We use a dictionary of sections so we don't need to re-fetch data that's
    /// already been fetched.
    /// </summary>
    private Dictionary< string, string > asupSectionContent;

    private string asupFetchURL;

    /// <summary>
    /// Initializes a new instance of the LoadsAsupSectionsFromIntranetRepository
    /// class.
    /// </summary>
    public LoadsAsupSectionsFromIntranetRepository( ) {
      CancellationPending = false;
      StringDownloader = new BasicCachingStringDownloader( );
      asupSectionContent = new Dictionary<string, string>( );
    }

    /// <summary>
    /// Initializes a new instance of the LoadsAsupSectionsFromIntranetRepository
    /// class.
    /// </summary>
    public LoadsAsupSectionsFromIntranetRepository( IContainer container ): this( )
    {
      container.Add( this );
    }

    /// <summary>
    /// Signals whether a 'cancel load' request was received for this data source.
    /// </summary>
    public bool CancellationPending { get; private set; }

    /// <summary>
    /// Notifies system that the load should be cancelled.
    /// </summary>
    public void Cancel( ) { CancellationPending = true; }

    /// <summary>
    /// Signals this instance that it should dispose of any resources it created.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if ( disposing && ( components != null ) ) {
        components.Dispose( );
      }
      base.Dispose( disposing );
    }
  }
}
