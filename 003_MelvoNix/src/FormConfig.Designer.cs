namespace MelvoNix
{
    partial class FormConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfig));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabParameters = new System.Windows.Forms.TabPage();
            this.textCodeHandAlarmButton = new System.Windows.Forms.TextBox();
            this.labelCodeHandAlarmButton = new System.Windows.Forms.Label();
            this.textCodeHandAlarmFire = new System.Windows.Forms.TextBox();
            this.labelCodeHandAlarmFire = new System.Windows.Forms.Label();
            this.textCodeHandAlarm = new System.Windows.Forms.TextBox();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.numericAutoSendTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelCodeHandAlarm = new System.Windows.Forms.Label();
            this.labelAutoSendTimeout = new System.Windows.Forms.Label();
            this.checkPushUnWork = new System.Windows.Forms.CheckBox();
            this.labelPushUnWork = new System.Windows.Forms.Label();
            this.checkAutoSend = new System.Windows.Forms.CheckBox();
            this.labelAutoSend = new System.Windows.Forms.Label();
            this.checkWindowToTop = new System.Windows.Forms.CheckBox();
            this.labelWindowToTop = new System.Windows.Forms.Label();
            this.checkAutoload = new System.Windows.Forms.CheckBox();
            this.labelAutoload = new System.Windows.Forms.Label();
            this.tabConnections = new System.Windows.Forms.TabPage();
            this.listThreads = new System.Windows.Forms.ListView();
            this.columnIndex = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnPort = new System.Windows.Forms.ColumnHeader();
            this.columnPrefix = new System.Windows.Forms.ColumnHeader();
            this.contextMenuThreads = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.groupSurgardDouble = new System.Windows.Forms.GroupBox();
            this.buttonSurgardDouble = new System.Windows.Forms.Button();
            this.textSurgardDouble = new System.Windows.Forms.TextBox();
            this.textSurgardDoublePort = new System.Windows.Forms.TextBox();
            this.labelSurgardDoublePort = new System.Windows.Forms.Label();
            this.labelSurgardDouble = new System.Windows.Forms.Label();
            this.groupSurgardMain = new System.Windows.Forms.GroupBox();
            this.buttonSurgardMain = new System.Windows.Forms.Button();
            this.textSurgardMain = new System.Windows.Forms.TextBox();
            this.textSurgardMainPort = new System.Windows.Forms.TextBox();
            this.labelSurgardMainPort = new System.Windows.Forms.Label();
            this.labelSurgardMain = new System.Windows.Forms.Label();
            this.groupKobra8 = new System.Windows.Forms.GroupBox();
            this.buttonKobra8 = new System.Windows.Forms.Button();
            this.textKobra8Server = new System.Windows.Forms.TextBox();
            this.textKobra8Pud = new System.Windows.Forms.TextBox();
            this.labelKobra8Pud = new System.Windows.Forms.Label();
            this.labelKobra8Server = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.tabParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericAutoSendTimeout)).BeginInit();
            this.tabConnections.SuspendLayout();
            this.contextMenuThreads.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.groupSurgardDouble.SuspendLayout();
            this.groupSurgardMain.SuspendLayout();
            this.groupKobra8.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabParameters);
            this.tabControl.Controls.Add(this.tabConnections);
            this.tabControl.Controls.Add(this.tabOptions);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(415, 413);
            this.tabControl.TabIndex = 0;
            // 
            // tabParameters
            // 
            this.tabParameters.Controls.Add(this.textCodeHandAlarmButton);
            this.tabParameters.Controls.Add(this.labelCodeHandAlarmButton);
            this.tabParameters.Controls.Add(this.textCodeHandAlarmFire);
            this.tabParameters.Controls.Add(this.labelCodeHandAlarmFire);
            this.tabParameters.Controls.Add(this.textCodeHandAlarm);
            this.tabParameters.Controls.Add(this.labelSeconds);
            this.tabParameters.Controls.Add(this.numericAutoSendTimeout);
            this.tabParameters.Controls.Add(this.labelCodeHandAlarm);
            this.tabParameters.Controls.Add(this.labelAutoSendTimeout);
            this.tabParameters.Controls.Add(this.checkPushUnWork);
            this.tabParameters.Controls.Add(this.labelPushUnWork);
            this.tabParameters.Controls.Add(this.checkAutoSend);
            this.tabParameters.Controls.Add(this.labelAutoSend);
            this.tabParameters.Controls.Add(this.checkWindowToTop);
            this.tabParameters.Controls.Add(this.labelWindowToTop);
            this.tabParameters.Controls.Add(this.checkAutoload);
            this.tabParameters.Controls.Add(this.labelAutoload);
            this.tabParameters.Location = new System.Drawing.Point(4, 22);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabParameters.Size = new System.Drawing.Size(407, 387);
            this.tabParameters.TabIndex = 0;
            this.tabParameters.Text = "Parâmetros";
            this.tabParameters.UseVisualStyleBackColor = true;
            this.tabParameters.Click += new System.EventHandler(this.tabParameters_Click);
            // 
            // textCodeHandAlarmButton
            // 
            this.textCodeHandAlarmButton.Location = new System.Drawing.Point(243, 212);
            this.textCodeHandAlarmButton.Name = "textCodeHandAlarmButton";
            this.textCodeHandAlarmButton.Size = new System.Drawing.Size(58, 20);
            this.textCodeHandAlarmButton.TabIndex = 8;
            this.textCodeHandAlarmButton.TextChanged += new System.EventHandler(this.textCodeHandAlarmButton_TextChanged);
            // 
            // labelCodeHandAlarmButton
            // 
            this.labelCodeHandAlarmButton.AutoSize = true;
            this.labelCodeHandAlarmButton.Location = new System.Drawing.Point(17, 215);
            this.labelCodeHandAlarmButton.Name = "labelCodeHandAlarmButton";
            this.labelCodeHandAlarmButton.Size = new System.Drawing.Size(156, 13);
            this.labelCodeHandAlarmButton.TabIndex = 11;
            this.labelCodeHandAlarmButton.Text = "Código de botão de pânico";
            // 
            // textCodeHandAlarmFire
            // 
            this.textCodeHandAlarmFire.Location = new System.Drawing.Point(243, 144);
            this.textCodeHandAlarmFire.Name = "textCodeHandAlarmFire";
            this.textCodeHandAlarmFire.Size = new System.Drawing.Size(58, 20);
            this.textCodeHandAlarmFire.TabIndex = 6;
            this.textCodeHandAlarmFire.TextChanged += new System.EventHandler(this.textCodeHandAlarmFire_TextChanged);
            // 
            // labelCodeHandAlarmFire
            // 
            this.labelCodeHandAlarmFire.AutoSize = true;
            this.labelCodeHandAlarmFire.Location = new System.Drawing.Point(17, 147);
            this.labelCodeHandAlarmFire.Name = "labelCodeHandAlarmFire";
            this.labelCodeHandAlarmFire.Size = new System.Drawing.Size(169, 13);
            this.labelCodeHandAlarmFire.TabIndex = 11;
            this.labelCodeHandAlarmFire.Text = "Código de incêndio";
            // 
            // textCodeHandAlarm
            // 
            this.textCodeHandAlarm.Location = new System.Drawing.Point(243, 178);
            this.textCodeHandAlarm.Name = "textCodeHandAlarm";
            this.textCodeHandAlarm.Size = new System.Drawing.Size(58, 20);
            this.textCodeHandAlarm.TabIndex = 7;
            this.textCodeHandAlarm.TextChanged += new System.EventHandler(this.textCodeHandAlarm_TextChanged);
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.Location = new System.Drawing.Point(307, 113);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Size = new System.Drawing.Size(37, 13);
            this.labelSeconds.TabIndex = 9;
            this.labelSeconds.Text = "seg";
            // 
            // numericAutoSendTimeout
            // 
            this.numericAutoSendTimeout.Location = new System.Drawing.Point(243, 110);
            this.numericAutoSendTimeout.Name = "numericAutoSendTimeout";
            this.numericAutoSendTimeout.Size = new System.Drawing.Size(58, 20);
            this.numericAutoSendTimeout.TabIndex = 5;
            this.numericAutoSendTimeout.ValueChanged += new System.EventHandler(this.numericAutoSendTimeout_ValueChanged);
            // 
            // labelCodeHandAlarm
            // 
            this.labelCodeHandAlarm.AutoSize = true;
            this.labelCodeHandAlarm.Location = new System.Drawing.Point(17, 181);
            this.labelCodeHandAlarm.Name = "labelCodeHandAlarm";
            this.labelCodeHandAlarm.Size = new System.Drawing.Size(177, 13);
            this.labelCodeHandAlarm.TabIndex = 7;
            this.labelCodeHandAlarm.Text = "Código de pânico";
            // 
            // labelAutoSendTimeout
            // 
            this.labelAutoSendTimeout.AutoSize = true;
            this.labelAutoSendTimeout.Location = new System.Drawing.Point(17, 113);
            this.labelAutoSendTimeout.Name = "labelAutoSendTimeout";
            this.labelAutoSendTimeout.Size = new System.Drawing.Size(156, 13);
            this.labelAutoSendTimeout.TabIndex = 7;
            this.labelAutoSendTimeout.Text = "Tempo de envio automático";
            // 
            // checkPushUnWork
            // 
            this.checkPushUnWork.AutoSize = true;
            this.checkPushUnWork.Location = new System.Drawing.Point(243, 59);
            this.checkPushUnWork.Name = "checkPushUnWork";
            this.checkPushUnWork.Size = new System.Drawing.Size(15, 14);
            this.checkPushUnWork.TabIndex = 3;
            this.checkPushUnWork.UseVisualStyleBackColor = true;
            this.checkPushUnWork.CheckedChanged += new System.EventHandler(this.checkPushUnWork_CheckedChanged);
            // 
            // labelPushUnWork
            // 
            this.labelPushUnWork.AutoSize = true;
            this.labelPushUnWork.Location = new System.Drawing.Point(17, 60);
            this.labelPushUnWork.Name = "labelPushUnWork";
            this.labelPushUnWork.Size = new System.Drawing.Size(221, 13);
            this.labelPushUnWork.TabIndex = 4;
            this.labelPushUnWork.Text = "Enviar eventos não tratados";
            // 
            // checkAutoSend
            // 
            this.checkAutoSend.AutoSize = true;
            this.checkAutoSend.Location = new System.Drawing.Point(243, 83);
            this.checkAutoSend.Name = "checkAutoSend";
            this.checkAutoSend.Size = new System.Drawing.Size(15, 14);
            this.checkAutoSend.TabIndex = 4;
            this.checkAutoSend.UseVisualStyleBackColor = true;
            this.checkAutoSend.CheckedChanged += new System.EventHandler(this.checkAutoSend_CheckedChanged);
            // 
            // labelAutoSend
            // 
            this.labelAutoSend.AutoSize = true;
            this.labelAutoSend.Location = new System.Drawing.Point(17, 84);
            this.labelAutoSend.Name = "labelAutoSend";
            this.labelAutoSend.Size = new System.Drawing.Size(190, 13);
            this.labelAutoSend.TabIndex = 2;
            this.labelAutoSend.Text = "Cancelar ao reconectar a mesma linha";
            // 
            // checkWindowToTop
            // 
            this.checkWindowToTop.AutoSize = true;
            this.checkWindowToTop.Location = new System.Drawing.Point(243, 35);
            this.checkWindowToTop.Name = "checkWindowToTop";
            this.checkWindowToTop.Size = new System.Drawing.Size(15, 14);
            this.checkWindowToTop.TabIndex = 2;
            this.checkWindowToTop.UseVisualStyleBackColor = true;
            this.checkWindowToTop.CheckedChanged += new System.EventHandler(this.checkWindowToTop_CheckedChanged);
            // 
            // labelWindowToTop
            // 
            this.labelWindowToTop.AutoSize = true;
            this.labelWindowToTop.Location = new System.Drawing.Point(17, 36);
            this.labelWindowToTop.Name = "labelWindowToTop";
            this.labelWindowToTop.Size = new System.Drawing.Size(169, 13);
            this.labelWindowToTop.TabIndex = 0;
            this.labelWindowToTop.Text = "Manter janela no topo";
            // 
            // checkAutoload
            // 
            this.checkAutoload.AutoSize = true;
            this.checkAutoload.Location = new System.Drawing.Point(243, 11);
            this.checkAutoload.Name = "checkAutoload";
            this.checkAutoload.Size = new System.Drawing.Size(15, 14);
            this.checkAutoload.TabIndex = 1;
            this.checkAutoload.UseVisualStyleBackColor = true;
            this.checkAutoload.CheckedChanged += new System.EventHandler(this.checkAutoload_CheckedChanged);
            // 
            // labelAutoload
            // 
            this.labelAutoload.AutoSize = true;
            this.labelAutoload.Location = new System.Drawing.Point(17, 12);
            this.labelAutoload.Name = "labelAutoload";
            this.labelAutoload.Size = new System.Drawing.Size(151, 13);
            this.labelAutoload.TabIndex = 0;
            this.labelAutoload.Text = "Filtrar Pacotes com Prefixo";
            // 
            // tabConnections
            // 
            this.tabConnections.Controls.Add(this.listThreads);
            this.tabConnections.Location = new System.Drawing.Point(4, 22);
            this.tabConnections.Name = "tabConnections";
            this.tabConnections.Padding = new System.Windows.Forms.Padding(3);
            this.tabConnections.Size = new System.Drawing.Size(407, 387);
            this.tabConnections.TabIndex = 1;
            this.tabConnections.Text = "Conexões";
            this.tabConnections.UseVisualStyleBackColor = true;
            // 
            // listThreads
            // 
            this.listThreads.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnIndex,
            this.columnName,
            this.columnPort,
            this.columnPrefix});
            this.listThreads.ContextMenuStrip = this.contextMenuThreads;
            this.listThreads.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listThreads.FullRowSelect = true;
            this.listThreads.GridLines = true;
            this.listThreads.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listThreads.HideSelection = false;
            this.listThreads.Location = new System.Drawing.Point(3, 3);
            this.listThreads.MultiSelect = false;
            this.listThreads.Name = "listThreads";
            this.listThreads.Size = new System.Drawing.Size(401, 381);
            this.listThreads.TabIndex = 0;
            this.listThreads.UseCompatibleStateImageBehavior = false;
            this.listThreads.View = System.Windows.Forms.View.Details;
            this.listThreads.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listThreads_MouseDoubleClick);
            // 
            // columnIndex
            // 
            this.columnIndex.Text = "Index";
            this.columnIndex.Width = 0;
            // 
            // columnName
            // 
            this.columnName.Text = "Nome";
            this.columnName.Width = 236;
            // 
            // columnPort
            // 
            this.columnPort.Text = "Porta";
            this.columnPort.Width = 88;
            // 
            // columnPrefix
            // 
            this.columnPrefix.Text = "Prefixo";
            this.columnPrefix.Width = 65;
            // 
            // contextMenuThreads
            // 
            this.contextMenuThreads.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNew,
            this.menuEdit,
            this.menuDelete});
            this.contextMenuThreads.Name = "contextMenuStrip1";
            this.contextMenuThreads.Size = new System.Drawing.Size(129, 70);
            this.contextMenuThreads.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuThreads_Opening);
            // 
            // menuNew
            // 
            this.menuNew.Name = "menuNew";
            this.menuNew.Size = new System.Drawing.Size(128, 22);
            this.menuNew.Text = "Novo";
            this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(128, 22);
            this.menuEdit.Text = "Editar";
            this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(128, 22);
            this.menuDelete.Text = "Excluir";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.groupSurgardDouble);
            this.tabOptions.Controls.Add(this.groupSurgardMain);
            this.tabOptions.Controls.Add(this.groupKobra8);
            this.tabOptions.Location = new System.Drawing.Point(4, 22);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabOptions.Size = new System.Drawing.Size(407, 387);
            this.tabOptions.TabIndex = 2;
            this.tabOptions.Text = "Opções";
            this.tabOptions.UseVisualStyleBackColor = true;
            // 
            // groupSurgardDouble
            // 
            this.groupSurgardDouble.Controls.Add(this.buttonSurgardDouble);
            this.groupSurgardDouble.Controls.Add(this.textSurgardDouble);
            this.groupSurgardDouble.Controls.Add(this.textSurgardDoublePort);
            this.groupSurgardDouble.Controls.Add(this.labelSurgardDoublePort);
            this.groupSurgardDouble.Controls.Add(this.labelSurgardDouble);
            this.groupSurgardDouble.Location = new System.Drawing.Point(8, 258);
            this.groupSurgardDouble.Name = "groupSurgardDouble";
            this.groupSurgardDouble.Size = new System.Drawing.Size(393, 120);
            this.groupSurgardDouble.TabIndex = 39;
            this.groupSurgardDouble.TabStop = false;
            this.groupSurgardDouble.Text = "Linha PUD";
            // 
            // buttonSurgardDouble
            // 
            this.buttonSurgardDouble.Location = new System.Drawing.Point(280, 87);
            this.buttonSurgardDouble.Name = "buttonSurgardDouble";
            this.buttonSurgardDouble.Size = new System.Drawing.Size(91, 23);
            this.buttonSurgardDouble.TabIndex = 9;
            this.buttonSurgardDouble.Text = "Testar";
            this.buttonSurgardDouble.UseVisualStyleBackColor = true;
            this.buttonSurgardDouble.Click += new System.EventHandler(this.buttonSurgardDouble_Click);
            // 
            // textSurgardDouble
            // 
            this.textSurgardDouble.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textSurgardDouble.Location = new System.Drawing.Point(215, 19);
            this.textSurgardDouble.MaximumSize = new System.Drawing.Size(500, 20);
            this.textSurgardDouble.Name = "textSurgardDouble";
            this.textSurgardDouble.Size = new System.Drawing.Size(156, 20);
            this.textSurgardDouble.TabIndex = 7;
            this.textSurgardDouble.TextChanged += new System.EventHandler(this.textSurgardDouble_TextChanged);
            // 
            // textSurgardDoublePort
            // 
            this.textSurgardDoublePort.Location = new System.Drawing.Point(280, 53);
            this.textSurgardDoublePort.Name = "textSurgardDoublePort";
            this.textSurgardDoublePort.Size = new System.Drawing.Size(91, 20);
            this.textSurgardDoublePort.TabIndex = 8;
            this.textSurgardDoublePort.TextChanged += new System.EventHandler(this.textSurgardDoublePort_TextChanged);
            // 
            // labelSurgardDoublePort
            // 
            this.labelSurgardDoublePort.AutoSize = true;
            this.labelSurgardDoublePort.Location = new System.Drawing.Point(17, 56);
            this.labelSurgardDoublePort.Name = "labelSurgardDoublePort";
            this.labelSurgardDoublePort.Size = new System.Drawing.Size(74, 13);
            this.labelSurgardDoublePort.TabIndex = 38;
            this.labelSurgardDoublePort.Text = "Porta Remota";
            // 
            // labelSurgardDouble
            // 
            this.labelSurgardDouble.AutoSize = true;
            this.labelSurgardDouble.Location = new System.Drawing.Point(17, 22);
            this.labelSurgardDouble.Name = "labelSurgardDouble";
            this.labelSurgardDouble.Size = new System.Drawing.Size(86, 13);
            this.labelSurgardDouble.TabIndex = 37;
            this.labelSurgardDouble.Text = "Servidor Remoto";
            // 
            // groupSurgardMain
            // 
            this.groupSurgardMain.Controls.Add(this.buttonSurgardMain);
            this.groupSurgardMain.Controls.Add(this.textSurgardMain);
            this.groupSurgardMain.Controls.Add(this.textSurgardMainPort);
            this.groupSurgardMain.Controls.Add(this.labelSurgardMainPort);
            this.groupSurgardMain.Controls.Add(this.labelSurgardMain);
            this.groupSurgardMain.Location = new System.Drawing.Point(8, 132);
            this.groupSurgardMain.Name = "groupSurgardMain";
            this.groupSurgardMain.Size = new System.Drawing.Size(393, 120);
            this.groupSurgardMain.TabIndex = 39;
            this.groupSurgardMain.TabStop = false;
            this.groupSurgardMain.Text = "Linha Principal";
            // 
            // buttonSurgardMain
            // 
            this.buttonSurgardMain.Location = new System.Drawing.Point(280, 87);
            this.buttonSurgardMain.Name = "buttonSurgardMain";
            this.buttonSurgardMain.Size = new System.Drawing.Size(91, 23);
            this.buttonSurgardMain.TabIndex = 6;
            this.buttonSurgardMain.Text = "Testar";
            this.buttonSurgardMain.UseVisualStyleBackColor = true;
            this.buttonSurgardMain.Click += new System.EventHandler(this.buttonSurgardMain_Click);
            // 
            // textSurgardMain
            // 
            this.textSurgardMain.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textSurgardMain.Location = new System.Drawing.Point(215, 19);
            this.textSurgardMain.MaximumSize = new System.Drawing.Size(500, 20);
            this.textSurgardMain.Name = "textSurgardMain";
            this.textSurgardMain.Size = new System.Drawing.Size(156, 20);
            this.textSurgardMain.TabIndex = 4;
            this.textSurgardMain.TextChanged += new System.EventHandler(this.textSurgardMain_TextChanged);
            // 
            // textSurgardMainPort
            // 
            this.textSurgardMainPort.Location = new System.Drawing.Point(280, 53);
            this.textSurgardMainPort.Name = "textSurgardMainPort";
            this.textSurgardMainPort.Size = new System.Drawing.Size(91, 20);
            this.textSurgardMainPort.TabIndex = 5;
            this.textSurgardMainPort.TextChanged += new System.EventHandler(this.textSurgardMainPort_TextChanged);
            // 
            // labelSurgardMainPort
            // 
            this.labelSurgardMainPort.AutoSize = true;
            this.labelSurgardMainPort.Location = new System.Drawing.Point(17, 56);
            this.labelSurgardMainPort.Name = "labelSurgardMainPort";
            this.labelSurgardMainPort.Size = new System.Drawing.Size(74, 13);
            this.labelSurgardMainPort.TabIndex = 38;
            this.labelSurgardMainPort.Text = "Porta Remota";
            // 
            // labelSurgardMain
            // 
            this.labelSurgardMain.AutoSize = true;
            this.labelSurgardMain.Location = new System.Drawing.Point(17, 22);
            this.labelSurgardMain.Name = "labelSurgardMain";
            this.labelSurgardMain.Size = new System.Drawing.Size(86, 13);
            this.labelSurgardMain.TabIndex = 37;
            this.labelSurgardMain.Text = "Servidor Remoto";
            // 
            // groupKobra8
            // 
            this.groupKobra8.Controls.Add(this.buttonKobra8);
            this.groupKobra8.Controls.Add(this.textKobra8Server);
            this.groupKobra8.Controls.Add(this.textKobra8Pud);
            this.groupKobra8.Controls.Add(this.labelKobra8Pud);
            this.groupKobra8.Controls.Add(this.labelKobra8Server);
            this.groupKobra8.Location = new System.Drawing.Point(8, 6);
            this.groupKobra8.Name = "groupKobra8";
            this.groupKobra8.Size = new System.Drawing.Size(393, 120);
            this.groupKobra8.TabIndex = 39;
            this.groupKobra8.TabStop = false;
            this.groupKobra8.Text = "Conexões à Frente";
            // 
            // buttonKobra8
            // 
            this.buttonKobra8.Location = new System.Drawing.Point(280, 87);
            this.buttonKobra8.Name = "buttonKobra8";
            this.buttonKobra8.Size = new System.Drawing.Size(91, 23);
            this.buttonKobra8.TabIndex = 3;
            this.buttonKobra8.Text = "Testar";
            this.buttonKobra8.UseVisualStyleBackColor = true;
            this.buttonKobra8.Click += new System.EventHandler(this.buttonKobra8_Click);
            // 
            // textKobra8Server
            // 
            this.textKobra8Server.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textKobra8Server.Location = new System.Drawing.Point(215, 19);
            this.textKobra8Server.MaximumSize = new System.Drawing.Size(500, 20);
            this.textKobra8Server.Name = "textKobra8Server";
            this.textKobra8Server.Size = new System.Drawing.Size(156, 20);
            this.textKobra8Server.TabIndex = 1;
            // 
            // textKobra8Pud
            // 
            this.textKobra8Pud.Location = new System.Drawing.Point(280, 53);
            this.textKobra8Pud.Name = "textKobra8Pud";
            this.textKobra8Pud.Size = new System.Drawing.Size(91, 20);
            this.textKobra8Pud.TabIndex = 2;
            this.textKobra8Pud.TextChanged += new System.EventHandler(this.textKobra8Pud_TextChanged);
            // 
            // labelKobra8Pud
            // 
            this.labelKobra8Pud.AutoSize = true;
            this.labelKobra8Pud.Location = new System.Drawing.Point(17, 56);
            this.labelKobra8Pud.Name = "labelKobra8Pud";
            this.labelKobra8Pud.Size = new System.Drawing.Size(80, 13);
            this.labelKobra8Pud.TabIndex = 38;
            this.labelKobra8Pud.Text = "Linha Principal";
            // 
            // labelKobra8Server
            // 
            this.labelKobra8Server.AutoSize = true;
            this.labelKobra8Server.Location = new System.Drawing.Point(17, 22);
            this.labelKobra8Server.Name = "labelKobra8Server";
            this.labelKobra8Server.Size = new System.Drawing.Size(155, 13);
            this.labelKobra8Server.TabIndex = 37;
            this.labelKobra8Server.Text = "Porta de saída do intercomunicador";
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 413);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$Icons")));
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GARRETO-Surgard Interface Filter";
            this.Load += new System.EventHandler(this.FormConfig_Load);
            this.tabControl.ResumeLayout(false);
            this.tabParameters.ResumeLayout(false);
            this.tabParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericAutoSendTimeout)).EndInit();
            this.tabConnections.ResumeLayout(false);
            this.contextMenuThreads.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.groupSurgardDouble.ResumeLayout(false);
            this.groupSurgardDouble.PerformLayout();
            this.groupSurgardMain.ResumeLayout(false);
            this.groupSurgardMain.PerformLayout();
            this.groupKobra8.ResumeLayout(false);
            this.groupKobra8.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabParameters;
        private System.Windows.Forms.TabPage tabConnections;
        private System.Windows.Forms.CheckBox checkAutoload;
        private System.Windows.Forms.Label labelAutoload;
        private System.Windows.Forms.CheckBox checkPushUnWork;
        private System.Windows.Forms.Label labelPushUnWork;
        private System.Windows.Forms.CheckBox checkAutoSend;
        private System.Windows.Forms.Label labelAutoSend;
        private System.Windows.Forms.Label labelAutoSendTimeout;
        private System.Windows.Forms.Label labelSeconds;
        private System.Windows.Forms.NumericUpDown numericAutoSendTimeout;
        private System.Windows.Forms.CheckBox checkWindowToTop;
        private System.Windows.Forms.Label labelWindowToTop;
        private System.Windows.Forms.TextBox textCodeHandAlarm;
        private System.Windows.Forms.Label labelCodeHandAlarm;
        private System.Windows.Forms.TextBox textCodeHandAlarmButton;
        private System.Windows.Forms.Label labelCodeHandAlarmButton;
        private System.Windows.Forms.TextBox textCodeHandAlarmFire;
        private System.Windows.Forms.Label labelCodeHandAlarmFire;
        private System.Windows.Forms.TabPage tabOptions;
        private System.Windows.Forms.TextBox textKobra8Pud;
        private System.Windows.Forms.TextBox textKobra8Server;
        private System.Windows.Forms.Label labelKobra8Server;
        private System.Windows.Forms.Label labelKobra8Pud;
        private System.Windows.Forms.GroupBox groupSurgardDouble;
        private System.Windows.Forms.TextBox textSurgardDouble;
        private System.Windows.Forms.TextBox textSurgardDoublePort;
        private System.Windows.Forms.Label labelSurgardDoublePort;
        private System.Windows.Forms.Label labelSurgardDouble;
        private System.Windows.Forms.GroupBox groupSurgardMain;
        private System.Windows.Forms.TextBox textSurgardMain;
        private System.Windows.Forms.TextBox textSurgardMainPort;
        private System.Windows.Forms.Label labelSurgardMainPort;
        private System.Windows.Forms.Label labelSurgardMain;
        private System.Windows.Forms.GroupBox groupKobra8;
        private System.Windows.Forms.ListView listThreads;
        private System.Windows.Forms.ColumnHeader columnIndex;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnPort;
        private System.Windows.Forms.ColumnHeader columnPrefix;
        private System.Windows.Forms.ContextMenuStrip contextMenuThreads;
        private System.Windows.Forms.ToolStripMenuItem menuNew;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
        private System.Windows.Forms.Button buttonSurgardDouble;
        private System.Windows.Forms.Button buttonSurgardMain;
        private System.Windows.Forms.Button buttonKobra8;
    }
}
