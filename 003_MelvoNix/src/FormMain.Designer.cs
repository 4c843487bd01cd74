namespace MelvoNix
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "",
            "",
            ""}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeGARRETOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutprogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sendRequestToGSM = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuline2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeChosenEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadPermissionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu_Line2 = new System.Windows.Forms.ToolStripSeparator();
            this.runCheckingAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.ev_id = new System.Windows.Forms.ColumnHeader();
            this.ev_timestamp = new System.Windows.Forms.ColumnHeader();
            this.ev_owner = new System.Windows.Forms.ColumnHeader();
            this.ev_description = new System.Windows.Forms.ColumnHeader();
            this.server_description = new System.Windows.Forms.ColumnHeader();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listView2 = new System.Windows.Forms.ListView();
            this.grz_param = new System.Windows.Forms.ColumnHeader();
            this.grz_data = new System.Windows.Forms.ColumnHeader();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programToolStripMenuItem,
            this.aboutprogramToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(513, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configProgramToolStripMenuItem,
            this.templateProgramToolStripMenuItem,
            this.logProgramToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeGARRETOToolStripMenuItem});
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.programToolStripMenuItem.Text = "Программа";
            // 
            // configProgramToolStripMenuItem
            // 
            this.configProgramToolStripMenuItem.Name = "configProgramToolStripMenuItem";
            this.configProgramToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.configProgramToolStripMenuItem.Text = "Настройка программы";
            this.configProgramToolStripMenuItem.Click += new System.EventHandler(this.configForm_Click);
            // 
            // templateProgramToolStripMenuItem
            // 
            this.templateProgramToolStripMenuItem.Name = "templateProgramToolStripMenuItem";
            this.templateProgramToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.templateProgramToolStripMenuItem.Text = "Шаблоны событий";
            this.templateProgramToolStripMenuItem.Click += new System.EventHandler(this.templateform_Click);
            // 
            // logProgramToolStripMenuItem
            // 
            this.logProgramToolStripMenuItem.Name = "logProgramToolStripMenuItem";
            this.logProgramToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.logProgramToolStripMenuItem.Text = "Логи программы";
            this.logProgramToolStripMenuItem.Click += new System.EventHandler(this.logform_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // closeGARRETOToolStripMenuItem
            // 
            this.closeGARRETOToolStripMenuItem.Name = "closeGARRETOToolStripMenuItem";
            this.closeGARRETOToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.closeGARRETOToolStripMenuItem.Text = "Закрыть программу";
            this.closeGARRETOToolStripMenuItem.Click += new System.EventHandler(this.closeGARRETOToolStripMenuItem_Click);
            // 
            // aboutprogramToolStripMenuItem
            // 
            this.aboutprogramToolStripMenuItem.Name = "aboutprogramToolStripMenuItem";
            this.aboutprogramToolStripMenuItem.Size = new System.Drawing.Size(94, 20);
            this.aboutprogramToolStripMenuItem.Text = "О программе";
            this.aboutprogramToolStripMenuItem.Click += new System.EventHandler(this.AboutPogram_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip2;
            this.notifyIcon1.Text = "ПЦН Ментор. Фильтр событий";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sendRequestToGSM,
            this.contextMenuline2,
            this.copyStatusToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(188, 54);
            // 
            // sendRequestToGSM
            // 
            this.sendRequestToGSM.Name = "sendRequestToGSM";
            this.sendRequestToGSM.Size = new System.Drawing.Size(187, 22);
            this.sendRequestToGSM.Text = "Отправить запрос";
            this.sendRequestToGSM.Click += new System.EventHandler(this.sendRequestToGSM_Click);
            // 
            // contextMenuline2
            // 
            this.contextMenuline2.Name = "contextMenuline2";
            this.contextMenuline2.Size = new System.Drawing.Size(184, 6);
            // 
            // copyStatusToolStripMenuItem
            // 
            this.copyStatusToolStripMenuItem.Name = "copyStatusToolStripMenuItem";
            this.copyStatusToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.copyStatusToolStripMenuItem.Text = "Закрыть программу";
            this.copyStatusToolStripMenuItem.Click += new System.EventHandler(this.copyStatusToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.removeChosenEventsToolStripMenuItem,
            this.editToolStripMenuItem,
            this.contextMenu_Line2,
            this.runCheckingAgain});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(219, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.ForeColor = System.Drawing.Color.Green;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.copyToolStripMenuItem.Text = "Копировать событие";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // removeChosenEventsToolStripMenuItem
            // 
            this.removeChosenEventsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.removeChosenEventsToolStripMenuItem.Name = "removeChosenEventsToolStripMenuItem";
            this.removeChosenEventsToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.removeChosenEventsToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.removeChosenEventsToolStripMenuItem.Text = "Удалить выбранное";
            this.removeChosenEventsToolStripMenuItem.Click += new System.EventHandler(this.removeChosenEventsToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeEventsToolStripMenuItem,
            this.LoadPermissionToolStripMenuItem});
            this.editToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.editToolStripMenuItem.Text = "Правка";
            // 
            // removeEventsToolStripMenuItem
            // 
            this.removeEventsToolStripMenuItem.Name = "removeEventsToolStripMenuItem";
            this.removeEventsToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.removeEventsToolStripMenuItem.Text = "Очистить список событий";
            this.removeEventsToolStripMenuItem.Click += new System.EventHandler(this.removeEventsToolStripMenuItem_Click);
            // 
            // LoadPermissionToolStripMenuItem
            // 
            this.LoadPermissionToolStripMenuItem.Name = "LoadPermissionToolStripMenuItem";
            this.LoadPermissionToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.LoadPermissionToolStripMenuItem.Text = "Запросить разрешение событий";
            this.LoadPermissionToolStripMenuItem.Click += new System.EventHandler(this.LoadPermissionToolStripMenuItem_Click);
            // 
            // contextMenu_Line2
            // 
            this.contextMenu_Line2.Name = "contextMenu_Line2";
            this.contextMenu_Line2.Size = new System.Drawing.Size(215, 6);
            // 
            // runCheckingAgain
            // 
            this.runCheckingAgain.Name = "runCheckingAgain";
            this.runCheckingAgain.Size = new System.Drawing.Size(218, 22);
            this.runCheckingAgain.Text = "Запустить проверку";
            this.runCheckingAgain.Click += new System.EventHandler(this.runCheckingAgain_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ev_id,
            this.ev_timestamp,
            this.ev_owner,
            this.ev_description,
            this.server_description});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(499, 206);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 6;
            this.listView1.TileSize = new System.Drawing.Size(500, 70);
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.melvonix_KeyUp);
            // 
            // ev_id
            // 
            this.ev_id.Tag = "";
            this.ev_id.Text = "№";
            this.ev_id.Width = 0;
            // 
            // ev_timestamp
            // 
            this.ev_timestamp.Text = "Время";
            this.ev_timestamp.Width = 58;
            // 
            // ev_owner
            // 
            this.ev_owner.Tag = "";
            this.ev_owner.Text = "Объект";
            this.ev_owner.Width = 193;
            // 
            // ev_description
            // 
            this.ev_description.Text = "Описание";
            this.ev_description.Width = 150;
            // 
            // server_description
            // 
            this.server_description.Text = "Сервер";
            this.server_description.Width = 91;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(513, 238);
            this.tabControl1.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(505, 212);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Журнал";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listView2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(505, 212);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Статус";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.grz_param,
            this.grz_data});
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(3, 3);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(499, 206);
            this.listView2.TabIndex = 0;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // grz_param
            // 
            this.grz_param.Text = "";
            this.grz_param.Width = 316;
            // 
            // grz_data
            // 
            this.grz_data.Text = "Статус";
            this.grz_data.Width = 174;
            // 
            // statusTimer
            // 
            this.statusTimer.Interval = 500;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 262);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(529, 300);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ПЦН Строй. Фильтр событий Ментор.";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.melvonix_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configProgramToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateProgramToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logProgramToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeGARRETOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeChosenEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutprogramToolStripMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem runCheckingAgain;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader ev_id;
        private System.Windows.Forms.ColumnHeader ev_timestamp;
        private System.Windows.Forms.ColumnHeader ev_owner;
        private System.Windows.Forms.ColumnHeader ev_description;
        private System.Windows.Forms.ColumnHeader server_description;
        private System.Windows.Forms.ToolStripSeparator contextMenu_Line2;
        private System.Windows.Forms.ToolStripMenuItem LoadPermissionToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem sendRequestToGSM;
        private System.Windows.Forms.ToolStripSeparator contextMenuline2;
        private System.Windows.Forms.ToolStripMenuItem copyStatusToolStripMenuItem;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader grz_param;
        private System.Windows.Forms.ColumnHeader grz_data;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Timer statusTimer;
    }
}
