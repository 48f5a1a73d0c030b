/*
 * Validates the pair of file selections: a ProviderChanged from either child control runs
 * CheckProviders, which resets the error icons, flags each failing child, checks the non-null
 * providers against each other when the first child is OK, stores the verdict in OK and then
 * raises ProvidersChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class AsupSelectFoldersControl
  {
    /// <summary>
    /// Main constructor.
    /// </summary>
    public AsupSelectFoldersControl()
    {
      InitializeComponent();

      // Stays false until the first CheckProviders run, which only happens once a child reports a
      // provider change.
      OK = false;
    }

    /// <summary>
    /// True when and only when we have verified that Provider1 and Provider2 are
    /// compatible.
    /// </summary>
    public bool OK { get; private set; }

    public IEnumerable<ProvidesAsupSectionContent> Providers
    {
      get
      {
        // Null providers are dropped, so an unset file simply gives a shorter sequence.
        var providers = new ProvidesAsupSectionContent[] {FileControl1.Provider, FileControl2.Provider};

        return providers.Where( p => null != p);
      }
    }

    void CheckProviders( )
    {
      // Clearing first means icons from the previous pass never linger.
      errorProvider.Clear( );
      OK = true;

      if (! FileControl1.OK)
      {
        errorProvider.SetError( FileControl1.TextBoxControl, FileControl1.Message);
      }

      if (! FileControl2.OK)
      {
        errorProvider.SetError( FileControl2.TextBoxControl, FileControl2.Message);
      }

      if (FileControl1.OK)
      {
        var matching = new EnsuresSelectedAsupsIncludePartnersAndMatch( Providers);

        OK = matching.MatchOK;

        if (! matching.FirstOK)
        {
          errorProvider.SetError( FileControl1.TextBoxControl, matching.FirstMessage );
        }

        if (!matching.SecondOK)
        {
          errorProvider.SetError(FileControl2.TextBoxControl, matching.SecondMessage);
        }
      }
      else
      {
        OK = false;
      }

      OnProvidersChanged( );
    }

    protected void OnProvidersChanged( )
    {
      if ( null != ProvidersChanged)
      {
        ProvidersChanged( this, new EventArgs( ));
      }
    }

    void FileControlN_ProviderChanged(object sender, EventArgs e)
    {
      CheckProviders();
    }
  }
}
