/*
 * Edits one receiving channel's name, port and prefix through the forwarder's thread manager. Load
 * fills the fields from Get with the given index and leaves them blank when that gives null. Save
 * checks the fields, then adds the channel when the index is -1 and edits it otherwise, and sets
 * DialogResult only when the manager accepts.
 */
using System;
using System.Windows.Forms;

namespace MelvoNix
{
    /// <summary>
    /// Edits one receiving channel (name, port, prefix), or adds one when the index is -1.
    /// </summary>
    public class FormThreadEdit : Form
    {
        private readonly int index;

        private readonly ThreadManager threads;

        public FormThreadEdit(int index)
        {
            this.index = index;
            threads = EventForwarder.Instance.threads;
            InitializeComponent();
        }

        private void FormThreadEdit_Load(object o, EventArgs s)
        {
            var item = threads.Get(index);
            if (item == null)
                return;
            textName.Text = item.Name;
            textPort.Text = item.Port.ToString();
            numericPrefix.Value = item.Prefix;
        }

        private void textPort_TextChanged(object o, EventArgs s)
        {
            // Each typed or pasted change is cut to at most five digits with no minus, e.g.
            // "80a81" with the caret at 5 becomes "8081" with the caret at 4.
            int position = textPort.SelectionStart;
            textPort.Text = Common.DataAssistant.Filters.StringIsNum.FilterInt(textPort.Text, ref position, 5, false);
            // Assigning Text moves the caret, so it is put back where the filter says; the text
            // set here filters to itself, so a repeat pass changes nothing.
            textPort.SelectionStart = position;
        }

        private void buttonSave_Click(object o, EventArgs s)
        {
            // Five digits still allow up to 99999, so the range check is needed: "70000" passes
            // the filter but is refused here.
            if (string.IsNullOrWhiteSpace(textName.Text) || !int.TryParse(textPort.Text, out var port) || port < 1 || port > 65535)
            {
                MessageBox.Show("Укажите название канала и порт от 1 до 65535.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The prefix is whole, within 0 to 99 from numericPrefix's Maximum and its default
            // Minimum.
            var saved = index == -1
                ? threads.Add(textName.Text, port, (int)numericPrefix.Value)
                : threads.Edit(index, textName.Text, port, (int)numericPrefix.Value);
            if (!saved)
            {
                MessageBox.Show("Канал не сохранён: порт занят другим каналом.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // With the form shown by ShowDialog this closes it with OK; every refusal above
            // returns first and leaves it open.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.textPort = new System.Windows.Forms.TextBox();
            this.labelPrefix = new System.Windows.Forms.Label();
            this.numericPrefix = new System.Windows.Forms.NumericUpDown();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericPrefix)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Название";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(100, 12);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(160, 20);
            this.textName.TabIndex = 0;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(12, 41);
            this.labelPort.Name = "labelPort";
            this.labelPort.Text = "Порт";
            // 
            // textPort
            // 
            this.textPort.Location = new System.Drawing.Point(100, 38);
            this.textPort.Name = "textPort";
            this.textPort.Size = new System.Drawing.Size(160, 20);
            this.textPort.TabIndex = 1;
            this.textPort.TextChanged += new System.EventHandler(this.textPort_TextChanged);
            // 
            // labelPrefix
            // 
            this.labelPrefix.AutoSize = true;
            this.labelPrefix.Location = new System.Drawing.Point(12, 67);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Text = "Префикс";
            // 
            // numericPrefix
            // 
            this.numericPrefix.Location = new System.Drawing.Point(100, 64);
            this.numericPrefix.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericPrefix.Name = "numericPrefix";
            this.numericPrefix.Size = new System.Drawing.Size(160, 20);
            this.numericPrefix.TabIndex = 2;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(100, 96);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(77, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(183, 96);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(77, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            // 
            // FormThreadEdit
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(274, 131);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textPort);
            this.Controls.Add(this.labelPrefix);
            this.Controls.Add(this.numericPrefix);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormThreadEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Канал приёма";
            this.Load += new System.EventHandler(this.FormThreadEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericPrefix)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textPort;
        private System.Windows.Forms.Label labelPrefix;
        private System.Windows.Forms.NumericUpDown numericPrefix;
        /// <summary>
        /// AcceptButton makes Enter run the same checks as clicking Save, and CancelButton makes
        /// Escape close the dialog with Cancel.
        /// </summary>
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        #endregion
    }
}
