/*
 * Downloads the configured ASUP sections for one search-result row and, if it has one, its partner
 * row, and merges what is loaded into the search-results DataSet that owns each row. One section
 * loader is built per call. It shares this object's string downloader and cancel callback, and it
 * passes its progress messages to the optional Messenger. A completion handler is attached only
 * while each Load runs, so each load imports only into its own row's DataSet.
 */
using System;
using System.Collections.Generic;

using GaldaLor.Synergy.Asup.Fetch;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class DownloadsAsupSectionsRequiredForParsing : WantsToKnowWhetherToCancel, IHaveASettableMessenger
	{

		public DownloadsAsupSectionsRequiredForParsing() {
			StringDownloader = new BasicCachingStringDownloader();
			RequiredSections = KnowsWhichAsupSectionsWeNeedForParsing.DefaultRequiredSections;
		}


		public IDownloadStrings StringDownloader { get; set; }
		public Action<string> Messenger { get; set; }
		public IEnumerable<string> RequiredSections { get; set; }


		public void DownloadRequiredSectionsForAsupAndItsMatch( AsupSearchResults.FoundAsupRow asup ) {

			// Both loads use this one loader, so they share its downloader and its progress
			// subscription.
			var sectionLoader = MakeSectionLoader();
			DownloadSectionsForOneAsup( sectionLoader, asup );

			if ( asup.PartnerAsup != null )
				DownloadSectionsForOneAsup( sectionLoader, asup.PartnerAsup );
		}

		private void DownloadSectionsForOneAsup( LoadsAsupSectionsFromIntranetRepository sectionLoader, 
			AsupSearchResults.FoundAsupRow asup ) {

			var dataSet = asup.Table.DataSet as AsupSearchResults;
			EventHandler<LoadCompletedEventArgs> onLoadCompleted = ( sender, args ) => {
				dataSet.ImportOtherResultsWithoutDuplication( args.LoadResults );
			};

			sectionLoader.LoadCompleted += onLoadCompleted;
			try {
				sectionLoader.Load( asup, MakeFilterOptions() );
			} finally {
				// The loader is reused for the partner, so the handler must be removed here. If it
				// stayed attached, the partner's load would fire it as well and import a second
				// time through the first row's DataSet.
				sectionLoader.LoadCompleted -= onLoadCompleted;
			}
		}

		/// <summary>
		/// RequiredSections is read each time this runs, so a value set after construction still
		/// takes effect.
		/// </summary>
		private AsupSectionFilterOptions MakeFilterOptions() {
			return new AsupSectionFilterOptions {
				SkipOptions = SectionSkipOptions.SkipAllButSpecified,
				SpecifiedSections = RequiredSections
			};
		}

		private LoadsAsupSectionsFromIntranetRepository MakeSectionLoader() {

			var sectionLoader = new LoadsAsupSectionsFromIntranetRepository {
				StringDownloader = StringDownloader,
				TellsMeWhetherToCancel = TellsMeWhetherToCancel
			};
			// Messages pass through SendMessage, so they are dropped when no Messenger is set.
			sectionLoader.ProgressReported += ( sender, args ) => SendMessage( args.Message );

			return sectionLoader;
		}

		private void SendMessage( string message ) {
			if ( Messenger != null )
				Messenger( message );
		}

	}
}
