using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Generators;

namespace Generators
{
    /// <summary>
    /// Contract for a pluggable fractal source. Draw receives the domain explicitly because one
    /// instance is shared by several render threads at once.
    /// </summary>
    public interface IGenerator
    {
        IGenerator CreateGenerator();
        string GetName();
        Bitmap Draw(Domain domain, int resx, int resy);
        Domain GetDomain();
        void SetDomain(Domain domain);
    }
}


namespace FractalGenerator
{
    /// <summary>
    /// Window that renders the generator's domain in horizontal bands and keeps a bounded history
    /// of finished images for Prev/Next browsing.
    /// </summary>
    public class FractalView : Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStrip tsMenu;
        private System.Windows.Forms.ToolStripButton tsbZoom;
        private System.Windows.Forms.PictureBox pbxImage;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbPrev;
        private ToolStripButton tsbNext;
        private StatusStrip statusBar;
        private ToolStripStatusLabel tsslDomain;
        private ToolStripStatusLabel tsslTime;
        private ToolStripStatusLabel tsslIndex;

        private Options options;
        private Generators.IGenerator generator;
        private Rectangle zoomArea;
        private Point zoomStart;
        private bool traceSel;
        private bool selecting;

        private List<Image> history;
        private int currentImage;


        #region Visual Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FractalView));
            this.tsMenu = new System.Windows.Forms.ToolStrip();
            this.tsbZoom = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbPrev = new System.Windows.Forms.ToolStripButton();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.pbxImage = new System.Windows.Forms.PictureBox();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.tsslDomain = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslIndex = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).BeginInit();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMenu
            // 
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZoom,
            this.tsbSave,
            this.tsbPrev,
            this.tsbNext});
            this.tsMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.Size = new System.Drawing.Size(284, 25);
            this.tsMenu.TabIndex = 1;
            this.tsMenu.Text = "toolStrip1";
            // 
            // tsbZoom
            // 
            this.tsbZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoom.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoom.Image")));
            this.tsbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoom.Name = "tsbZoom";
            this.tsbZoom.Size = new System.Drawing.Size(43, 22);
            this.tsbZoom.Text = "Zoom";
            this.tsbZoom.Click += new System.EventHandler(this.tsbZoom_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(35, 22);
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbPrev
            // 
            this.tsbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbPrev.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrev.Image")));
            this.tsbPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrev.Name = "tsbPrev";
            this.tsbPrev.Size = new System.Drawing.Size(34, 22);
            this.tsbPrev.Text = "Prev";
            this.tsbPrev.Click += new System.EventHandler(this.tsbPrev_Click);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(35, 22);
            this.tsbNext.Text = "Next";
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // pbxImage
            // 
            this.pbxImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxImage.Location = new System.Drawing.Point(0, 25);
            this.pbxImage.Name = "pbxImage";
            this.pbxImage.Size = new System.Drawing.Size(284, 217);
            this.pbxImage.TabIndex = 2;
            this.pbxImage.TabStop = false;
            this.pbxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxImage_MouseMove);
            this.pbxImage.Click += new System.EventHandler(this.pbxImage_Click);
            this.pbxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxImage_MouseDown);
            this.pbxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxImage_Paint);
            this.pbxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbxImage_MouseUp);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslDomain,
            this.tsslTime,
            this.tsslIndex});
            this.statusBar.Location = new System.Drawing.Point(0, 242);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(284, 22);
            this.statusBar.TabIndex = 3;
            this.statusBar.Text = "statusStrip1";
            // 
            // tsslDomain
            // 
            this.tsslDomain.Name = "tsslDomain";
            this.tsslDomain.Size = new System.Drawing.Size(118, 17);
            this.tsslDomain.Text = "toolStripStatusLabel1";
            // 
            // tsslTime
            // 
            this.tsslTime.Name = "tsslTime";
            this.tsslTime.Size = new System.Drawing.Size(118, 17);
            this.tsslTime.Text = "toolStripStatusLabel1";
            // 
            // tsslIndex
            // 
            this.tsslIndex.Name = "tsslIndex";
            this.tsslIndex.Size = new System.Drawing.Size(118, 15);
            this.tsslIndex.Text = "toolStripStatusLabel1";
            // 
            // FractalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.pbxImage);
            this.Controls.Add(this.tsMenu);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FractalView";
            this.Text = "FractalView";
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Creation

        // Design constructor
        public FractalView()
        {
            InitializeComponent();
        }

        // Real constructor
        public FractalView(string title, Generators.IGenerator generator, Options options)
        {
            this.options = options;
            this.generator = generator;
            traceSel = false;
            selecting = false;

            // The list's Capacity is the history bound: once Count reaches it, the oldest image is
            // removed before each add, so the list never grows past historySize.
            history = new List<Image>(options.historySize);
            // -1 means no image yet; OnLoad draws the first one, which sets this to 0.
            currentImage = -1;

            InitializeComponent();
            Text = title;

            // The strips are added so the picture box gets exactly xRes by yRes pixels, because
            // ComputeDomain maps mouse pixels straight onto those resolutions.
            ClientSize = new Size(options.xRes, options.yRes + statusBar.Height + tsMenu.Height);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            DrawFractal(generator.GetDomain());
        }

        private void pbxImage_MouseDown(object sender, MouseEventArgs e)
        {
            // ComputeDomain reads the generator's domain, which belongs to the newest image; a
            // browsed older image would map the selection onto the wrong domain.
            if (currentImage == history.Count - 1) // Allow the user to zoom in only if the current image is the last
            {
                zoomArea = new Rectangle(e.X, e.Y, 0, 0);
                zoomStart = e.Location;
                traceSel = true;
                selecting = true;
            }

        }

        private void pbxImage_MouseUp(object sender, MouseEventArgs e)
        {
            // A release at the press point is a click without a drag; hiding its zero-size
            // rectangle keeps Zoom from acting on it.
            if (selecting && e.X == zoomStart.X && e.Y == zoomStart.Y)
            {   // This happens if the user clicked on the picturebox without dragging the mouse and letting go
                traceSel = false; // Do not draw the rectangle
            }
            selecting = false;
        }

        private void pbxImage_Paint(object sender, PaintEventArgs e)
        {
            if (traceSel) // Should the user be able to see the rectangle?
            {
                e.Graphics.DrawRectangle(Pens.White, zoomArea);
            }
            if (selecting) // The panel that shows the domain under consideration should only appear if the user is selecting 
            { // Note that mouse up-event also goes through a render cycle
                Domain zoomDomain;

                zoomDomain = ComputeDomain();

                string text = zoomDomain.ToString();
                Font font = new Font(FontFamily.GenericMonospace, 12);
                SizeF size = e.Graphics.MeasureString(text, font);
                
                e.Graphics.FillRectangle(Brushes.DarkGray, new Rectangle(10, 10, (int)size.Width + 6, (int)size.Height + 6));
                e.Graphics.DrawString(text, font, Brushes.White, new PointF(13, 13));
                font.Dispose();
            }
        }

        private void pbxImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (selecting) // Is the user actively trying to zoom?
            {
                // Span from the press point to the mouse, normalised so width and height stay
                // non-negative whichever way the mouse is dragged.
                int left = Math.Min(zoomStart.X, e.X);
                int right = Math.Max(zoomStart.X, e.X);
                int top = Math.Min(zoomStart.Y, e.Y);
                int bottom = Math.Max(zoomStart.Y, e.Y);

                zoomArea = new Rectangle(left, top, right - left, bottom - top);
                pbxImage.Invalidate(); // Show the draw rectangle
            }
        }

        private void pbxImage_Click(object sender, EventArgs e)
        {

        }

        private void tsbZoom_Click(object sender, EventArgs e)
        {
            if (!traceSel) // If the user has not selected a region before pressing zoom nothing will happen
            {
                return;
            }

            DrawFractal(ComputeDomain()); // Just draw a new image according to the selected domain
        }

        private Domain ComputeDomain() // This function only exist to get rid of some redundant math in twho different methods
        {
            Domain domain = generator.GetDomain();
            Domain zoomDomain = new Domain();
            // The domain's X and Y are its top-left corner, e.g. width 4, xRes 800, zoomArea.X 200
            // gives an offset of 1.0.
            zoomDomain.X = domain.X + domain.Width / options.xRes * zoomArea.X;
            zoomDomain.Y = domain.Y - domain.Height / options.yRes * zoomArea.Y; // Negative since we want to go down and not up
            // The new width is the selected share of the old, e.g. xRes 800 and a 300 px selection
            // gives 3/8 of it. Max avoids dividing by zero.
            zoomDomain.Width = domain.Width / ((double)options.xRes / Math.Max(zoomArea.Width, 1));
            // The selection's own height is ignored.
            zoomDomain.Height = zoomDomain.Width * (domain.Height / domain.Width); // This is to preserve the domains aspect ratio

            return zoomDomain;
        }

        private void DrawFractal(Domain domain)
        {
            DateTime start;
            DateTime stop;
            int steps; // # pixel rows handled by each thread

            start = DateTime.Now;            

            generator.SetDomain(domain);
            Cursor.Current = Cursors.WaitCursor;

            RenderTask[] tasks;
            Thread[] threads;

            tasks = new RenderTask[options.nThreads];
            threads = new Thread[options.nThreads];

            // Pixel rows use integer division, e.g. yRes 600 with 7 threads gives 85 rows per band
            // and 90 for the last; each band covers the domain height of its own rows.
            double deltaheight = domain.Height / options.yRes;
            steps = options.yRes / options.nThreads;

            for (int i = 0; i < options.nThreads; i++) // Create and start a render task for each thread
            {
                Domain band = new Domain();

                // Depending on options.nThreads steps might not be an integer since yRes/nThreads, in this case we want the last thread to fill in the remaining pixels
                int rows = i < options.nThreads - 1 ? steps : options.yRes - steps * i; 

                band.X = domain.X;
                band.Y = domain.Y - steps * i * deltaheight;
                band.Width = domain.Width;
                band.Height = rows * deltaheight;

                // Each band is rendered at AA times the resolution on both axes.
                tasks[i] = new RenderTask(generator, band, options.xRes * options.AA, rows * options.AA);
                threads[i] = new System.Threading.Thread(new System.Threading.ThreadStart(tasks[i].DoWork));
                threads[i].Start();
            }

            for (int i = 0; i < options.nThreads; i++) // Wait for the threads to finish
            {
                // Output is assigned on the worker thread, so it may only be read after Join.
                threads[i].Join();
            }

            Bitmap image = new Bitmap(options.xRes * options.AA, options.yRes * options.AA); // Create bitmap that has all the rendered images pasted together
            Graphics graphicImage = Graphics.FromImage(image);
            for (int i = 0; i < options.nThreads; i++) // This does not have to be sequential!
            {
                // Bands are placed by steps, not by the previous band's height; only the last band
                // can be taller, so they still tile without gaps.
                graphicImage.DrawImage(tasks[i].Output, new Rectangle(0, steps * i * options.AA, options.xRes * options.AA, tasks[i].ResY));
                tasks[i].Output.Dispose(); // We do not need these anymore, release the memory!
            }
            graphicImage.Dispose();

            if (options.AA > 1) // Should we generate thte image at a higher resolution and then downsampling it using bicubic interpolation?
            {
                Bitmap resizedImage = new Bitmap(options.xRes, options.yRes);
                graphicImage = Graphics.FromImage(resizedImage);
                graphicImage.InterpolationMode = InterpolationMode.High;

                graphicImage.DrawImage(image, new Rectangle(0, 0, options.xRes, options.yRes));
                graphicImage.Dispose();

                image.Dispose();
                image = resizedImage;
            }

            // Gamma curve with exponent 1/2.2, e.g. channel 128 comes out as 182 and 255 stays
            // 255. Results stay within 0..255, so FromArgb accepts them.
            for (int x = 0; x < image.Width; x++) // This iteration takes quote some time
            {
                for (int y = 0; y < image.Height; y++)
                {
                    Color pixel;
                    double red, green, blue;

                    pixel = image.GetPixel(x, y);
                    red = pixel.R / 255f;
                    green = pixel.G / 255f;
                    blue = pixel.B / 255f;

                    // Any non-zero channel is at least 1/255, which is above this threshold, so
                    // only 0 takes the linear branch.
                    if (red > 0.0031308)
                        red = 1.055 * Math.Pow(red, 1 / 2.2f) - 0.055;
                    else
                        red = 12.92 * red;

                    if (green > 0.0031308)
                        green = 1.055 * Math.Pow(green, 1 / 2.2f) - 0.055;
                    else
                        green = 12.92 * green;

                    if (blue > 0.0031308)
                        blue = 1.055 * Math.Pow(blue, 1 / 2.2f) - 0.055;
                    else
                        blue = 12.92 * blue;


                    image.SetPixel(x, y, Color.FromArgb((int)(red * 255.0), (int)(green * 255.0), (int)(blue * 255.0)));
                }
            }

            stop = DateTime.Now;
            // The measured time includes compositing, downsampling and the gamma pass.
            tsslTime.Text = String.Format("Rendering: {0} s", stop.Subtract(start).TotalSeconds); // Update time panel
            tsslDomain.Text = String.Format("Domain: {0}", generator.GetDomain().ToString()); // Update domain panel
                        
            if (history.Count >= history.Capacity)
            {
                history[0].Dispose();
                history.RemoveAt(0); // Free memory by removing "old" objects
            }

            history.Add(image); // Yay, the picture is finally done!
            currentImage = history.Count - 1;
            tsslIndex.Text = String.Format("Image {0}/{1}", currentImage + 1, history.Count); // Show the current image index
            pbxImage.Image = image; // Show the image!

            // Clear the selection so Zoom needs a fresh drag before it redraws.
            traceSel = false;

            Cursor.Current = Cursors.Default;
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "jpeg format (*.jpg)|*.jpg";

            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Saves whichever history image is currently shown, not necessarily the newest.
                pbxImage.Image.Save(fileDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        private void tsbPrev_Click(object sender, EventArgs e)
        {
            if (currentImage > 0) // Do not want the index to get negative
            {
                currentImage--;
            }
            
            pbxImage.Image = history[currentImage];
            tsslIndex.Text = String.Format("Image {0}/{1}", currentImage+1, history.Count); // Update the image number
        }

        private void tsbNext_Click(object sender, EventArgs e)
        {
            if (currentImage < history.Count - 1) // Make sure that we do not go out of the list
            {
                currentImage++;
            }

            pbxImage.Image = history[currentImage];
            tsslIndex.Text = String.Format("Image {0}/{1}", currentImage+1, history.Count); // Update the image number
        }
    }

    /// <summary>
    /// nThreads must be at least 1 because it divides the height. AA is the supersampling factor
    /// per axis and must be at least 1.
    /// </summary>
    public struct Options
    {
        public int xRes;
        public int yRes;
        public int AA;
        public int nThreads;
        public int historySize;

        public Options(int xres, int yres, int aa, int nthreads, int hsize)
        {
            xRes = xres;
            yRes = yres;
            AA = aa;
            nThreads = nthreads;
            historySize = hsize;
        }
    }
}
