/*
 * Shows a small tool window where the user picks a generation channel, types a numeric zone and
 * picks an event type, then, after a confirmation, asks EventForwarder to generate that event. On
 * load, the channel list is built from EventForwarder's thread list and the event types come from
 * a static list, both bound through SetDataCombo. The window stays on top if the settings say so,
 * and is kept out of the Alt-Tab list through its extended window style.
 */
using MelvoNix.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MelvoNix
{
    public class FormGenerator : Form
    {
        #region code para salir de la lista de alt tab
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        #endregion

        /// <summary>
        /// Reading this.Handle here makes WinForms create the window handle before
        /// InitializeComponent runs, so the style change applies to the handle the form then uses.
        /// </summary>
        public FormGenerator()
        {
            // mantener este formulario a la vista
            this.TopMost = SettingManager.Instance.WindowToTop;

            // anular en entrada de alt-tab list
            HideFromAltTab(this.Handle);

            InitializeComponent();
        }

        #region HideFromAltTab method (0x80 is WS_EX_TOOLWINDOW style)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void HideFromAltTab(IntPtr Handle)
        {
            // Index -20 is GWL_EXSTYLE: the current extended style is read, the tool-window bit is
            // OR-ed in and written back, so the other style bits are kept.
            SetWindowLong(Handle, -20, GetWindowLong(Handle, -20) | 128);
        }
        #endregion

        /// <summary>
        /// Set ComboBox Values
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDataCombo(ComboBox obj, object data)
        {
            // Items must expose Name and Data properties for the display and value members to
            // bind. Clearing SelectedItem afterwards removes the selection that binding sets on
            // its own, so callers pick the index themselves.
            obj.DataSource = data;
            obj.DisplayMember = "Name";
            obj.ValueMember = "Data";
            obj.SelectedItem = null;
        }

        #region cargar comboboxes
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormGenerator_Load(object o, EventArgs s)
        {
            // Each thread's Index becomes the value behind its Name, and that value is what
            // Generate_Click later sends as the thread number.
            var dat = EventForwarder.Instance.threads.ListThreads.ToArray();

            List<Staticdata.ThrPref> thr_pref = new List<Staticdata.ThrPref>();

            foreach (var d in dat)
            {
                thr_pref.Add(new Staticdata.ThrPref() { Name = d.Name, Data = d.Index });
            }

            SetDataCombo(Thread_Selector, thr_pref);

            // The first channel is selected only when one exists; an empty list leaves nothing
            // selected, and Generate_Click then stops with a warning.
            if (thr_pref.Count > 0)
            {
                Thread_Selector.SelectedIndex = 0;
            }

            SetDataCombo(Event_Selector, Staticdata.theEvCodeTypeGeneration);

            // This expects the event-type list to have at least two entries; index 1 selects the
            // second one as the default.
            Event_Selector.SelectedIndex = 1;
        }
        #endregion

        #region verifica que solo sean numeros los caracteres ingresados
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Zone_TextBox_TextChanged(object o, EventArgs s)
        {
            // Replacing Text moves the caret, so its position is saved first and passed by ref so
            // the filter can shift it to match any characters it removes.
            int startPos = Zone_TextBox.SelectionStart;//store the current text caret position.

            Zone_TextBox.Text = Common.DataAssistant.Filters.StringIsNum.FilterInt(Zone_TextBox.Text, ref startPos, 5, false);

            Zone_TextBox.SelectionStart = startPos;//restore the caret pos.
        }
        #endregion

        #region manejador del boton
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Generate_Click(object o, EventArgs s)
        {
            int thread;
            ItemTemplate.EventsType type;

            // Checks run in this order, and each failure shows a warning and returns before
            // anything is generated.
            if (Thread_Selector.SelectedItem == null)
            {
                MessageBox.Show("Seleccionar un Dispositivo", "Faltan Datos", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (Zone_TextBox.Text.Length == 0)
            {
                MessageBox.Show("Falta Ingresar una Nro de Zona", "Faltan Datos", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (Event_Selector.SelectedItem == null)
            {
                MessageBox.Show("Seleccionar un Evento", "Faltan Datos", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // These casts rely on the bound items being ThrPref and EvType, as set up in
            // FormGenerator_Load.
            thread = ((Staticdata.ThrPref)Thread_Selector.SelectedItem).Data;

            type = ((Staticdata.EvType)Event_Selector.SelectedItem).Data;
            
            if (MessageBox.Show("¿Generar Evento: " + Zone_TextBox.Text + "?", "Generar?", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    != DialogResult.Yes)
            {
                return;
            }

            // The form closes only after a generation request was made; choosing No in the
            // confirmation leaves it open.
            EventForwarder.Instance.GeneratEvent(thread, Zone_TextBox.Text, type);

            MessageBox.Show("Se puede llenar la cola", "Esta lleno!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            this.Close();
        }
        #endregion

        #region apretar enter desde el textbox
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Zone_TextBox_KeyUp(object o, KeyEventArgs s)
        {
            if (s.KeyCode == Keys.Return)
            {
                // Null arguments work here because Generate_Click never reads its parameters.
                Generate_Click(null, null);
            }
        }
        #endregion

        #region al cerrar el input

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
  
        #endregion

        #region Codigo de la plataforma
        private System.ComponentModel.IContainer components = null;

        [MethodImpl(MethodImplOptions.NoInlining)] private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGenerator));

            this.Zone_Lbl = new System.Windows.Forms.Label();
            this.Zone_TextBox = new System.Windows.Forms.TextBox();
            this.Generate = new System.Windows.Forms.Button();
            this.Event_Selector = new System.Windows.Forms.ComboBox();
            this.Type_Lbl = new System.Windows.Forms.Label();
            this.Thread_Selector = new System.Windows.Forms.ComboBox();
            this.Thread_Lbl = new System.Windows.Forms.Label();

            this.SuspendLayout();

            this.Zone_Lbl.AutoSize = true;
            this.Zone_Lbl.Location = new System.Drawing.Point(13, 50);
            this.Zone_Lbl.Name = "Zone_Lbl";
            this.Zone_Lbl.Size = new System.Drawing.Size(135, 13);
            this.Zone_Lbl.TabIndex = 0;
            this.Zone_Lbl.Text = "Zonas/Usuarios Presentes";

            this.Zone_TextBox.Location = new System.Drawing.Point(185, 47);
            this.Zone_TextBox.Name = "Zone_TextBox";
            this.Zone_TextBox.Size = new System.Drawing.Size(124, 20);
            this.Zone_TextBox.TabIndex = 2;
            this.Zone_TextBox.TextChanged += new System.EventHandler(Zone_TextBox_TextChanged);
            this.Zone_TextBox.KeyUp += new KeyEventHandler(Zone_TextBox_KeyUp);

            this.Generate.Location = new System.Drawing.Point(185, 112);
            this.Generate.Name = "Generate";
            this.Generate.Size = new System.Drawing.Size(124, 23);
            this.Generate.TabIndex = 4;
            this.Generate.Text = "&Generar";
            this.Generate.UseVisualStyleBackColor = true;
            this.Generate.Click += new System.EventHandler(Generate_Click);

            this.Event_Selector.FormattingEnabled = true;
            this.Event_Selector.Location = new System.Drawing.Point(185, 81);
            this.Event_Selector.Name = "Event_Selector";
            this.Event_Selector.Size = new System.Drawing.Size(124, 21);
            this.Event_Selector.TabIndex = 3;

            this.Type_Lbl.AutoSize = true;
            this.Type_Lbl.Location = new System.Drawing.Point(13, 84);
            this.Type_Lbl.Name = "Type_Lbl";
            this.Type_Lbl.Size = new System.Drawing.Size(72, 13);
            this.Type_Lbl.TabIndex = 0;
            this.Type_Lbl.Text = "Tipo de Evento";

            this.Thread_Selector.FormattingEnabled = true;
            this.Thread_Selector.Location = new System.Drawing.Point(185, 12);
            this.Thread_Selector.Name = "Thread_Selector";
            this.Thread_Selector.Size = new System.Drawing.Size(124, 21);
            this.Thread_Selector.TabIndex = 1;

            this.Thread_Lbl.AutoSize = true;
            this.Thread_Lbl.Location = new System.Drawing.Point(13, 15);
            this.Thread_Lbl.Name = "Thread_Lbl";
            this.Thread_Lbl.Size = new System.Drawing.Size(107, 13);
            this.Thread_Lbl.TabIndex = 0;
            this.Thread_Lbl.Text = "Canal Generacion:";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 159);
            this.Controls.Add(this.Thread_Selector);
            this.Controls.Add(this.Event_Selector);
            this.Controls.Add(this.Generate);
            this.Controls.Add(this.Zone_TextBox);
            this.Controls.Add(this.Type_Lbl);
            this.Controls.Add(this.Thread_Lbl);
            this.Controls.Add(this.Zone_Lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_Generator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generador";
            this.Load += new System.EventHandler(FormGenerator_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Zone_Lbl;
        private System.Windows.Forms.TextBox Zone_TextBox;
        private System.Windows.Forms.Button Generate;
        private System.Windows.Forms.ComboBox Thread_Selector;
        private System.Windows.Forms.Label Type_Lbl;
        private System.Windows.Forms.ComboBox Event_Selector;
        private System.Windows.Forms.Label Thread_Lbl;
        #endregion

    }
}
