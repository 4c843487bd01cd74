/*
 * Lists the event templates held by the forwarder's template manager and edits them through the
 * fields under the list. On load the type combo is filled and the list is built; choosing a row
 * copies that template into the fields, and Add, Save and Delete each call the manager and then
 * rebuild the list from it. Rows are matched to templates through the index in the hidden first
 * column, not through their position in the list.
 */
using System;
using System.Windows.Forms;

namespace MelvoNix
{
    /// <summary>
    /// The event templates: the list, and the fields below it to add a template, or to change or
    /// delete the one chosen in the list.
    /// </summary>
    public class FormTemplates : Form
    {
        private readonly TemplateManager templates;

        public FormTemplates()
        {
            templates = EventForwarder.Instance.templates;
            InitializeComponent();
        }

        private void FormTemplates_Load(object o, EventArgs s)
        {
            // The combo is filled before the list, so it already has its items when choosing a row
            // sets SelectedValue from the template's type.
            FormGenerator.SetDataCombo(comboType, Staticdata.theEvCodeType);
            LoadTemplates();
        }

        private void LoadTemplates()
        {
            listTemplates.BeginUpdate();
            listTemplates.Items.Clear();
            // The loop walks the new array that ToArray makes.
            foreach (var item in templates.ListTenmplate.ToArray())
            {
                // Shows the name of the type entry whose Data equals the template's event type;
                // when no entry matches, the enum value's own ToString text is shown instead.
                var type = Staticdata.theEvCodeType.Find(t => t.Data == item.EventType)?.Name ?? item.EventType.ToString();
                // Subitem 0 holds the template index, which the handlers read back.
                listTemplates.Items.Add(new ListViewItem(new[] { item.Index.ToString(), item.Code, item.Name, type, item.AutoSend ? "Да" : "Нет" }));
            }
            listTemplates.EndUpdate();
        }

        /// <summary>
        /// The index of the chosen template, parsed from the hidden first column, or -1 when no row
        /// is selected; MultiSelect is off, so only the first selected item matters.
        /// </summary>
        private int SelectedIndex => listTemplates.SelectedItems.Count > 0 ? int.Parse(listTemplates.SelectedItems[0].SubItems[0].Text) : -1;

        private void listTemplates_SelectedIndexChanged(object o, EventArgs s)
        {
            // With no row selected this asks for index -1; a null template leaves the fields
            // holding whatever was last shown or typed.
            var item = templates.GetTemplate(SelectedIndex);
            if (item == null)
                return;
            textCode.Text = item.Code;
            textName.Text = item.Name;
            comboType.SelectedValue = item.EventType;
            checkAutoSend.Checked = item.AutoSend;
        }

