/*
 * Main MDI window that lists the fractal generators and opens a view for each one chosen. The
 * constructor fills a list of generator prototypes and sets default preferences. OnLoad then adds
 * one menu button per prototype, in list order, and stores the prototype in the button's Tag.
 * Clicking a button asks that prototype for a fresh instance and opens it in a FractalView child
 * window with the current preferences. The Preferences dialog swaps in a new Options object only
 * when closed with OK, so only views opened afterwards receive it.
 */
namespace FractalGenerator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Generators;

    public class FractalGenerator : Form
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip mainMenu;
        private ToolStripMenuItem generatorsMenuItem;
        /// <summary>
        /// Prototype generators; each one is used only to name its menu entry and to create fresh
        /// instances.
        /// </summary>
        private List<IGenerator> generators;
        private Options preferences;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;

        // Constructor
        public FractalGenerator()
        {
            this.generators = new List<IGenerator>();
            this.generators.Add(new Mandelbrot());
            this.generators.Add(new MandelbrotEscapeTime());
            this.generators.Add(new MandelbrotBW());
            this.generators.Add(new JuliaEscapeTime());
            this.generators.Add(new Newton3());
            this.generators.Add(new Newton3BW());
            this.generators.Add(new BDOLM());
            // Default preferences passed to every new view until the Preferences dialog replaces
            // this object.
            this.preferences = new Options(400, 400, 2, 4, 5);
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (IGenerator g in this.generators)
            {
                ToolStripItem item = new ToolStripButton(g.GetName());
                // generator_Click reads the prototype back from Tag, so the Tag must hold an
                // IGenerator.
                item.Tag = g;
                item.Click += new EventHandler(this.generator_Click);
                item.AutoSize = false;
                item.Width = 100;
                item.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.generatorsMenuItem.DropDownItems.Add(item);
            }
        }

        // Handles a click on a generator type
        private void generator_Click(object sender, EventArgs e)
        {
            // CreateGenerator returns a new instance, so each window owns its own generator and
            // its domain changes do not affect other windows.
            IGenerator gen = ((IGenerator)((ToolStripItem)sender).Tag).CreateGenerator();
            FractalView child = new FractalView(gen.GetName(), gen, this.preferences);
            child.MdiParent = this;
            child.Show();
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsDialog d = new OptionsDialog(this.preferences);

            // Cancelling the dialog leaves the current preferences unchanged.
            if (d.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                this.preferences = d.Preferences;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Fractal Generator", "About");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.generatorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generatorsMenuItem,
            this.optionsToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(806, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "menuStrip1";
            // 
            // generatorsMenuItem
            // 
            this.generatorsMenuItem.Name = "generatorsMenuItem";
            this.generatorsMenuItem.Size = new System.Drawing.Size(76, 20);
            this.generatorsMenuItem.Text = "Generators";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.infoToolStripMenuItem.Text = "Info";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // FractalGenerator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(806, 572);
            this.Controls.Add(this.mainMenu);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FractalGenerator";
            this.Text = "Fractal Generator";
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
