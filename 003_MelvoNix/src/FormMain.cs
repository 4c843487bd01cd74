/*
 * Shows the shared event forwarder's event list and connection status, and hides to the tray
 * instead of closing when the user closes the window. Forwarder notifications are marshalled to
 * the UI thread by SafeCall, then StartListLoad runs ListLoad_Thread on a new background thread.
 * That thread builds coloured rows from a copy of the event list, swaps them into listView1, and
 * reselects the previously selected event by the index kept in column 0. timer1 (30 s, enabled by
 * the designer) repeats that reload, and statusTimer (500 ms, enabled in FormMain_Load) rebuilds
 * listView2 while the status tab is shown. Menu and key actions pass the selected event's index to
 * forwarder methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Media;
using System.Runtime.InteropServices;

using MelvoNix.Settings;
using MelvoNix.Properties;
using Common.DataAssistant.ListTools;

namespace MelvoNix
{
    public partial class FormMain : Form
    {

        /// <summary>
        /// Reads the window value at index -20, ORs in bit 0x80 and writes it back, so the other
        /// bits stay as they were.
        /// </summary>
        public static void HideFromAltTab(IntPtr Handle)
        {
            SetWindowLong(Handle, -20, GetWindowLong(Handle, -20) | 0x80);
        }

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// When called off the UI thread, Invoke blocks until the action has run there. Every
        /// exception, including one thrown by the action itself, is swallowed, so a failed update
        /// is silent.
        /// </summary>
        private void SafeCall(Action o)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(o);
                    return;
                }
                o();
            }catch { }
        }

        /// <summary>
        /// Same as the instance overload, but marshals onto the given control's thread instead of
        /// the form's.
        /// </summary>
        private static void SafeCall(Control o, Action s)
        {
            try
            {
                if (o.InvokeRequired)
                {
                    if (o != null)
                        o.Invoke(s);
                    return;
                }
                s();
            }
            catch { }
        }

        /// <summary>
        /// The thread of the latest list reload; StartListLoad aborts it before starting a
        /// replacement.
        /// </summary>
        System.Threading.Thread listLoadThread;
        /// <summary>
        /// Column index used by ListViewItemComparer. It starts at 1, the time column, because
        /// columns run id, time, object, description, server.
        /// </summary>
        int sortColumn = 1;
        int cindex = -1;

        /// <summary>
        /// Shared singleton that supplies events, templates, channel threads, client status and the
        /// logger.
        /// </summary>
        private EventForwarder forwarder = EventForwarder.Instance;
        System.Media.SoundPlayer soundPlayer;
        SettingManager settings = SettingManager.Instance;

        /// <summary>
        /// Child windows are kept so that a second menu click does not open a duplicate; a new one
        /// is created only once the old one is disposed.
        /// </summary>
        FormConfig ConfigForm;
        FormTemplates TemplateForm;
        FormLogs LogForm;
        FormAbout AboutForm;
        

        /// <summary>
        /// Reading Handle creates the window handle, so the style change is applied before
        /// InitializeComponent. Reflection turns on the non-public DoubleBuffered property of both
        /// lists, to reduce flicker from their repeated Clear and AddRange.
        /// </summary>
        public FormMain()
        {
            TopMost = settings.WindowToTop;
            FormMain.HideFromAltTab(this.Handle);
            InitializeComponent();
            typeof(ListView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(listView1, true, null);
            typeof(ListView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(listView2, true, null);
        }

        #region Events
        #region Mod Events

        /// <summary>
        /// Column 0 (hidden, width 0) holds the event Index, so it is parsed and passed on to
        /// reselect that event after the reload; -1 means nothing to reselect.
        /// </summary>
        private void FormMain_OnNewEvents(object s, EventForwarder.ReceiveEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
                StartListLoad(forwarder.events.ListEvents, int.Parse(listView1.SelectedItems[0].SubItems[0].Text));
            else
                StartListLoad(forwarder.events.ListEvents, -1);
            PlaySound();
        }

        /// <summary>
        /// Same reload as for new events, but without the sound.
        /// </summary>
        private  void onRefreshEventList(object s, EventArgs a)
        {
            StartListLoad(forwarder.events.ListEvents, listView1.SelectedItems.Count > 0 ? int.Parse(listView1.SelectedItems[0].SubItems[0].Text) : -1);
        }

        /// <summary>
        /// Forwarder events may be raised off the UI thread; SafeCall makes the reads of
        /// listView1.SelectedItems happen on the UI thread.
        /// </summary>
        private void Forwarder_RefreshEventList(object s, EventArgs e)
        {
            SafeCall(new Action(() => onRefreshEventList(s, e)));
        }

        private void Forwarder_AddEventList(object s, EventForwarder.ReceiveEventArgs e)
        {
            SafeCall(new Action(() => FormMain_OnNewEvents(s, e)));
        }
        #endregion

        #region Actions

        /// <summary>
        /// The player is created from the audio resource on first use and then reused. Load and
        /// Play errors are ignored, so a missing sound never breaks a reload.
        /// </summary>
        public void PlaySound()
        {
            if (soundPlayer == null)
                soundPlayer = new SoundPlayer(Properties.Resources.audio);
            try
            {
                soundPlayer.Load();
                soundPlayer.Play();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Defaults to -1, meaning no event to reselect.
        /// </summary>
        private void StartListLoad(List<ItemEvent> listm, int ind = -1)
        {
            if (listLoadThread != null)
            {
                listLoadThread.Abort();
            }

            // The lambda captures this call's list and index, so each thread works with its own
            // arguments.
            listLoadThread = new System.Threading.Thread(() => ListLoad_Thread(listm, ind));
            listLoadThread.Start();
        }


        public void ListLoad_Thread(List<ItemEvent> listm , int ind = -1)
        {
           // A null list leaves the view untouched.
           if (listm == null) return;
           var list = new List<System.Windows.Forms.ListViewItem>();
            // Iterates over an array copy of the list instead of the shared list itself.
            foreach (ItemEvent o in listm.ToArray())
            {
                var temp = forwarder.templates.GetTemplate(o.Code);
                var thread = forwarder.threads.Get(o.ThreadIndex);
                // Events whose ThreadIndex matches no channel are left out of the view entirely.
                if (thread != null)
                {
                    // The template name is followed by a space only when present: template "X",
                    // section 2, zone 5 gives "X Раздел 2 Зона 5"; no template gives "Раздел 2
                    // Зона 5".
                    var desc = (temp != null) && temp.Name.Length > 0 ? temp.Name + " " : "";
                    desc += $"Раздел {o.Section} Зона {o.Zone}";
                    var owner = forwarder.GetObjectName(o.Number,o.ThreadIndex);
                    // The owner cell is "Номер 17", plus a newline and the object name when
                    // GetObjectName returns a non-empty one.
                    var owner_desc = "Номер " + o.Number + (( owner.Length>0 ) ?" \n"+owner : string.Empty);
                    var item = new ListViewItem(new string[] { o.Index.ToString(), o.Time.ToString("yyyy-MM-dd HH:mm:ss"), $"{owner_desc}", desc, thread.Prefix.ToString() + " " + thread.Name });
                    // Alarm, ArmDisarm, Trouble and System each get their own colours; other
                    // types, or a missing template, keep the default look.
                    if (temp != null)
                    switch (temp.EventType)
                    {
                        case ItemTemplate.EventsType.Alarm:
                            item.ForeColor = Color.White;
                            item.BackColor = Color.Crimson;
                            break;
                        case ItemTemplate.EventsType.ArmDisarm:
                            item.ForeColor = Color.White;
                            item.BackColor = Color.SteelBlue;
                            break;
                        case ItemTemplate.EventsType.Trouble:
                            item.ForeColor = Color.Black;
                            item.BackColor = Color.Tan;
                            break;
                        case ItemTemplate.EventsType.System:
                            item.ForeColor = Color.Black;
                            item.BackColor = Color.Gainsboro;
                            break;
                    }
                    list.Add(item);
                }
            }

           // Plays the sound when the new list is longer than the one currently shown. The wait is
           // capped at 250 ms, after which loading carries on regardless.
           Task t = new Task(() => {
                if (listView1.Items.Count < list.Count)
                    PlaySound();
            });t.Start();t.Wait(250);


            // Invoke is synchronous, so the rows are in place before the reselection step below
            // looks for the index.
            SafeCall(listView1, new Action(() => {
                listView1.BeginUpdate();
                listView1.Items.Clear();
                listView1.Items.AddRange(list.ToArray());
                listView1.EndUpdate();
                listView1.Sort();
                // The comparer is set after Sort, using the column in sortColumn and the current
                // order.
                listView1.ListViewItemSorter = new ListViewItemComparer(sortColumn, listView1.Sorting);
            }));

            // FindItemWithText searches only column 0 (sub-items off), from item 0, with prefix
            // search off, so an index of 42 matches "42" but not "420".
            if(ind != -1 && listView1.Items.Count > 0)
            {
                try {
                    SafeCall(listView1, new Action(() => {
                        var item = listView1.FindItemWithText(ind.ToString(), false, 0, false);
                        if(item!=null)
                            listView1.Items[item.Index].Selected = true;
                    }));
                }catch (Exception) { }
            }
        }

        /// <summary>
        /// If the window is already open, the click does nothing.
        /// </summary>
        private void configForm_Click(object sender, EventArgs e)
        {
            if (ConfigForm == null || ConfigForm.IsDisposed == true)
            {
                ConfigForm = new FormConfig();
                ConfigForm.Show();
            }
        }



        private void templateform_Click(object sender, EventArgs e)
        {
            if (TemplateForm == null || TemplateForm.IsDisposed == true)
            {
                TemplateForm = new FormTemplates();
                TemplateForm.Show();
            }
        }

        private void logform_Click(object sender, EventArgs e)
        {
            if (LogForm == null || LogForm.IsDisposed == true)
            {
                LogForm = new FormLogs();
                LogForm.Show();
            }
        }

        /// <summary>
        /// Forwarder events are subscribed here, once the form is loaded. The first load passes 0,
        /// which reselects the event with index 0 if there is one. The status timer starts only
        /// now.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            forwarder.RefreshEventList += Forwarder_RefreshEventList;
            forwarder.AddEventList += Forwarder_AddEventList;
            notifyIcon1.Icon = this.Icon;
            notifyIcon1.Visible = true;
            notifyIcon1.Text = Text;


            StartListLoad(forwarder.events.ListEvents, 0);

            statusTimer.Enabled = true;
        }

        /// <summary>
        /// With a selected row, all four actions are enabled. Without one, only the permission
        /// request stays available, and only if the list has rows.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                copyToolStripMenuItem.Enabled = true;
                removeChosenEventsToolStripMenuItem.Enabled = true;
                removeEventsToolStripMenuItem.Enabled = true;
                LoadPermissionToolStripMenuItem.Enabled = true;
            }
            else
            {
                copyToolStripMenuItem.Enabled = false;
                removeChosenEventsToolStripMenuItem.Enabled = false;
                removeEventsToolStripMenuItem.Enabled = false;
                LoadPermissionToolStripMenuItem.Enabled = listView1.Items.Count > 0;
            }
        }

        /// <summary>
        /// Passes the selected event's index to SendEvent.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
                forwarder.SendEvent(int.Parse(listView1.SelectedItems[0].SubItems[0].Text));
        }

        /// <summary>
        /// Asks for confirmation, then passes the selected event's index to CancleEvent.
        /// </summary>
        private void removeChosenEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
                if (MessageBox.Show("Удалить выбранное событие?", "Удалить событие", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    forwarder.CancleEvent(int.Parse(listView1.SelectedItems[0].SubItems[0].Text));
                }
        }

        /// <summary>
        /// Needs a selected row, whose event index is passed to CancleEventObject after
        /// confirmation.
        /// </summary>
        private void removeEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0 &&
            MessageBox.Show("Удалить все события из списка?", "Удалить событие", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                forwarder.CancleEventObject(int.Parse(listView1.SelectedItems[0].SubItems[0].Text));
            }
        }

        /// <summary>
        /// Needs only a non-empty list, not a selection; CancleEventAll takes no index.
        /// </summary>
        private void LoadPermissionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.Items.Count > 0 &&
            MessageBox.Show("Проверить разрешение событий?", "Удалить событие", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                forwarder.CancleEventAll();
        }

        /// <summary>
        /// Runs every 30 s. The pool task blocks in SafeCall while the UI thread starts the reload,
        /// then plays the sound whenever the list is non-empty, so the sound repeats while events
        /// remain.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => {
                SafeCall(new Action(() =>
                {
                    if (listView1.SelectedItems.Count > 0)
                    {
                        var ind = int.Parse(listView1.SelectedItems[0].SubItems[0].Text);
                        StartListLoad(forwarder.events.ListEvents,ind);
                    }else
                        StartListLoad(forwarder.events.ListEvents, -1);
                }));
                if (listView1.Items.Count > 0)
                {
                    PlaySound();
                }
            });
        }

        /// <summary>
        /// Modal; the using block disposes the form after it closes.
        /// </summary>
        private void runCheckingAgain_Click(object sender, EventArgs e)
        {
            using (var form = new FormGenerator())
                form.ShowDialog();
        }

        /// <summary>
        /// Enter acts like the copy item and Delete like the delete item, including its
        /// confirmation; both need a selected row.
        /// </summary>
        private void melvonix_KeyUp(object sender, KeyEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                var key = e.KeyCode;
                if (key == Keys.Return)
                    copyToolStripMenuItem_Click(null, null);
                else if (key == Keys.Delete)
                    removeChosenEventsToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// UseItemStyleForSubItems must be false, or the status cell's colour would be replaced by
        /// the item's style.
        /// </summary>
        private ListViewItem AddStatusItem(string Param, string Status, Color clrcol)
        {
            ListViewItem TPLitem = new ListViewItem(new string[] { Param, Status });
            TPLitem.UseItemStyleForSubItems = false;
            TPLitem.SubItems[1].ForeColor = clrcol;

            return TPLitem;
        }


        /// <summary>
        /// Skips all work while the form is hidden or minimized, or while the first tab is selected
        /// (index 0, or -1 with none), so the status rows are rebuilt only when visible.
        /// </summary>
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            if (tabControl1.SelectedIndex <= 0)
            {
                return;
            }

            List<ListViewItem> ListStatusItems = new List<ListViewItem>();

            // The first three rows show the Kobra8 link and the two clients, green when connected
            // and red otherwise; one row per channel follows.
            bool kobraConnected = forwarder.integrator.KobraStatus == Kobra8Integrator.ConnectionStatus.Connect;
            ListStatusItems.Add(AddStatusItem(MessageConst.Status_Kobra8, (kobraConnected) ? MessageConst.Status_Connecting : MessageConst.Status_Disconnecting, (kobraConnected) ? Color.DarkGreen : Color.Red));

            bool mainConnected = forwarder.client1.IsClientConnected;
            ListStatusItems.Add(AddStatusItem(MessageConst.Status_Client1, (mainConnected) ? MessageConst.Status_Connecting : MessageConst.Status_Disconnecting, (mainConnected) ? Color.DarkGreen : Color.Red));

            bool backupConnected = forwarder.client2.IsClientConnected;
            ListStatusItems.Add(AddStatusItem(MessageConst.Status_Client2, (backupConnected) ? MessageConst.Status_Connecting : MessageConst.Status_Disconnecting, (backupConnected) ? Color.DarkGreen : Color.Red));

            // Takes an array copy so the loop works with a fixed set of channels.
            ItemThread[] threads = forwarder.threads.ListThreads.ToArray();


            for (int i = 0; i < threads.Length; i++)
            {
                var temp = threads[i];
                bool listening = forwarder.threads.GetListenStatus(temp.Index);

                // Status_Channel is formatted with the channel's name, port and prefix, in that
                // order.
                ListStatusItems.Add(AddStatusItem(string.Format(MessageConst.Status_Channel, temp.Name, temp.Port, temp.Prefix.ToString()), ((listening) ? MessageConst.Status_Connecting : MessageConst.Status_Disconnecting), (listening) ? Color.DarkGreen : Color.Red));
            }

            SafeCall(listView2, new Action(() => {
                listView2.BeginUpdate();
                listView2.Items.Clear();
                listView2.Items.AddRange(ListStatusItems.ToArray());
                listView2.EndUpdate();
            }));
        }
        #endregion
        #endregion

        /// <summary>
        /// The tray icon is hidden and disposed before exit. Application.Exit closes the form with
        /// a reason other than UserClosing, so melvonix_FormClosing does not cancel it.
        /// </summary>
        private void closeGARRETOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes != MessageBox.Show(MessageConst.StopMessage, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                return;

            forwarder.logger.WriteLog(MessageConst.StopApp);

            notifyIcon1.Visible = false;
            notifyIcon1.Dispose();

            Application.Exit();
        }

        /// <summary>
        /// The tray menu's close item reuses the main exit path, confirmation included.
        /// </summary>
        private void copyStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeGARRETOToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Brings a hidden window back; this item is the first entry in the tray menu.
        /// </summary>
        private void sendRequestToGSM_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        /// <summary>
        /// A close by the user is cancelled and the window hidden, with a 1000 ms balloon tip. For
        /// any other reason the tray icon is removed and the close goes ahead.
        /// </summary>
        private void melvonix_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                notifyIcon1.ShowBalloonTip(1000, Text, MessageConst.MinimazedYouCanViewProgram, ToolTipIcon.Info);
                return;
            }

            notifyIcon1.Visible = false;
            notifyIcon1.Dispose();
            
        }

        /// <summary>
        /// Right click opens the tray menu at the cursor; left click shows the window again.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                notifyIcon1.ContextMenuStrip.Show(Cursor.Position);
                return;
            }
            if(e.Button == MouseButtons.Left)
            {
                this.Show();
                return;
            }
        }


        private void AboutPogram_Click(object sender, EventArgs e)
        {
            if (AboutForm == null || AboutForm.IsDisposed == true)
            {
                AboutForm = new FormAbout();
                AboutForm.Show();
            }
        }

        /// <summary>
        /// Clicking the current sort column toggles the order; another column becomes the sort
        /// column in ascending order. Example: column 1 ascending, click 1 gives descending; then
        /// click 3 gives column 3 ascending.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == sortColumn || e.Column == -1)
            {
                if (listView1.Sorting != SortOrder.Ascending)
                    listView1.Sorting = SortOrder.Ascending;
                else
                    listView1.Sorting = SortOrder.Descending;
            }
            else
            {
                sortColumn = e.Column;
                listView1.Sorting = SortOrder.Ascending;
            }
            listView1.Sort();
            listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, listView1.Sorting);
        }
    }
}
