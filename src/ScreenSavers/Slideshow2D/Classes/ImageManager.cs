using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Drawing;


namespace MELSALIO.ScreenSavers.Slideshow2D.Classes
{
	/// <summary>
	/// Images manager
	/// </summary>
	public class ImageManager
	{
		/// <summary>
		/// Gets and sets maximum loaded images
		/// </summary>
		public int MaxLoadedImages
		{
			get
			{
				return m_nMaxLoadedImages;
			}
			set
			{
				m_nMaxLoadedImages = value;
			}
		}

		/// <summary>
		/// Gets and sets maximum image size
		/// </summary>
		public Size MaxImageSize
		{
			get
			{
				return m_oMaxImageSize;
			}
			set
			{
				m_oMaxImageSize = value;
			}
		}

		/// <summary>
		/// Gets and sets maximum thumb size
		/// </summary>
		public Size MaxThumbSize
		{
			get
			{
				return m_oMaxThumbSize;
			}
			set
			{
				m_oMaxThumbSize = value;
			}
		}

		/// <summary>
		/// Gets loaded images count
		/// </summary>
		public int ImagesCount
		{
			get
			{
				return m_arImages.Count;
			}
		}


		/// <summary>
		/// Gets safe loaded image at index
		/// </summary>
		public ImageFile this[int nIndex]
		{
			get
			{
				// Out-of-range indexes give null instead of throwing.
				if (nIndex < 0 || nIndex >= m_arImages.Count)
					return null;

				return m_arImages[nIndex];
			}
		}


		/// <summary>
		/// Gets images path
		/// </summary>
		public string Path
		{
			get
			{
				return m_sPath;
			}
		}


		/// <summary>
		/// Gets unloaded paths count
		/// </summary>
		public int PathsCount
		{
			get
			{
				return m_arPaths.Count;
			}
		}


		private string							m_sPath = "";					// path
		private Size							m_oMaxImageSize = new Size( 800, 600 );
												// maximum image size
		private Size							m_oMaxThumbSize = new Size( 160, 110 );
												// maximum thumb size
		private List< ImageFile >				m_arImages = new List< ImageFile >();
												// loaded images
		private List< string >					m_arPaths = new List< string >();
												// unloaded paths
		private int								m_nMaxLoadedImages = 25;		// maximum number of loaded images
		private Thread							m_oThread = new Thread( DelayedLoading );
												// images loading thread
		private bool							m_bProcess = true;				// process flag

		/// <summary>
		/// Constructor
		/// </summary>
		public ImageManager()
		{
			// work
			m_oThread.Priority = ThreadPriority.Lowest;
			// The loader runs from construction on, at lowest priority, with this instance passed
			// to DelayedLoading.
			m_oThread.Start( this );
		}


		/// <summary>
		/// Adds new image paths from folder, returns paths count
		/// </summary>
		public int AddFromFolder( string sPath )
		{
			m_sPath = sPath;

			lock( this )
			{
		    // A missing or unreadable folder is ignored; paths from patterns listed before the
		    // failure stay queued.
		    try
		    {
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.png" ) );
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.gif" ) );
					// A three-letter pattern also matches longer extensions on Windows, so "*.tif"
					// keeps only .tif here and "*.tiff" lists the rest.
					m_arPaths.AddRange( Array.FindAll( Directory.GetFiles( sPath, @"*.tif" ), s => s.EndsWith( ".tif", StringComparison.OrdinalIgnoreCase ) ) );
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.tiff" ) );
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.bmp" ) );
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.jpg" ) );
					m_arPaths.AddRange( Directory.GetFiles( sPath, @"*.jpeg" ) );
		    }
		    catch { }
			}

			// The count covers every queued path, including those from earlier calls, less those
			// the loader has already taken.
			return m_arPaths.Count;
		}


		/// <summary>
		/// Add file
		/// </summary>
		public void AddFile( string sPath )
		{
			lock( this )
			{
		    try
		    {
					m_arPaths.Add( sPath );
		    }
		    catch { }
			}
		}


		/// <summary>
		/// Adds new preloaded image
		/// </summary>
		public void AddImage( ImageFile oImage )
		{
			// Added directly, so the load limit does not apply, but the image still counts toward
			// it.
			lock( this )
			{
				m_arImages.Add( oImage );
			}
		}


		/// <summary>
		/// Removes at index
		/// </summary>
		public void RemoveAt( int nIndex ) 
		{
			lock( this )
			{
				if ( nIndex < 0 || nIndex >= m_arImages.Count )
					return;

				m_arImages.RemoveAt( nIndex );
			}
		}


		/// <summary>
		/// Removes range
		/// </summary>
		public void RemoveRange( int nIndex, int nCount )
		{
			// Unlike RemoveAt, this has no bounds check; bad arguments reach List.RemoveRange,
			// which throws.
			lock( this )
			{
				m_arImages.RemoveRange( nIndex, nCount );
			}
		}


	  /// <summary>
	  /// Stops manager
	  /// </summary>
	  public void Stop()
	  {
	  	lock( this )
	  	{
	    try
	    {
	    	m_bProcess = false;
	  		m_arPaths.Clear();
	    }
	    catch { }
	  	}
	  }


		/// <summary>
		/// Gets loading path at
		/// </summary>
		public string GetPathAt( int nIndex )
		{
			return m_arPaths[ nIndex ];
		}


		/// <summary>
		/// Loads image
		/// </summary>
		private void LoadImage( string sPath )
		{
			try
			{
				ImageFile oFile = new ImageFile( sPath );

				// A path that fails to load is dropped, not queued again.
				if ( !oFile.Load( m_oMaxImageSize, m_oMaxThumbSize ) )
					return;
				
				lock( this )
				{
					m_arImages.Add( oFile );
				}
			}
			catch { }
		}


		/// <summary>
		/// Loads images
		/// </summary>
		private void LoadImages()
		{
			// Runs until Stop clears the flag. No more images load once MaxLoadedImages is
			// reached; removing images lets loading resume.
			while ( m_bProcess )
			{
				// check for images
				string sPath = null;
				lock( this )
				{
					if ( m_arPaths.Count > 0 &&
						 m_arImages.Count < m_nMaxLoadedImages )
					{
						// Paths are taken from the end, so the most recently queued path loads first
						// and no list entries shift.
						sPath = m_arPaths[ m_arPaths.Count - 1 ];
						m_arPaths.RemoveAt( m_arPaths.Count - 1 );
					}
				}

				if ( sPath != null )
					LoadImage( sPath );

				Thread.Sleep( 10 );
			}
		}


		// delayed loading
		private static void DelayedLoading( object oParam )
		{
			// Any exception ends the loader thread quietly instead of reaching the process.
			try
			{
				ImageManager oManager = (ImageManager)oParam;
				oManager.LoadImages();
			}
			catch { }
		}
	}
}
