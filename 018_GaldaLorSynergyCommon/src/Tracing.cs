/*
 * Appends tab-separated trace lines to SynergyTrace.out in the settings data directory through one
 * lazily created shared instance. The constructor resolves the file path and moves a trace file
 * left in the old data directory into the new one. Whether Trace writes depends on DoTrace or the
 * trace command-line flag, and that is checked on every call. Writes and ClearLog share the objLog
 * lock, so within the process they never overlap.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Common
{
	public class Tracing
	{
		public enum TraceLevel
		{
			NONE,
			ALL,
			// Topics that metrics messages are traced under; written whenever tracing is on.
			Info,
			Verbose
		};

		static readonly object objLog = new object();
		static readonly object objLock = new object();
		static Tracing instance = null;

		string fileName;

		bool doTrace = false;
		
		[DefaultValue(false)]
		public bool DoTrace
		{
			get
			{
				return this.doTrace;
			}
			set
			{
				this.doTrace = value;
			}
		}

		/// <summary>
		/// Only two outcomes: NONE when DoTrace is false and the command line lacks the trace flag,
		/// otherwise ALL.
		/// </summary>
		public TraceLevel GetTraceLevel()
		{
			TraceLevel tl;
			if (!this.DoTrace && !BootCommon.HasCommandLineArg(BootCommon.TraceFlag)) 
			{
				tl = TraceLevel.NONE;
			}
			else
			{
				tl = TraceLevel.ALL;
			}

			return tl;
		}

		public static Tracing Instance
		{
			get
			{
				Tracing result;

				lock ( objLock )
				{
					if ( instance == null )
					{
						instance = new Tracing();
					}
					result = instance;
				}

				return result;
			}
		}

		private Tracing()
		{
			InitializeTraceFile();
		}

		public string FileName
		{
			get
			{
				return this.fileName;
			}
		}

		void InitializeTraceFile()
		{
			SynergySettings settings = SynergySettings.Instance;
			this.fileName = Path.Combine( settings.DataDirectory , "SynergyTrace.out" );
			
			// 4.1+ moved trace file from old directory to new directory, so we need to move it if it exists 

			if ( ! File.Exists( this.FileName ) )
			{
				string oldDataDirectory = Path.Combine( settings.OldDataDirectory , "SynergyTrace.out" );
				
				// Copies, then deletes the old file only when the copy produced the new one; any
				// failure is ignored and leaves the old file in place.
				if ( File.Exists( oldDataDirectory ) )
				{
					try
					{
						File.Copy( oldDataDirectory , this.FileName );
						if ( File.Exists( this.FileName ) )
						{
							File.Delete( oldDataDirectory );
						}
					}
					catch { }
				}
			}
		}

		// Clears the trace log file
		public bool ClearLog()
		{
			// File.Delete does not throw for a missing file, so clearing an absent log still
			// returns true; a failure such as a locked file returns false.
			bool result = false;

			lock ( objLog )
			{
				try
				{
					File.Delete( this.fileName );
					result = true;
				}
				catch { }
			}

			return result;
		}

		/// <summary>
		/// At level ALL every topic passes; at NONE only a topic of NONE matches, so such a call is
		/// written even while tracing is off.
		/// </summary>
		bool IsTracing( TraceLevel topic )
		{
			return ( TraceLevel.ALL.Equals( GetTraceLevel() ) ? true : new TraceLevel[] { GetTraceLevel() }.Contains( topic ) );
		}

		public bool Trace( string data , string source , TraceLevel topic = TraceLevel.ALL )
		{
			// Produces "source data", although the parameter list puts data first.
			return Trace ( string.Format ( "{0} {1}" , source , data ) , topic );
		}

		public bool Trace ( string data = null , TraceLevel topic = TraceLevel.ALL )
		{
			bool result = false;

			if ( IsTracing( topic ) )
			{
				lock ( objLog )
				{
					try
					{
						// FileShare.Read lets other readers open the file while a line is
						// appended.
						using ( FileStream fs = new FileStream( this.fileName, FileMode.Append, FileAccess.Write, FileShare.Read ) )
						if ( fs != null )
						{
							StreamWriter s = new StreamWriter( fs );
							if ( s != null )
							{
								object[] args = new object [] { '\t', TimeUtil.GetUnixTime(), topic, data };

								// A line is Unix seconds, topic and data separated by tabs, e.g.
								// 1234, Info and started.
								string line = string.Format( "{1}{0}{2}{0}{3}", args );
								
								s.WriteLine( line );
								s.Close();

								result = true;
							}
						}
					}
					catch { }
				}
			}
			else
			{
				// A skipped trace counts as success, so false means only that the write failed.
				result = true;
			}

			return result;
		}
	}
}
