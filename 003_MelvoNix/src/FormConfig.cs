/*
 * Shows the application's settings and its list of connection threads, and edits both. On load,
 * LoadSettings copies values from the shared SettingManager into the controls and LoadThreads
 * fills the list from EventForwarder's thread collection. Most change handlers write back to the
 * settings only when their control has focus, so these programmatic copies are not written back.
 * The three code boxes are the exception: they normalize and store on every change. Server
 * settings are saved only through the test buttons, after validation. Thread rows are added or
 * edited in a modal FormThreadEdit, or deleted after a confirmation, and each change rebuilds the
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MelvoNix.Settings;
using Common.DataAssistant.ListTools;

namespace MelvoNix
{
    public partial class FormConfig : Form
    {
        /// <summary>
        /// Shared forwarder whose threads collection is read by LoadThreads and changed by
        /// menuDelete_Click.
        /// </summary>
        private EventForwarder _master;
        /// <summary>
        /// Column index given to ListViewItemComparer. The shown code never assigns it, so it stays
        /// 0, which is the zero-width Index column.
        /// </summary>
        private int _sortColumn;
        private SettingManager _settings;
        #region constructors
        /// <summary>
        /// Both singletons are fetched here, so this form reads and writes the same settings and
        /// thread list as the rest of the application.
        /// </summary>
        public FormConfig()
        {
            _master = EventForwarder.Instance;
            _settings = SettingManager.Instance;
            InitializeComponent();
        }
        #endregion

        #region MsgBox
        /// <summary>
        /// Takes the title first and the message second, the reverse of MessageBox.Show's order,
        /// and shows a modal box with only OK and an error icon.
        /// </summary>
        public static void msg_BOX_ERROR(string title, string msg)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void msg_BOX_EXC(string title, string msg)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void msg_BOX_INF(string title, string msg)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
        #region eventos
        /// <summary>
        /// TopMost is applied before the controls are filled, so the window state matches the
        /// stored flag even though checkWindowToTop's handler ignores the unfocused assignment.
        /// </summary>
        private void FormConfig_Load(object o, EventArgs s)
        {
            TopMost = _settings.WindowToTop;
            LoadSettings();
        }

        /// <summary>
        /// Each assignment raises the control's change event. Focus-guarded handlers ignore these
        /// events. The code boxes' handlers run fully and may store a normalized value, such as an
        /// uppercased code. The numeric Value setter throws if the stored timeout falls outside the
        /// control's Minimum and Maximum, which the designer leaves at their defaults.
        /// </summary>
        private void LoadSettings()
        {
            checkAutoload.Checked = _settings.AutoloadCheck();
            checkWindowToTop.Checked = _settings.WindowToTop;
            checkPushUnWork.Checked = _settings.PushUnWork;
            checkAutoSend.Checked = _settings.AutoSend;
            // Mirrors the rule in checkAutoSend_CheckedChanged: the timeout box is editable only
            // while auto-send is on.
            numericAutoSendTimeout.Enabled = _settings.AutoSend;
            numericAutoSendTimeout.Value = _settings.AutoSendTimeout;
            textCodeHandAlarm.Text = _settings.CodeHandAlarm;
            textCodeHandAlarmFire.Text = _settings.CodeHandAlarmFire;
            textCodeHandAlarmButton.Text = _settings.CodeHandAlarmButton;
            textKobra8Server.Text = _settings.Kobra8Server;
            textKobra8Pud.Text = _settings.Kobra8Pud;
            textSurgardMain.Text = _settings.SurgardMain;
            textSurgardMainPort.Text = _settings.SurgardMainPort.ToString();
            textSurgardDouble.Text = _settings.SurgardDouble;
            textSurgardDoublePort.Text = _settings.SurgardDoublePort.ToString();
            LoadThreads();
        }

        private void LoadThreads()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            // Builds all rows from an array copy first, so the ListView is cleared and refilled in
            // one batched update.
            foreach (var item in _master.threads.ListThreads.ToArray())
            {
                // Sub-item order must match the columns Index, Name, Port, Prefix. The Index
                // column is hidden at width 0 but is parsed back by the edit and delete handlers.
                ListViewItem listViewItem = new ListViewItem(new[] { item.Index.ToString(), item.Name, item.Port.ToString(), item.Prefix.ToString() });
                items.Add(listViewItem);
            }
            listThreads.BeginUpdate();
            listThreads.Items.Clear();
            listThreads.Items.AddRange(items.ToArray());
            listThreads.EndUpdate();
            listThreads.Sort();
            // Assigning ListViewItemSorter makes the ListView sort again with a comparer built
            // from _sortColumn and the current Sorting order.
            listThreads.ListViewItemSorter = new ListViewItemComparer(_sortColumn, listThreads.Sorting);
        }

        /// <summary>
        /// The Focused check separates a user click from the programmatic assignment in
        /// LoadSettings, so loading never writes a setting back.
        /// </summary>
        private void checkAutoload_CheckedChanged(object o, EventArgs s)
        {
            if (checkAutoload.Focused)
                _settings.AutoloadSet(checkAutoload.Checked);
        }

        /// <summary>
        /// Stores the flag and applies it to this window at once.
        /// </summary>
        private void checkWindowToTop_CheckedChanged(object o, EventArgs s)
        {
            if (checkWindowToTop.Focused)
            {
                _settings.WindowToTop = checkWindowToTop.Checked;
                TopMost = _settings.WindowToTop;
            }
        }

        private void checkPushUnWork_CheckedChanged(object o, EventArgs s)
        {
            if (checkPushUnWork.Focused)
                _settings.PushUnWork = checkPushUnWork.Checked;
        }

        private void checkAutoSend_CheckedChanged(object o, EventArgs s)
        {
            if (checkAutoSend.Focused)
                _settings.AutoSend = checkAutoSend.Checked;
            // Runs whether or not the box has focus, so the timeout box follows the checkbox even
            // during LoadSettings.
            numericAutoSendTimeout.Enabled = checkAutoSend.Checked;
        }

        private void numericAutoSendTimeout_ValueChanged(object o, EventArgs s)
        {
            if (numericAutoSendTimeout.Focused)
                _settings.AutoSendTimeout = (int)numericAutoSendTimeout.Value;
        }

        /// <summary>
        /// Uppercases each character and keeps at most four. For example, "ab12c" becomes "AB12".
        /// Assigning Text raises TextChanged again, but that pass produces the same string and
        /// nothing changes, so the recursion stops. The caret is moved to the end because replacing
        /// Text resets it.
        /// </summary>
        private void textCodeHandAlarm_TextChanged(object o, EventArgs s)
        {
            string code = "";
            for (int index = 0; index < textCodeHandAlarm.Text.Length; index++)
            {
                string letter = textCodeHandAlarm.Text.Substring(index, 1).ToUpper();
                code += letter;
            }
            if (code.Length > 4)
                code = code.Substring(0, 4);
            textCodeHandAlarm.Text = code;
            textCodeHandAlarm.SelectionStart = textCodeHandAlarm.Text.Length;
            // A blank or whitespace box stores "FFFF" in the settings while the box itself stays
            // empty.
            _settings.CodeHandAlarm = !String.IsNullOrWhiteSpace(textCodeHandAlarm.Text) ? textCodeHandAlarm.Text : "FFFF";
        }

        /// <summary>
        /// Same normalization as textCodeHandAlarm_TextChanged: uppercase, at most four characters,
        /// caret at the end.
        /// </summary>
        private void textCodeHandAlarmFire_TextChanged(object o, EventArgs s)
        {
            string code = "";
            for (int index = 0; index < textCodeHandAlarmFire.Text.Length;
                index++)
            {
                string letter =
                    textCodeHandAlarmFire.Text.Substring(index, 1).ToUpper();
                code += letter;
            }
            if (code.Length > 4)
                code = code.Substring(0, 4);
            textCodeHandAlarmFire.Text = code;
            textCodeHandAlarmFire.SelectionStart = textCodeHandAlarmFire.Text.Length;
            _settings.CodeHandAlarmFire = !String.IsNullOrWhiteSpace(textCodeHandAlarmFire.Text) ? textCodeHandAlarmFire.Text : "FFFF";
        }

        private void textCodeHandAlarmButton_TextChanged(object o, EventArgs s)
        {
            string code = "";
            for (int index = 0; index < textCodeHandAlarmButton.Text.Length;
                index++)
            {
                string letter =
                    textCodeHandAlarmButton.Text.Substring(index, 1).ToUpper();
                code += letter;
            }
            if (code.Length > 4)
                code = code.Substring(0, 4);
            textCodeHandAlarmButton.Text = code;
            textCodeHandAlarmButton.SelectionStart = textCodeHandAlarmButton.Text.Length;
            // The default for this code is "FFF7", unlike the "FFFF" used by the other two codes.
            _settings.CodeHandAlarmButton = !String.IsNullOrWhiteSpace(textCodeHandAlarmButton.Text) ? textCodeHandAlarmButton.Text : "FFF7";
        }

        private void tabParameters_Click(object o, EventArgs s)
        {
        }

        /// <summary>
        /// Requires both fields to be non-blank and the second to pass StringIsNum.Validate. There
        /// is no range check here, and the value is stored as text rather than parsed. The success
        /// message asks for a restart before the change takes effect.
        /// </summary>
        private void buttonKobra8_Click(object o, EventArgs s)
        {
            if (String.IsNullOrWhiteSpace(textKobra8Server.Text)
                || String.IsNullOrWhiteSpace(textKobra8Pud.Text))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            if (!Common.DataAssistant.Validate.StringIsNum.Validate(textKobra8Pud.Text, false))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            _settings.Kobra8Server = textKobra8Server.Text;
            _settings.Kobra8Pud = textKobra8Pud.Text;
            msg_BOX_INF(
                "SURGARD INTERFACE FILTER - ZALDENO",
                "SERVIDOR CONFIGURADO COM SUCESSO. SE VOCÊ QUER QUE A ALTERAÇÃO TENHA IMEDIATO EFEITO, REINICIE O APLICATIVO");
        }

        private void buttonSurgardMain_Click(object o, EventArgs s)
        {
            if (string.IsNullOrWhiteSpace(textSurgardMain.Text)
                || string.IsNullOrWhiteSpace(textSurgardMainPort.Text))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            if (!Common.DataAssistant.Validate.StringIsNum.Validate(textSurgardMainPort.Text, false))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            // Reached only after the numeric check. The range checks that follow reject 0 and
            // anything above 65535. For example, "70000" passes the numeric check but is rejected
            // by the upper bound.
            int port = int.Parse(textSurgardMainPort.Text);
            if (port < 1)
            {
                msg_BOX_ERROR("ZALDENO ERRO","Porta inválida");
                return;
            }
            if (port > 65535)
            {
                msg_BOX_ERROR("ZALDENO ERRO","Porta inválida");
                return;
            }
            // Nothing is stored unless every check passed, so a rejected test leaves the saved
            // server and port untouched.
            _settings.SurgardMain = textSurgardMain.Text;
            _settings.SurgardMainPort = port;
            msg_BOX_INF(
                "SURGARD INTERFACE FILTER - ZALDENO",
                "SERVIDOR CONFIGURADO COM SUCESSO. SE VOCÊ QUER QUE A ALTERAÇÃO TENHA IMEDIATO EFEITO, REINICIE O APLICATIVO");
        }

        /// <summary>
        /// Same validation and storage as buttonSurgardMain_Click, applied to the second server and
        /// port.
        /// </summary>
        private void buttonSurgardDouble_Click(object o, EventArgs s)
        {
            if (string.IsNullOrWhiteSpace(textSurgardDouble.Text)
                || string.IsNullOrWhiteSpace(textSurgardDoublePort.Text))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            if (!Common.DataAssistant.Validate.StringIsNum.Validate(textSurgardDoublePort.Text, false))
            {
                msg_BOX_ERROR("ZALDENO ERRO", "Porta inválida");
                return;
            }
            int port = int.Parse(textSurgardDoublePort.Text);
            if (port < 1)
            {
                msg_BOX_ERROR("ZALDENO ERRO","Porta inválida");
                return;
            }
            if (port > 65535)
            {
                msg_BOX_ERROR("ZALDENO ERRO","Porta inválida");
                return;
            }
            _settings.SurgardDouble = textSurgardDouble.Text;
            _settings.SurgardDoublePort = port;
            msg_BOX_INF(
                "SURGARD INTERFACE FILTER - ZALDENO",
                "SERVIDOR CONFIGURADO COM SUCESSO. SE VOCÊ QUER QUE A ALTERAÇÃO TENHA IMEDIATO EFEITO, REINICIE O APLICATIVO");
        }

        private void textSurgardDoublePort_TextChanged(object o, EventArgs s)
        {
            // The caret position goes to FilterInt by ref, so it can be adjusted for removed
            // characters and restored after Text is replaced.
            int position = textSurgardDoublePort.SelectionStart;
            textSurgardDoublePort.Text = Common.DataAssistant.Filters.StringIsNum.FilterInt(textSurgardDoublePort.Text, ref position, 5, false);
            textSurgardDoublePort.SelectionStart = position;
        }

        private void textSurgardMain_TextChanged(object o, EventArgs s)
        {
        }

        private void textSurgardMainPort_TextChanged(object o, EventArgs s)
        {
            int position = textSurgardMainPort.SelectionStart;
            textSurgardMainPort.Text = Common.DataAssistant.Filters.StringIsNum.FilterInt(textSurgardMainPort.Text, ref position, 5, false);
            textSurgardMainPort.SelectionStart = position;
        }

        private void textSurgardDouble_TextChanged(object o, EventArgs s)
        {
        }

        /// <summary>
        /// Edit and Delete are enabled only when a row is selected. MultiSelect is off, so at most
        /// one row is selected.
        /// </summary>
        private void contextMenuThreads_Opening(object o, CancelEventArgs s)
        {
            menuEdit.Enabled = listThreads.SelectedItems.Count > 0;
            menuDelete.Enabled = listThreads.SelectedItems.Count > 0;
        }

        private void menuNew_Click(object o, EventArgs s)
        {
            // Passing -1 asks FormThreadEdit for a new entry. The list is rebuilt only when the
            // dialog returns OK.
            using (var form = new FormThreadEdit(-1))
                if (form.ShowDialog() == DialogResult.OK)
                    LoadThreads();
        }

        private void textKobra8Pud_TextChanged(object o, EventArgs s)
        {
        }

        private void menuEdit_Click(object o, EventArgs s)
        {
            if (listThreads.SelectedItems.Count > 0)
            {
                // The hidden Index cell of the selected row identifies the thread to edit.
                using (var form = new FormThreadEdit(int.Parse(listThreads.SelectedItems[0].SubItems[0].Text)))
                    if (form.ShowDialog() == DialogResult.OK)
                        LoadThreads();
            }
        }
        private void menuDelete_Click(object o, EventArgs s)
        {
            if (listThreads.SelectedItems.Count > 0)
            {
                // The index is read from the hidden first column before asking. Anything other
                // than Yes leaves the thread list unchanged.
                int index = int.Parse(listThreads.SelectedItems[0].SubItems[0].Text);
                if (MessageBox.Show("Certeza que deseja deletar este item?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                _master.threads.Delete(index);
                LoadThreads();
            }
        }

        private void listThreads_MouseDoubleClick(object o, MouseEventArgs s)
        {
            // Passes nulls because menuEdit_Click ignores its arguments and acts on the current
            // selection. A double-click with no row selected does nothing.
            menuEdit_Click(null, null);
        }

        #endregion
        #region método Dispose

        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu, which was created with it in
            // InitializeComponent, so disposing the container also releases the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
