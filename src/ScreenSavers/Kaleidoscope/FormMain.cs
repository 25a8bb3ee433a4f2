/*
 * Sets up the kaleidoscope form: on load it fills the view's texture manager from a source picked
 * by the preset, then hooks key and mouse input to the view. FromOptions copies the "Kaleidoscope"
 * options into that same preset, and OnLoad reads the preset to choose the source, so options must
 * be applied before the form loads for the choice to count. Textures come from the preset's custom
 * folders or from the built-in K02 set, with the built-in K01 set as a fallback whenever the
 * texture manager is still empty. In full screen any key or click closes the form; otherwise a
 * click moves to the next texture.
 */
namespace MELSALIO.ScreenSavers.Kaleidoscope
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using MELSALIO.Classes;
    using MELSALIO.Classes.OpenGL.Utility;
    using MELSALIO.ScreenSavers.Forms;
    using MELSALIO.ScreenSavers.Kaleidoscope.Views;
    using MELSALIO.ScreenSavers.Properties;

    public partial class FormMain : BaseForm
    {
        //----------------------------------------
        //
        public FormMain()
        {
            this.InitializeComponent();

            view.DoubleSurfaces = true;
        }

        //----------------------------------------
        //
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.BackColor = Color.Black;

            // Insets the view by one pixel on every side; for the 776x480 designer size this gives
            // 774x478 at (1,1), and anchoring to all four edges keeps that one-pixel margin when
            // the form is resized.
            view.Bounds = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
            view.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // c_nSet2 loads the built-in K02 set, not a folder on disk.
            if (view.Preset.ImagesSet == Classes.ColorSettings.c_nCustomImages) {
                // Folder loading can add nothing, for example with an empty path list or folders
                // holding no matching files, in which case the fallback below takes over.
                this.CreateTexturesFromFolders();
            }
            else if (view.Preset.ImagesSet == Classes.ColorSettings.c_nSet2) {
                this.CreateTexturesFromIcons();
            }

            // Runs after either branch, and also when ImagesSet matches neither constant, so any
            // preset that left the manager empty gets the K01 images.
            if (view.TextureManager.Count < 1) {
                this.CreateTexturesFromImages();
            }

            // Handlers are attached only after the textures exist, because the mouse handler takes
            // the texture count as its modulus.
            view.KeyDown += new KeyEventHandler(this.viewKaleidoscope1_KeyDown);
            view.MouseDown += new MouseEventHandler(this.viewKaleidoscope1_MouseDown);
            view.Focus();
        }

        //----------------------------------------
        //
        public override bool FromOptions(Options oOptions)
        {
            // Any exception while reading the section or applying it is swallowed, leaving the
            // preset as far as it got, and the method reports success either way.
            try
            {
                Options oKaleidoscope = oOptions.GetOptions("Kaleidoscope");
                view.Preset.FromOptions(oKaleidoscope);
            }
            catch { }

            return true;
        }

        //----------------------------------------
        //
        private void viewKaleidoscope1_MouseDown(object sender, MouseEventArgs e)
        {
            // Return straight after Close so the texture index is not touched on a closing form.
            if (this.FullScreen) { this.Close(); return; }

            // Wraps the index around the loaded textures; with 12 textures and index 11, (11 + 1)
            // % 12 gives 0.
            view.CurrentTextureNext = (view.CurrentTextureNext + 1) % view.TextureManager.Count;
        }

        //----------------------------------------
        //
        private void viewKaleidoscope1_KeyDown(object sender, KeyEventArgs e)
        {
            // Outside full screen, key presses are ignored here.
            if (this.FullScreen) {
                this.Close();
            }
        }

        //----------------------------------------
        //
        private void CreateTexturesFromFolders()
        {
            try
            {
                // PathsImages holds folder paths separated by semicolons; null or empty means no
                // folder is scanned.
                string szImages = view.Preset.PathsImages;
                if (string.IsNullOrEmpty(szImages)) { return; }

                string[] alImages = szImages.Split(new char[] { ';' });
                if (alImages == null || alImages.Length < 1) { return; }

                List<string> alFiles = new List<string>();
                for (int i = 0; i < alImages.Length; i++)
                {
                    // Each folder has its own try, so a missing or unreadable folder is skipped
                    // without losing files already found in the others.
                    try
                    {
                        // Files are gathered folder by folder in this extension order, and that
                        // order decides which ones survive the cap below.
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.png"));
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.gif"));
                        // A three-letter pattern also matches longer extensions on Windows, so
                        // "*.tif" keeps only .tif here and "*.tiff" lists the rest.
                        alFiles.AddRange(System.Array.FindAll(System.IO.Directory.GetFiles(alImages[i], "*.tif"), sFile => sFile.EndsWith(".tif", StringComparison.OrdinalIgnoreCase)));
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.tiff"));
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.bmp"));
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.jpg"));
                        alFiles.AddRange(System.IO.Directory.GetFiles(alImages[i], "*.jpeg"));
                    }
                    catch { }
                }

                // Stops once the manager holds 50 textures, counting any already in it; with 80
                // files found and none loaded before, only the first 50 in listing order are
                // added.
                for (int i = 0; i < alFiles.Count && (view.TextureManager.Count < 50); i++) {
                    view.TextureManager.Add(alFiles[i], false);
                }
            }
            catch { }
        }

        //----------------------------------------
        //
        private void CreateTexturesFromImages()
        {
            // One try covers every Add, so if one throws, the rest are skipped while the ones
            // already added stay.
            try
            {
                TextureManager textureManager = view.TextureManager;

                textureManager.Add(Properties.Resources.K01_01, false);
                textureManager.Add(Properties.Resources.K01_02, false);
                textureManager.Add(Properties.Resources.K01_03, false);
                textureManager.Add(Properties.Resources.K01_04, false);
                textureManager.Add(Properties.Resources.K01_05, false);
                textureManager.Add(Properties.Resources.K01_06, false);
                textureManager.Add(Properties.Resources.K01_07, false);
                textureManager.Add(Properties.Resources.K01_08, false);
                textureManager.Add(Properties.Resources.K01_09, false);
                textureManager.Add(Properties.Resources.K01_10, false);
                textureManager.Add(Properties.Resources.K01_11, false);
                textureManager.Add(Properties.Resources.K01_12, false);
                textureManager.Add(Properties.Resources.K01_13, false);
                textureManager.Add(Properties.Resources.K01_14, false);
                textureManager.Add(Properties.Resources.K01_15, false);
                textureManager.Add(Properties.Resources.K01_16, false);
                textureManager.Add(Properties.Resources.K01_17, false);
                textureManager.Add(Properties.Resources.K01_18, false);
                textureManager.Add(Properties.Resources.K01_19, false);
                textureManager.Add(Properties.Resources.K01_20, false);
                textureManager.Add(Properties.Resources.K01_21, false);
                textureManager.Add(Properties.Resources.K01_22, false);
                textureManager.Add(Properties.Resources.K01_23, false);
                textureManager.Add(Properties.Resources.K01_24, false);
                textureManager.Add(Properties.Resources.K01_25, false);
                textureManager.Add(Properties.Resources.K01_26, false);
                textureManager.Add(Properties.Resources.K01_27, false);
                textureManager.Add(Properties.Resources.K01_28, false);
                textureManager.Add(Properties.Resources.K01_29, false);
            }
            catch { }
        }

        //----------------------------------------
        //
        private void CreateTexturesFromIcons()
        {
            // As with the K01 set, one failing Add stops the remaining ones but keeps those
            // already added.
            try
            {
                TextureManager textureManager = view.TextureManager;

                textureManager.Add(Properties.Resources.K02_01, false);
                textureManager.Add(Properties.Resources.K02_02, false);
                textureManager.Add(Properties.Resources.K02_03, false);
                textureManager.Add(Properties.Resources.K02_04, false);
                textureManager.Add(Properties.Resources.K02_05, false);
                textureManager.Add(Properties.Resources.K02_06, false);
                textureManager.Add(Properties.Resources.K02_07, false);
                textureManager.Add(Properties.Resources.K02_08, false);
                textureManager.Add(Properties.Resources.K02_09, false);
                textureManager.Add(Properties.Resources.K02_10, false);
                textureManager.Add(Properties.Resources.K02_11, false);
                textureManager.Add(Properties.Resources.K02_12, false);
            }
            catch { }
        }
    }
}
