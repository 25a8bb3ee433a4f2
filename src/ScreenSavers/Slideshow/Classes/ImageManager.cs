/*
 * Collects image file paths and loads them on a lowest-priority background thread, keeping at most
 * MaxLoadedImages decoded ImageFile objects in a list that the view consumes and refills. The
 * thread starts in the constructor. Every 10 ms it takes one pending path under lock(this), loads
 * it outside the lock, and adds the result under the lock again. Both lists are shared between
 * that thread and callers, which is why the mutating methods lock on the instance; Stop ends the
 * loop.
 */
using System;
using System.Drawing;
using System.Threading;
using System.IO;
using MELSALIO.Classes;
using System.Collections.Generic;

namespace MELSALIO.ScreenSavers.Slideshow.Classes
{
	/// <summary>
	/// Collects image paths and loads the images in the background.
	/// </summary>
	public class ImageManager
	{
		//
		//=====[ members ]===========================================
		//
		private		string					m_sPaths		= "";
		private		Size					m_oMaxImageSize = new Size(800,600);
		private		Size					m_oMaxThumbSize = new Size(160,110);

		private		List<ImageFile>		m_arImages		= new List<ImageFile>();
		private		List<string>		m_arPaths		= new List<string>();
		/// <summary>
		/// Loading pauses while this many images are held, and removing images lets the thread
		/// resume.
		/// </summary>
		private		int						m_nMaxLoadedImages = 25;

		/// <summary>
		/// Created as a foreground thread, so its loop runs until Stop clears m_bProcess.
		/// </summary>
		private		Thread					m_oThread		= new Thread(new ParameterizedThreadStart(DelayedLoading));
		private		bool					m_bProcess		= true;


		//
		//=====[ constructor/destructors ]============================
		//
		public ImageManager()
		{
			m_oThread.Priority	= ThreadPriority.Lowest;
			m_oThread.Start(this);
		}

		//
		//=====[ properties ]==========================================
		//
		public int MaxLoadedImages
		{
			get
			{
				return m_nMaxLoadedImages;
			}
			set
			{
				m_nMaxLoadedImages	= value;
			}
		}

		
		public Size MaxImageSize
		{
			get
			{
				return m_oMaxImageSize;
			}
			set
			{
				m_oMaxImageSize	= value;
			}
		}
		
		public Size MaxThumbSize
		{
			get
			{
				return m_oMaxThumbSize;
			}
			set
			{
				m_oMaxThumbSize	= value;
			}
		}

		public int ImagesCount
		{
			get
			{
				return m_arImages.Count;
			}
		}

		public ImageFile this[int nIndex]
		{
			get
			{
				if (nIndex < 0 || nIndex >= m_arImages.Count)
				{
					return null;
				}
				return m_arImages[nIndex];
			}
		}

		public string Paths
		{
			get
			{
				return m_sPaths;
			}
		}

		public int PathsCount
		{
			get
			{
				return m_arPaths.Count;
			}
		}

		//
		//=====[ methods ]=============================================
		//
		public int AddFromFolder(string sPath)
		{
			if (m_sPaths.Length > 0)
			{
				m_sPaths	+= ";";
			}
			m_sPaths		+= sPath;

			lock(this)
			{	
				// Several folders may be passed at once, separated by ';'; a folder that cannot be
				// read is skipped by the catch, and the others are still scanned.
				string[] arrPath	= sPath.Split(';');
				if (arrPath != null)
				{
					for (int j=0; j < arrPath.Length; ++j)
					{
						try
						{
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.png"));
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.gif"));
							// A three-letter pattern also matches longer extensions on Windows, so
							// "*.tif" keeps only .tif here and "*.tiff" lists the rest.
							m_arPaths.AddRange(Array.FindAll(Directory.GetFiles(arrPath[j], "*.tif"), s => s.EndsWith(".tif", StringComparison.OrdinalIgnoreCase)));
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.tiff"));
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.bmp"));
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.jpg"));
							m_arPaths.AddRange(Directory.GetFiles(arrPath[j], "*.jpeg"));
						}
						catch
						{
						}
					}
				}
			}

			// Returns the total count of paths still waiting, including ones added by earlier
			// calls, not just those found now.
			return m_arPaths.Count;
		}

		public void AddFile(string sPath)
		{
			lock(this)
			{	
				try
				{
					m_arPaths.Add(sPath);
				}
				catch
				{
				}
			}
		}

		public void AddImage(ImageFile oImage)
		{
			lock (this)
			{
				m_arImages.Add(oImage);
			}
		}

		public void RemoveAt(int nIndex)
		{
			lock (this)
			{
				if (nIndex < 0 || nIndex >= m_arImages.Count)
				{
					return;
				}
				m_arImages.RemoveAt(nIndex);
			}
		}

		public void RemoveRange(int nIndex, int nCount)
		{
			lock (this)
			{
				m_arImages.RemoveRange(nIndex, nCount);
			}
		}

		public void Stop()
		{
			lock (this)
			{
				try
				{
					// Clearing the paths as well leaves the loop nothing to load even if it is
					// between checks of m_bProcess.
					m_bProcess	= false;
					m_arPaths.Clear();
				}
				catch
				{
				}
			}
		}

		public string GetPathAt(int nIndex)
		{
			// Unlike the indexer, this has no range check and no lock, so an out-of-range index
			// throws.
			return m_arPaths[nIndex];
		}

		private void LoadImage(string sPath)
		{
			try
			{
				ImageFile oImageFile	= new ImageFile(sPath);

				// Uses the size limits current at load time, so changing MaxImageSize or
				// MaxThumbSize affects only images loaded afterwards.
				if (!oImageFile.Load(m_oMaxImageSize, m_oMaxThumbSize))
				{
					return;
				}

				lock (this)
				{
					m_arImages.Add(oImageFile);
				}
			}
			catch
			{
			}
		}

		private void LoadImages()
		{
			while (m_bProcess)
			{
				string sPath	= null;
				lock (this)
				{
					if (m_arPaths.Count > 0 && m_arImages.Count < m_nMaxLoadedImages)
					{
						// Paths are taken from the end of the list, so the files added last load
						// first.
						sPath	= m_arPaths[m_arPaths.Count-1];
						m_arPaths.RemoveAt(m_arPaths.Count-1);
					}
				}
				if (sPath != null)
				{
					LoadImage(sPath);
				}
				System.Threading.Thread.Sleep(10);
			}
		}

		private static void DelayedLoading(object oParam)
		{
			try
			{
				ImageManager oSelf = (ImageManager)oParam;
				oSelf.LoadImages();
			}
			catch
			{
			}
		}
	}
}
