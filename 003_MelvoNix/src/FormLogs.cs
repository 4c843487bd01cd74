/*
 * Shows one day's log entries as rows of time and message. ShowDay handles both the form's Load
 * and the date picker's ValueChanged, so the list is filled when the form opens and rebuilt each
 * time the date changes.
 */
using System;
using System.Windows.Forms;

namespace MelvoNix
{
    /// <summary>
    /// The program's log of one day, chosen in the date picker.
    /// </summary>
    public class FormLogs : Form
    {
        public FormLogs()
        {
            InitializeComponent();
        }

        private void ShowDay(object o, EventArgs s)
        {
            // BeginUpdate and EndUpdate around the clear and refill keep the list from redrawing
            // after every added row.
            listLogs.BeginUpdate();
            listLogs.Items.Clear();
            // The picked date goes through an ItemLogs and its GetDate result is what GetLogs is
            // asked for; each entry gives time then message, in the order of columnTime and
            // columnMessage.
            foreach (var log in LogsManager.Instance.GetLogs(new ItemLogs { Date = datePicker.Value }.GetDate()))
                listLogs.Items.Add(new ListViewItem(new[] { log.GetTime(), log.Message }));
            listLogs.EndUpdate();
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
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.listLogs = new System.Windows.Forms.ListView();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnMessage = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // datePicker
            // 
            this.datePicker.Dock = System.Windows.Forms.DockStyle.Top;
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker.Name = "datePicker";
            this.datePicker.TabIndex = 0;
            this.datePicker.ValueChanged += new System.EventHandler(this.ShowDay);
            // 
            // listLogs
            // 
            this.listLogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTime,
            this.columnMessage});
            this.listLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listLogs.FullRowSelect = true;
            this.listLogs.GridLines = true;
            this.listLogs.Name = "listLogs";
            this.listLogs.TabIndex = 1;
            this.listLogs.UseCompatibleStateImageBehavior = false;
            this.listLogs.View = System.Windows.Forms.View.Details;
            // 
            // columnTime
            // 
            this.columnTime.Text = "Время";
            this.columnTime.Width = 70;
            // 
            // columnMessage
            // 
            this.columnMessage.Text = "Сообщение";
            this.columnMessage.Width = 400;
            // 
            // FormLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.listLogs);
            this.Controls.Add(this.datePicker);
            this.Name = "FormLogs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Логи программы";
            this.Load += new System.EventHandler(this.ShowDay);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.ListView listLogs;
        private System.Windows.Forms.ColumnHeader columnTime;
        private System.Windows.Forms.ColumnHeader columnMessage;
        #endregion
    }
}