        /// <summary>
        /// Runs the change when the fields are filled in, then shows the list as stored.
        /// </summary>
        private void Save(Func<ItemTemplate.EventsType, bool> change)
        {
            // The name may stay blank. comboType is a drop-down list, so SelectedItem is null only
            // when no type has been chosen.
            if (string.IsNullOrWhiteSpace(textCode.Text) || comboType.SelectedItem == null)
            {
                MessageBox.Show("Укажите код и тип события.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The chosen item is cast to Staticdata.EvType and its Data goes to the change. A
            // false result only shows a message; the list is rebuilt either way.
            if (!change(((Staticdata.EvType)comboType.SelectedItem).Data))
                MessageBox.Show("Шаблон не сохранён.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            LoadTemplates();
        }

        private void buttonAdd_Click(object o, EventArgs s)
        {
            Save(type => templates.Add(textCode.Text, textName.Text, type, checkAutoSend.Checked));
        }

        private void buttonEdit_Click(object o, EventArgs s)
        {
            // SelectedIndex is read when the change runs, so with no row selected Edit is called
            // with -1 and its result decides the message.
            Save(type => templates.Edit(SelectedIndex, textCode.Text, textName.Text, type, checkAutoSend.Checked));
        }

        private void buttonDelete_Click(object o, EventArgs s)
        {
            // Nothing is deleted without a selected row and a Yes answer.
            if (SelectedIndex == -1 || MessageBox.Show("Удалить выбранный шаблон?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (!templates.Delete(SelectedIndex))
                MessageBox.Show("Шаблон не удалён.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            LoadTemplates();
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
            this.listTemplates = new System.Windows.Forms.ListView();
            this.columnIndex = new System.Windows.Forms.ColumnHeader();
            this.columnCode = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnAutoSend = new System.Windows.Forms.ColumnHeader();
            this.labelCode = new System.Windows.Forms.Label();
            this.textCode = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.checkAutoSend = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listTemplates
            // 
            this.listTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnIndex,
            this.columnCode,
            this.columnName,
            this.columnType,
            this.columnAutoSend});
            this.listTemplates.FullRowSelect = true;
            this.listTemplates.GridLines = true;
            this.listTemplates.HideSelection = false;
            this.listTemplates.Location = new System.Drawing.Point(12, 12);
            this.listTemplates.MultiSelect = false;
            this.listTemplates.Name = "listTemplates";
            this.listTemplates.Size = new System.Drawing.Size(460, 200);
            this.listTemplates.TabIndex = 0;
            this.listTemplates.UseCompatibleStateImageBehavior = false;
            this.listTemplates.View = System.Windows.Forms.View.Details;
            this.listTemplates.SelectedIndexChanged += new System.EventHandler(this.listTemplates_SelectedIndexChanged);
            // 
            // columnIndex
            // 
            this.columnIndex.Text = "№";
            this.columnIndex.Width = 0;
            // 
            // columnCode
            // 
            this.columnCode.Text = "Код";
            this.columnCode.Width = 60;
            // 
            // columnName
            // 
            this.columnName.Text = "Расшифровка";
            this.columnName.Width = 200;
            // 
            // columnType
            // 
            this.columnType.Text = "Тип";
            this.columnType.Width = 120;
            // 
            // columnAutoSend
            // 
            this.columnAutoSend.Text = "Авто";
            this.columnAutoSend.Width = 60;
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(12, 225);
            this.labelCode.Name = "labelCode";
            this.labelCode.Text = "Код";
            // 
            // textCode
            // 
            this.textCode.Location = new System.Drawing.Point(100, 222);
            this.textCode.Name = "textCode";
            this.textCode.Size = new System.Drawing.Size(80, 20);
            this.textCode.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 251);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Расшифровка";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(100, 248);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(372, 20);
            this.textName.TabIndex = 2;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(12, 277);
            this.labelType.Name = "labelType";
            this.labelType.Text = "Тип";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.Location = new System.Drawing.Point(100, 274);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(160, 21);
            this.comboType.TabIndex = 3;
            // 
            // checkAutoSend
            // 
            this.checkAutoSend.AutoSize = true;
            this.checkAutoSend.Location = new System.Drawing.Point(280, 276);
            this.checkAutoSend.Name = "checkAutoSend";
            this.checkAutoSend.TabIndex = 4;
            this.checkAutoSend.Text = "Отправлять автоматически";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(100, 306);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(110, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(216, 306);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(110, 23);
            this.buttonEdit.TabIndex = 6;
            this.buttonEdit.Text = "Сохранить";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(362, 306);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(110, 23);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.Text = "Удалить";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // FormTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 341);
            this.Controls.Add(this.listTemplates);
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.textCode);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.checkAutoSend);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormTemplates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Шаблоны событий";
            this.Load += new System.EventHandler(this.FormTemplates_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listTemplates;
        /// <summary>
        /// Width 0 hides this column on screen while its text still carries each template's index
        /// for SelectedIndex.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnIndex;
        private System.Windows.Forms.ColumnHeader columnCode;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnAutoSend;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.TextBox textCode;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboType;
        private System.Windows.Forms.CheckBox checkAutoSend;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDelete;
        #endregion
    }
}
