/*
 * Shows five numeric fields filled from an Options value and hands back a new Options read from
 * them through Preferences, which builds a fresh one on each read. OK and Cancel set DialogResult
 * and are the form's Accept and Cancel buttons, so the caller decides from the result whether to
 * read Preferences.
 */
namespace FractalGenerator
{
    using System.Windows.Forms;

    // Edits the Options that windows opened afterwards are given.
    public class OptionsDialog : Form
    {
        private System.Windows.Forms.Label lblXRes;
        private System.Windows.Forms.NumericUpDown nudXRes;
        private System.Windows.Forms.Label lblYRes;
        private System.Windows.Forms.NumericUpDown nudYRes;
        private System.Windows.Forms.Label lblAA;
        private System.Windows.Forms.NumericUpDown nudAA;
        private System.Windows.Forms.Label lblNThreads;
        private System.Windows.Forms.NumericUpDown nudNThreads;
        private System.Windows.Forms.Label lblHistorySize;
        private System.Windows.Forms.NumericUpDown nudHistorySize;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public OptionsDialog(Options options)
        {
            // Creates the controls and sets their ranges, and the assignments below need both.
            this.InitializeComponent();
            // A Value outside a field's Minimum and Maximum throws ArgumentOutOfRangeException, so
            // each option passed in must lie in its range, e.g. width 1 to 10000.
            this.nudXRes.Value = options.xRes;
            this.nudYRes.Value = options.yRes;
            this.nudAA.Value = options.AA;
            this.nudNThreads.Value = options.nThreads;
            this.nudHistorySize.Value = options.historySize;
        }

        public Options Preferences
        {
            get
            {
                return new Options((int)this.nudXRes.Value, (int)this.nudYRes.Value, (int)this.nudAA.Value, (int)this.nudNThreads.Value, (int)this.nudHistorySize.Value);
            }
        }

        private void InitializeComponent()
        {
            this.lblXRes = new System.Windows.Forms.Label();
            this.nudXRes = new System.Windows.Forms.NumericUpDown();
            this.lblYRes = new System.Windows.Forms.Label();
            this.nudYRes = new System.Windows.Forms.NumericUpDown();
            this.lblAA = new System.Windows.Forms.Label();
            this.nudAA = new System.Windows.Forms.NumericUpDown();
            this.lblNThreads = new System.Windows.Forms.Label();
            this.nudNThreads = new System.Windows.Forms.NumericUpDown();
            this.lblHistorySize = new System.Windows.Forms.Label();
            this.nudHistorySize = new System.Windows.Forms.NumericUpDown();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudXRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNThreads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHistorySize)).BeginInit();
            this.SuspendLayout();
            // 
            // lblXRes
            // 
            this.lblXRes.AutoSize = true;
            this.lblXRes.Location = new System.Drawing.Point(12, 14);
            this.lblXRes.Name = "lblXRes";
            this.lblXRes.Size = new System.Drawing.Size(75, 13);
            this.lblXRes.TabIndex = 0;
            this.lblXRes.Text = "Width";
            // 
            // nudXRes
            // 
            this.nudXRes.Location = new System.Drawing.Point(110, 12);
            this.nudXRes.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudXRes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudXRes.Name = "nudXRes";
            this.nudXRes.Size = new System.Drawing.Size(80, 20);
            this.nudXRes.TabIndex = 1;
            // 
            // lblYRes
            // 
            this.lblYRes.AutoSize = true;
            this.lblYRes.Location = new System.Drawing.Point(12, 40);
            this.lblYRes.Name = "lblYRes";
            this.lblYRes.Size = new System.Drawing.Size(75, 13);
            this.lblYRes.TabIndex = 2;
            this.lblYRes.Text = "Height";
            // 
            // nudYRes
            // 
            this.nudYRes.Location = new System.Drawing.Point(110, 38);
            this.nudYRes.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudYRes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudYRes.Name = "nudYRes";
            this.nudYRes.Size = new System.Drawing.Size(80, 20);
            this.nudYRes.TabIndex = 3;
            // 
            // lblAA
            // 
            this.lblAA.AutoSize = true;
            this.lblAA.Location = new System.Drawing.Point(12, 66);
            this.lblAA.Name = "lblAA";
            this.lblAA.Size = new System.Drawing.Size(75, 13);
            this.lblAA.TabIndex = 4;
            this.lblAA.Text = "Supersampling";
            // 
            // nudAA
            // 
            this.nudAA.Location = new System.Drawing.Point(110, 64);
            this.nudAA.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudAA.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAA.Name = "nudAA";
            this.nudAA.Size = new System.Drawing.Size(80, 20);
            this.nudAA.TabIndex = 5;
            // 
            // lblNThreads
            // 
            this.lblNThreads.AutoSize = true;
            this.lblNThreads.Location = new System.Drawing.Point(12, 92);
            this.lblNThreads.Name = "lblNThreads";
            this.lblNThreads.Size = new System.Drawing.Size(75, 13);
            this.lblNThreads.TabIndex = 6;
            this.lblNThreads.Text = "Threads";
            // 
            // nudNThreads
            // 
            this.nudNThreads.Location = new System.Drawing.Point(110, 90);
            this.nudNThreads.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nudNThreads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNThreads.Name = "nudNThreads";
            this.nudNThreads.Size = new System.Drawing.Size(80, 20);
            this.nudNThreads.TabIndex = 7;
            // 
            // lblHistorySize
            // 
            this.lblHistorySize.AutoSize = true;
            this.lblHistorySize.Location = new System.Drawing.Point(12, 118);
            this.lblHistorySize.Name = "lblHistorySize";
            this.lblHistorySize.Size = new System.Drawing.Size(75, 13);
            this.lblHistorySize.TabIndex = 8;
            this.lblHistorySize.Text = "History";
            // 
            // nudHistorySize
            // 
            this.nudHistorySize.Location = new System.Drawing.Point(110, 116);
            this.nudHistorySize.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudHistorySize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudHistorySize.Name = "nudHistorySize";
            this.nudHistorySize.Size = new System.Drawing.Size(80, 20);
            this.nudHistorySize.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(34, 146);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(115, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 181);
            this.Controls.Add(this.lblXRes);
            this.Controls.Add(this.nudXRes);
            this.Controls.Add(this.lblYRes);
            this.Controls.Add(this.nudYRes);
            this.Controls.Add(this.lblAA);
            this.Controls.Add(this.nudAA);
            this.Controls.Add(this.lblNThreads);
            this.Controls.Add(this.nudNThreads);
            this.Controls.Add(this.lblHistorySize);
            this.Controls.Add(this.nudHistorySize);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            ((System.ComponentModel.ISupportInitialize)(this.nudXRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNThreads)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHistorySize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
