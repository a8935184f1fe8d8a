namespace csvtovcard
{
	partial class ConvertForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox csvGroupBox;
		private System.Windows.Forms.Button csvButton;
		private System.Windows.Forms.TextBox csvTextBox;
		private System.Windows.Forms.GroupBox vcardGroupBox;
		private System.Windows.Forms.Button vcardButton;
		private System.Windows.Forms.TextBox vcardTextBox;
		private System.Windows.Forms.Button convertButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.LinkLabel linkLabel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.GroupBox propertiesGroupBox;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn csvColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vcardColumn;
        private System.Windows.Forms.DataGridViewButtonColumn selectColumn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.RadioButton vcardRadioButton;
        private System.Windows.Forms.GroupBox folderGroupBox;
        private System.Windows.Forms.RadioButton folderRadioButton;
        private System.Windows.Forms.Button folderButton;
        private System.Windows.Forms.TextBox folderTextBox;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.GroupBox encodingGroupBox;
		private System.Windows.Forms.ComboBox encodingComboBox;
        private System.Windows.Forms.CheckBox multiLineCheckBox;
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertForm));
            this.csvGroupBox = new System.Windows.Forms.GroupBox();
            this.csvButton = new System.Windows.Forms.Button();
            this.csvTextBox = new System.Windows.Forms.TextBox();
            this.vcardGroupBox = new System.Windows.Forms.GroupBox();
            this.vcardRadioButton = new System.Windows.Forms.RadioButton();
            this.vcardButton = new System.Windows.Forms.Button();
            this.vcardTextBox = new System.Windows.Forms.TextBox();
            this.convertButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.propertiesGroupBox = new System.Windows.Forms.GroupBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.csvColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vcardColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.selectColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.folderGroupBox = new System.Windows.Forms.GroupBox();
            this.folderRadioButton = new System.Windows.Forms.RadioButton();
            this.folderButton = new System.Windows.Forms.Button();
            this.folderTextBox = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.encodingGroupBox = new System.Windows.Forms.GroupBox();
            this.encodingComboBox = new System.Windows.Forms.ComboBox();
            this.multiLineCheckBox = new System.Windows.Forms.CheckBox();
            this.csvGroupBox.SuspendLayout();
            this.vcardGroupBox.SuspendLayout();
            this.propertiesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.folderGroupBox.SuspendLayout();
            this.encodingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // csvGroupBox
            // 
            this.csvGroupBox.Controls.Add(this.csvButton);
            this.csvGroupBox.Controls.Add(this.csvTextBox);
            this.csvGroupBox.Location = new System.Drawing.Point(12, 10);
            this.csvGroupBox.Name = "csvGroupBox";
            this.csvGroupBox.Size = new System.Drawing.Size(418, 50);
            this.csvGroupBox.TabIndex = 0;
            this.csvGroupBox.TabStop = false;
            this.csvGroupBox.Text = "CSV File";
            // 
            // csvButton
            // 
            this.csvButton.Location = new System.Drawing.Point(329, 17);
            this.csvButton.Name = "csvButton";
            this.csvButton.Size = new System.Drawing.Size(75, 23);
            this.csvButton.TabIndex = 0;
            this.csvButton.Text = "Browse";
            this.csvButton.UseVisualStyleBackColor = true;
            this.csvButton.Click += new System.EventHandler(this.CsvButtonClick);
            // 
            // csvTextBox
            // 
            this.csvTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.csvTextBox.Location = new System.Drawing.Point(15, 18);
            this.csvTextBox.Name = "csvTextBox";
            this.csvTextBox.ReadOnly = true;
            this.csvTextBox.Size = new System.Drawing.Size(300, 21);
            this.csvTextBox.TabIndex = 1;
            // 
            // vcardGroupBox
            // 
            this.vcardGroupBox.Controls.Add(this.vcardRadioButton);
            this.vcardGroupBox.Controls.Add(this.vcardButton);
            this.vcardGroupBox.Controls.Add(this.vcardTextBox);
            this.vcardGroupBox.Location = new System.Drawing.Point(12, 66);
            this.vcardGroupBox.Name = "vcardGroupBox";
            this.vcardGroupBox.Size = new System.Drawing.Size(418, 50);
            this.vcardGroupBox.TabIndex = 1;
            this.vcardGroupBox.TabStop = false;
            // 
            // vcardRadioButton
            // 
            this.vcardRadioButton.AutoSize = true;
            this.vcardRadioButton.Checked = true;
            this.vcardRadioButton.Location = new System.Drawing.Point(9, 0);
            this.vcardRadioButton.Name = "vcardRadioButton";
            this.vcardRadioButton.Size = new System.Drawing.Size(269, 16);
            this.vcardRadioButton.TabIndex = 7;
            this.vcardRadioButton.TabStop = true;
            this.vcardRadioButton.Text = "vCard File (all contacts in one VCF file)";
            this.vcardRadioButton.UseVisualStyleBackColor = true;
            this.vcardRadioButton.CheckedChanged += new System.EventHandler(this.vCardRadioButtonCheckedChanged);
            // 
            // vcardButton
            // 
            this.vcardButton.Location = new System.Drawing.Point(329, 17);
            this.vcardButton.Name = "vcardButton";
            this.vcardButton.Size = new System.Drawing.Size(75, 23);
            this.vcardButton.TabIndex = 2;
            this.vcardButton.Text = "Save as";
            this.vcardButton.UseVisualStyleBackColor = true;
            this.vcardButton.Click += new System.EventHandler(this.VcardButtonClick);
            // 
            // vcardTextBox
            // 
            this.vcardTextBox.Location = new System.Drawing.Point(15, 18);
            this.vcardTextBox.Name = "vcardTextBox";
            this.vcardTextBox.Size = new System.Drawing.Size(300, 21);
            this.vcardTextBox.TabIndex = 1;
            // 
            // convertButton
            // 
            this.convertButton.Location = new System.Drawing.Point(265, 436);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(75, 23);
            this.convertButton.TabIndex = 2;
            this.convertButton.Text = "Convert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.ConvertButtonClick);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(355, 436);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Location = new System.Drawing.Point(10, 438);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(113, 12);
            this.linkLabel.TabIndex = 4;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "www.contact-converter.example";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelLinkClicked);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "csv";
            this.openFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // propertiesGroupBox
            // 
            this.propertiesGroupBox.Controls.Add(this.dataGridView);
            this.propertiesGroupBox.Location = new System.Drawing.Point(12, 178);
            this.propertiesGroupBox.Name = "propertiesGroupBox";
            this.propertiesGroupBox.Size = new System.Drawing.Size(418, 220);
            this.propertiesGroupBox.TabIndex = 5;
            this.propertiesGroupBox.TabStop = false;
            this.propertiesGroupBox.Text = "Properties";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.csvColumn,
            this.vcardColumn,
            this.selectColumn});
            this.dataGridView.Location = new System.Drawing.Point(15, 20);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.Size = new System.Drawing.Size(389, 185);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellContentClick);
            // 
            // csvColumn
            // 
            this.csvColumn.HeaderText = "CSV Field";
            this.csvColumn.Name = "csvColumn";
            this.csvColumn.ReadOnly = true;
            this.csvColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // vcardColumn
            // 
            this.vcardColumn.HeaderText = "vCard Property";
            this.vcardColumn.Name = "vcardColumn";
            this.vcardColumn.ReadOnly = true;
            this.vcardColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.vcardColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.vcardColumn.Width = 180;
            // 
            // selectColumn
            // 
            this.selectColumn.HeaderText = "Select";
            this.selectColumn.Name = "selectColumn";
            this.selectColumn.ReadOnly = true;
            this.selectColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.selectColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.selectColumn.Width = 80;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "vcf";
            this.saveFileDialog.Filter = "vCard files (*.vcf;*.vcard)|*.vcf;*.vcard";
            // 
            // folderGroupBox
            // 
            this.folderGroupBox.Controls.Add(this.folderRadioButton);
            this.folderGroupBox.Controls.Add(this.folderButton);
            this.folderGroupBox.Controls.Add(this.folderTextBox);
            this.folderGroupBox.Location = new System.Drawing.Point(12, 122);
            this.folderGroupBox.Name = "folderGroupBox";
            this.folderGroupBox.Size = new System.Drawing.Size(418, 50);
            this.folderGroupBox.TabIndex = 6;
            this.folderGroupBox.TabStop = false;
            // 
            // folderRadioButton
            // 
            this.folderRadioButton.AutoSize = true;
            this.folderRadioButton.Location = new System.Drawing.Point(9, 0);
            this.folderRadioButton.Name = "folderRadioButton";
            this.folderRadioButton.Size = new System.Drawing.Size(293, 16);
            this.folderRadioButton.TabIndex = 8;
            this.folderRadioButton.TabStop = true;
            this.folderRadioButton.Text = "vCard Folder (each contact create a VCF file)";
            this.folderRadioButton.UseVisualStyleBackColor = true;
            this.folderRadioButton.CheckedChanged += new System.EventHandler(this.folderRadioButtonCheckedChanged);
            // 
            // folderButton
            // 
            this.folderButton.Location = new System.Drawing.Point(329, 17);
            this.folderButton.Name = "folderButton";
            this.folderButton.Size = new System.Drawing.Size(75, 23);
            this.folderButton.TabIndex = 2;
            this.folderButton.Text = "Select";
            this.folderButton.UseVisualStyleBackColor = true;
            this.folderButton.Click += new System.EventHandler(this.FolderButtonClick);
            // 
            // folderTextBox
            // 
            this.folderTextBox.Location = new System.Drawing.Point(15, 18);
            this.folderTextBox.Name = "folderTextBox";
            this.folderTextBox.Size = new System.Drawing.Size(300, 21);
            this.folderTextBox.TabIndex = 1;
            // 
            // encodingGroupBox
            // 
            this.encodingGroupBox.Controls.Add(this.encodingComboBox);
            this.encodingGroupBox.Location = new System.Drawing.Point(138, 424);
            this.encodingGroupBox.Name = "encodingGroupBox";
            this.encodingGroupBox.Size = new System.Drawing.Size(112, 40);
            this.encodingGroupBox.TabIndex = 7;
            this.encodingGroupBox.TabStop = false;
            this.encodingGroupBox.Text = "VCF Encoding";
            // 
            // encodingComboBox
            // 
            this.encodingComboBox.FormattingEnabled = true;
            this.encodingComboBox.Items.AddRange(new object[] {
            "Default",
            "ASCII",
            "UTF-8",
            "Unicode",
            "UTF-32",
            "UTF-7"});
            this.encodingComboBox.Location = new System.Drawing.Point(9, 14);
            this.encodingComboBox.Name = "encodingComboBox";
            this.encodingComboBox.Size = new System.Drawing.Size(96, 20);
            this.encodingComboBox.TabIndex = 0;
            // 
            // multiLineCheckBox
            // 
            this.multiLineCheckBox.AutoSize = true;
            this.multiLineCheckBox.Location = new System.Drawing.Point(12, 404);
            this.multiLineCheckBox.Name = "multiLineCheckBox";
            this.multiLineCheckBox.Size = new System.Drawing.Size(318, 16);
            this.multiLineCheckBox.TabIndex = 9;
            this.multiLineCheckBox.Text = "Source CSV file may contain multi-line field data";
            this.multiLineCheckBox.UseVisualStyleBackColor = true;
            // 
            // ConvertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 471);
            this.Controls.Add(this.multiLineCheckBox);
            this.Controls.Add(this.encodingGroupBox);
            this.Controls.Add(this.folderGroupBox);
            this.Controls.Add(this.propertiesGroupBox);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.convertButton);
            this.Controls.Add(this.vcardGroupBox);
            this.Controls.Add(this.csvGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertForm";
            this.Text = "CSV to vCard";
            this.csvGroupBox.ResumeLayout(false);
            this.csvGroupBox.PerformLayout();
            this.vcardGroupBox.ResumeLayout(false);
            this.vcardGroupBox.PerformLayout();
            this.propertiesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.folderGroupBox.ResumeLayout(false);
            this.folderGroupBox.PerformLayout();
            this.encodingGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
