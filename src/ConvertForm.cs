/*
 * Converts a CSV contact list into vCard 3.0 text through a Windows Forms dialog. Choosing a CSV
 * fills in the output paths and preselects the output encoding from the file's byte-order mark. It
 * then loads the header and first record with ReadCsv, and OpenCSV lists one grid row per CSV
 * column, with a property guessed from arrayProperty that the user can change through a context
 * menu built from the same table. Converting rereads the whole file. For each record it walks
 * arrayProperty in order and takes each property's value through the grid row whose index equals
 * the CSV column index. Cards go either into one file or into one file per record.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace csvtovcard
{ 
	public partial class ConvertForm : Form
	{
        #region CSV读取
        
        /// <summary>
        /// Holds the header and the first record after a file is opened and the full file after a
        /// conversion.
        /// </summary>
        private DataTable dataTable;
        
        /// <summary>
        /// Looks only at the first bytes for a byte-order mark. It returns Encoding.Default when no
        /// mark matches or when opening or reading throws. CsvButtonClick relies on getting that
        /// same Default instance back, because it compares by reference.
        /// </summary>
        public static System.Text.Encoding GetFileEncoding(string srcFile)
        {
            System.Text.Encoding r = System.Text.Encoding.Default;

            try
            {
                byte[] buffer = new byte[5];
                System.IO.FileStream fs = new System.IO.FileStream(srcFile, System.IO.FileMode.Open);
                fs.Read(buffer, 0, buffer.Length);
                fs.Close();

                if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
                {
                    r = System.Text.Encoding.UTF8;
                }
                else if (buffer[0] == 0xfe && buffer[1] == 0xff)
                {
                    r = System.Text.Encoding.BigEndianUnicode;
                }
                else if (buffer[0] == 0xff && buffer[1] == 0xfe && buffer[2] == 0 && buffer[3] == 0)
                {
                    r = System.Text.Encoding.UTF32;
                }
                else if (buffer[0] == 0xff && buffer[1] == 0xfe)
                {
                    r = System.Text.Encoding.Unicode;
                }
                else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
                {
                    r = new System.Text.UTF32Encoding(true, true);
                }
                else if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
                {
                    r = System.Text.Encoding.UTF7;
                }
            }
            catch
            {
                r = System.Text.Encoding.Default;
            }

            return r;
        }
        
        /// <summary>
        /// Splits each line on commas and builds a table whose columns come from the first line,
        /// with quotes turned into spaces and then trimmed, so a quoted First Name header becomes
        /// First Name. The header line is also added as row 0, which makes the first record row 1;
        /// OpenCSV and ConvertButtonClick both count on that. Any exception outside the per-row
        /// catches, such as an empty file or two headers with the same name, shows its message and
        /// returns null.
        /// </summary>
        private static DataTable ReadCsv(string filepath, bool multiline = false, bool columnsOnly = false)
        {
            DataTable dt = new DataTable("NewTable");
            try
            {
                DataRow dr;
                // The file is decoded with Encoding.Default whatever the VCF encoding box says;
                // that setting affects only the output.
                string[] lines = System.IO.File.ReadAllLines(filepath, System.Text.Encoding.Default);
                string[] headers;
                string[] record;
                string[] pieces;
                int cnt;
                headers = lines[0].Split(',');
                cnt = headers.Length;
                for (int j = 0; j < cnt; j++)
                {
                    dt.Columns.Add(headers[j].Replace("\"", " ").Trim());
                }
                int count = lines.Length;
                // With columnsOnly set only the header line and the line after it are read, giving
                // a table with the column names, the header row and at most the first record.
                if (columnsOnly)
                {
                    count = Math.Min(2, count);
                }
                // Single-line mode treats each non-blank line as one record, parsed by GetRow. A
                // line that throws while being added, for instance one giving more fields than
                // there are columns, is skipped.
                if (!multiline)
                {
                    for (int i = 0; i < count; i++)
                    {
                        lines[i].Trim();
                        if (String.IsNullOrWhiteSpace(lines[i]))
                        {
                            continue;
                        }
                        try
                        {
                            dr = dt.NewRow();
                            dr.ItemArray = GetRow(lines[i], cnt);
                            dt.Rows.Add(dr);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Multi-line mode joins physical lines until at least cnt fields are
                    // collected. The first piece of a continuation line is glued onto the last
                    // field without the line break, and its remaining pieces are appended. With
                    // cnt 3, the lines a,"b and c",d give a, "bc", d, which RemoveQuotes turns
                    // into a, bc, d. A record still short of cnt when the lines run out is never
                    // added.
                    record = new string[0];
                    for (int i = 0; i < count; i++)
                    {
                        try
                        {
                            pieces = lines[i].Split(',');
                            // Only a line with at least cnt raw pieces goes through GetRow.
                            // Shorter lines keep their raw pieces, quotes included, until the
                            // finished record is cleaned by RemoveQuotes.
                            if (pieces.Length >= cnt)
                            {
                                pieces = GetRow(lines[i], cnt);
                            }
                            if (record.Length == 0)
                            {
                                record = pieces;
                            }
                            else
                            {
                                for (int j = 0; j < pieces.Length; j++)
                                {
                                    if (j == 0)
                                    {
                                        record[record.Length - 1] = record[record.Length - 1] + pieces[0];
                                        continue;
                                    }
                                    Array.Resize(ref record, record.Length + 1);
                                    record[record.Length - 1] = pieces[j];
                                }
                            }
                            if (record.Length >= cnt)
                            {
                                // Quotes are removed only once the record is complete, so a quoted
                                // field that opens on one line and closes on another is unwrapped
                                // as a whole.
                                record = RemoveQuotes(record);
                                dr = dt.NewRow();
                                dr.ItemArray = record;
                                dt.Rows.Add(dr);
                                record = new string[0];
                            }
                        }
                        catch
                        {
                            // Any failure, including a record with more than cnt fields, drops the
                            // fields gathered so far, so the next line starts a new record.
                            record = new string[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                dt = null;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return dt;
        }
        
        /// <summary>
        /// Returns a line's fields, rejoining comma-split pieces that belong to one quoted field.
        /// When the raw split already gives cnt pieces, it is used as is. Otherwise a piece with an
        /// odd number of quotes opens a field, and following pieces join it until one ends with a
        /// quote while the running count is even. For x,"a,b",y the pieces x, "a, b", y become x,
        /// "a,b", y and then x, a,b, y. A field that never closes adds nothing, so its pieces and
        /// all after it are lost.
        /// </summary>
        private static string[] GetRow(string line, int cnt)
        {
            string[] pieces = line.Split(',');
            if (pieces.Length == cnt)
            {
                return RemoveQuotes(pieces);
            }
            List<string> list = new List<string>();
            int quoteCount = 0;
            int startIndex = 0;
            bool quoteOpened = false;
            for (int i = 0; i < pieces.Length; i++)
            {
                // A piece with no quote is kept whole. Before any field has been opened, a piece
                // that doesn't start with a quote is also kept whole. Once quoteOpened is set, it
                // stays set for the rest of the line.
                if ((pieces[i].IndexOf("\"") == -1) || (!quoteOpened && (pieces[i][0] != '"')))
                {
                    list.Add(pieces[i]);
                    continue;
                }
                quoteCount = 0;
                foreach (char ch in pieces[i])
                {
                    if (ch == '"')
                    {
                        quoteCount++;
                    }
                }
                // An even count means the quotes open and close inside this one piece, as in
                // "abc".
                if ((quoteCount % 2) == 0)
                {
                    list.Add(pieces[i]);
                    continue;
                }
                quoteOpened = true;
                startIndex = i;
                // This reuses the outer loop variable, so after the break the outer loop resumes
                // with the piece after the closing one.
                for (i = startIndex + 1; i < pieces.Length; i++)
                {
                    foreach (char ch in pieces[i])
                    {
                        if (ch == '"')
                        {
                            quoteCount++;
                        }
                    }
                    if (pieces[i].EndsWith("\"") && ((quoteCount % 2) == 0))
                    {
                        System.Text.StringBuilder builder = new System.Text.StringBuilder();
                        while (startIndex <= i)
                        {
                            builder.Append(pieces[startIndex]);
                            if (startIndex != i)
                            {
                                builder.Append(",");
                            }
                            startIndex++;
                        }
                        list.Add(builder.ToString());
                        break;
                    }
                }
            }
            return RemoveQuotes(list.ToArray());
        } 
        
        /// <summary>
        /// Edits the array in place and returns the same array. A field that is exactly two quotes
        /// becomes empty. A field longer than two characters that is wrapped in quotes loses them.
        /// Doubled quotes then collapse, so "say ""hi""" becomes say "hi".
        /// </summary>
        private static string[] RemoveQuotes(string[] strs)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i] == "\"\"")
                {
                    strs[i] = "";
                    continue;
                }
                if ((strs[i].Length > 2) && (strs[i][0] == '"') && (strs[i][strs[i].Length - 1] == '"'))
                {
                    strs[i] = strs[i].Substring(1, strs[i].Length - 2);
                }
                strs[i] = strs[i].Replace("\"\"", "\"");
            }
            return strs;
        }
        #endregion
		
        #region 属性定义
		/// <summary>
		/// Holds one row per property, in the order lines are written on each card. Column 0 is the
		/// kind: 0 for a simple property, 1 for a structured group, 2 for a component of the
		/// nearest group above it. Column 1 is the display name used in the menu, the grid and
		/// every lookup. Column 2 is the vCard line prefix, empty for components and for
		/// &lt;empty&gt;. Column 3 lists comma-separated CSV header aliases. Components must follow
		/// their group in vCard order, and the ;; ending the address prefixes fill the two leading
		/// ADR fields, so the street comes third.
		/// </summary>
		private string[,] arrayProperty = new string[38,4] 
		{ 
			{"0","<empty>","","" },
			//Name
			{"1","Name (structured)","N:","" },
			{"2","Last Name","","Family Name" },//FamilyName
			{"2","First Name","","Given Name" },
			{"2","Middle Name","","" },//Additional Names
			{"2","Title","","" },//Name Prefix
			{"2","Suffix","","Name Suffix" },
			{"0","Full Name","FN:","Name,Full Name" },
			{"0","Nickname","NICKNAME:","" },
			{"0","Birthday","BDAY;VALUE=text:","" },
            {"0","Gender","GENDER:","" },
            //Business
			{"1","Company (structured)","ORG:","" },
			{"2","Company","","Organization,Organization 1 - Name" },//COMPANY
			{"2","Department","","Organization 1 - Department" },
			{"0","Job Title","TITLE:","Organization 1 - Title,Occupation" },
			{"0","Business Phone","TEL;TYPE=VOICE,WORK;VALUE=text:","Phone," },//PHONE,WORK
			{"0","Business Fax","TEL;TYPE=FAX,WORK;VALUE=text:","Fax" },//FAX,WORK
			{"0","Mobile Phone","TEL;TYPE=VOICE,CELL;VALUE=text:","Mobile,Business mobile," },//CELL
			{"0","Email","EMAIL;TYPE=HOME,INTERNET,pref:","E-mail 1 - Value,E-mail Address,E-mail,Business e-mail," },
			{"0","Email-2","EMAIL;TYPE=WORK,INTERNET:","E-mail 2 - Value,E-mail 2 Address," },
			{"0","Business Address","ADR;TYPE=WORK:","Organization 1 - Location,Address 1 - Formatted" },//WORK
            {"1","Business Address (structured)","ADR;TYPE=WORK:;;","" },//WORK
			{"2","Business Street","","Address 1 - Street,street," },
			{"2","Business City","","Address 1 - City,city," },
			{"2","Business State","","Address 1 - Region,state/province,state,province,Business state/province," },
			{"2","Business Postal Code","","Address 1 - Postal Code,postal/ZIP code,postal,ZIP code,Business postal/ZIP code," },
			{"2","Business Country","","Address 1 - Country,Business Country/Region,country/region,country,region,Business country/region," },
			{"0","Website","URL;TYPE=WORK:","Web Page,Webpage,Homepage,web address,Business web address," },//WORK
			{"0","Personal Website","URL:","Home web address" },
            //Home
			{"0","Home Phone","TEL;TYPE=VOICE,HOME;VALUE=text:","" },//HOME
			{"0","Home Fax","TEL;TYPE=FAX,HOME;VALUE=text:","" },//HOME
			{"0","Home Address","ADR;TYPE=HOME:","" },//HOME
			{"1","Home Address (structured)","ADR;TYPE=HOME:;;","" },//HOME
			{"2","Home Street","","" },
			{"2","Home City","","" },
			{"2","Home State","","Home state/province" },
			{"2","Home Postal Code","","Home postal/ZIP code" },
			{"2","Home Country","","Home Country/Region" }
		};
		#endregion 
        
		#region 构造函数
		/// <summary>
		/// The menu is built from arrayProperty before the grid can be used, and the encoding box
		/// starts on its first item, Default.
		/// </summary>
		public ConvertForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            
			InitProperties();
            encodingComboBox.SelectedIndex = 0;                
		}
        #endregion 
        
        #region 关闭主窗口
		void CloseButtonClick(object sender, EventArgs e)
		{
            this.Close();
		}  
        #endregion
        
        #region 读入CSV文件
        
		/// <summary>
		/// Derives both outputs from the chosen CSV. One is the same path with a .vcf extension.
		/// The other is a folder beside the file, named after it with \ / : ? * &lt; &gt; |
		/// removed. The header is then loaded, and the output encoding is preselected to match the
		/// file's byte-order mark.
		/// </summary>
		void CsvButtonClick(object sender, EventArgs e)
		{
			if (this.openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			} 
            
            this.csvTextBox.Text = this.openFileDialog.FileName;
            this.vcardTextBox.Text = System.IO.Path.ChangeExtension(this.openFileDialog.FileName, "vcf");
            this.folderTextBox.Text = System.IO.Path.GetDirectoryName(this.csvTextBox.Text)
                                    + "\\"
                                    + System.IO.Path.GetFileNameWithoutExtension(this.csvTextBox.Text)
                                        .Replace("\\", "")
                                        .Replace("/", "")
                                        .Replace(":", "")
                                        .Replace("?", "")
                                        .Replace("*", "")
                                        .Replace("<", "")
                                        .Replace(">", "")
                                        .Replace("|", "")
                                    + "\\";  
            // A drive root already ends in a backslash, so C:\a.csv would give C:\\a\ here;
            // collapsing the doubled backslash yields C:\a\.
            this.folderTextBox.Text = this.folderTextBox.Text.Replace("\\\\", "\\");
            
            if (System.IO.File.Exists(this.csvTextBox.Text))
            {
                OpenCSV(this.csvTextBox.Text);
            }
            
            System.Text.Encoding fileEncoding = System.Text.Encoding.Default;
            try
            {
                fileEncoding = ConvertForm.GetFileEncoding(this.csvTextBox.Text);
                
                // Whatever text is currently in the box is kept as a list item before the text is
                // replaced.
                if (!this.encodingComboBox.Items.Contains(this.encodingComboBox.Text))
                {
                    this.encodingComboBox.Items.Add(this.encodingComboBox.Text);
                }
                // For a detected mark, the upper-case web name is shown, such as UTF-8, or UTF-16
                // for Unicode, which Encoding.GetEncoding accepts at conversion.
                if (fileEncoding == System.Text.Encoding.Default)
                {
                    this.encodingComboBox.Text = "Default";
                }
                else
                {
                    this.encodingComboBox.Text = fileEncoding.WebName.ToUpper();
                }
            }
            catch
            {
            }
            
        } 
        
        /// <summary>
        /// Only the header and the first record are loaded here; the full file is read again at
        /// conversion. The grid gets one row per column in column order, which the lookup by index
        /// during conversion relies on.
        /// </summary>
        private void OpenCSV(string filepath)
        { 
            // The previous table is released first. If the new read fails or yields no rows, the
            // grid keeps its previous rows, and a failed read leaves dataTable null.
            if (this.dataTable != null)
            {
                this.dataTable.Dispose();
                this.dataTable = null;
            }
            
            this.dataTable = ReadCsv(filepath, this.multiLineCheckBox.Checked, true);
            //没有读取到数据 
            if (this.dataTable == null)
            {
                return;
            }
            //数据内容为空
            if (this.dataTable.Rows.Count == 0)
            {
                return;
            }
          
            this.dataGridView.Rows.Clear();
            
            string property;
			for (int i = 0; i < this.dataTable.Columns.Count; i++)
			{
                // Every grid row gets a property cell value, possibly empty, so
                // GetProperty(DataRow, string) can call ToString on it.
                property = GetProperty(this.dataTable.Columns[i].ColumnName);
                
				this.dataGridView.Rows.Add();
				this.dataGridView.Rows[i].Cells[this.csvColumn.Index].Value = this.dataTable.Columns[i].ColumnName;
				this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = property;
                this.dataGridView.Rows[i].Cells[this.selectColumn.Index].Value = "Select";
                
                // For columns the header alone doesn't map, paired "Phone c - Type"/"Phone c -
                // Value" and "Website c - Type"/"Website c - Value" columns (c from 1 to 9) pick a
                // property from the first record's value in the type column. A file with no record,
                // or any exception, leaves the column unmapped.
                if (property == "" && this.dataTable.Rows.Count > 1 && i > 1)
                {
                    try
                    {
                        //利用类型来匹配字段
                        string typeValue = this.dataTable.Rows[1][i-1].ToString(); 
                        for (int c = 1; c < 10; c++)
                        {
                            if (this.dataTable.Columns[i].ColumnName == "Phone " + c.ToString() + " - Value"
                                && this.dataTable.Columns[i-1].ColumnName == "Phone " + c.ToString() + " - Type")
                            {
                                if (string.Equals(typeValue, "Mobile", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Mobile Phone";
                                }
                                if (string.Equals(typeValue, "Home", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Home Phone";
                                }
                                if (string.Equals(typeValue, "Work", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Business Phone";
                                }
                                if (string.Equals(typeValue, "Home Fax", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Home Fax";
                                }
                                if (string.Equals(typeValue, "Work Fax", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Business Fax";
                                }
                            }
                        }
                        for (int c = 1; c < 10; c++)
                        {
                            if (this.dataTable.Columns[i].ColumnName == "Website " + c.ToString() + " - Value" 
                                && this.dataTable.Columns[i-1].ColumnName == "Website " + c.ToString() + " - Type")
                            {
                                if (string.Equals(typeValue, "Blog", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Personal Website";
                                }
                                else if (c == 1)
                                {
                                    this.dataGridView.Rows[i].Cells[this.vcardColumn.Index].Value = "Website";
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
			}            
        }
        
        /// <summary>
        /// Guesses a display name for a CSV header by scanning arrayProperty in order, so row order
        /// decides ties. Each row is tested, ignoring case, against the header as given and then
        /// against the header lower-cased with a leading general removed. The alias test is a
        /// substring search for the header followed by a comma, so Phone matches Business Phone
        /// through its Phone, alias. Returns empty text when nothing matches.
        /// </summary>
        private string GetProperty(string name)
        {
            string shortName = name.ToLower();
            if (shortName.StartsWith("general "))
            {
                shortName = shortName.Substring("general ".Length).Trim();
            }
            for (int i = 0; i < this.arrayProperty.GetLength(0); i++)
			{
				if (this.arrayProperty[i,1] == "<empty>")
				{
					continue;
				}
                
                if (string.Equals(this.arrayProperty[i,1], name, StringComparison.CurrentCultureIgnoreCase))
				{
					return this.arrayProperty[i,1];
				}
                if (string.Equals(this.arrayProperty[i,3], name, StringComparison.CurrentCultureIgnoreCase))
				{
					return this.arrayProperty[i,1];
				}
                if (this.arrayProperty[i,3].IndexOf(name + ",", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return this.arrayProperty[i,1];
				}
                if (string.Equals(this.arrayProperty[i,1], shortName, StringComparison.CurrentCultureIgnoreCase))
				{
					return this.arrayProperty[i,1];
				}
                if (string.Equals(this.arrayProperty[i,3], shortName, StringComparison.CurrentCultureIgnoreCase))
				{
					return this.arrayProperty[i,1];
				}
                if (this.arrayProperty[i,3].IndexOf(shortName + ",", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return this.arrayProperty[i,1];
				}
                
			}
            return "";
        }
        
        #endregion
        
        #region 选择属性
        
		/// <summary>
		/// Only the Select button column opens the menu. The row index is kept in the menu's Tag
		/// for the click handler, and header clicks (index -1) are ignored.
		/// </summary>
		void DataGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			 if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == this.selectColumn.Index)
            {
				this.contextMenuStrip.Tag = e.RowIndex;
                this.contextMenuStrip.Show(Cursor.Position);
            }
        
		} 
		
		/// <summary>
		/// Writes the clicked item's text into the vCard cell of the row stored in the menu's Tag.
		/// Conversion compares that text with arrayProperty display names, so menu items must carry
		/// those names unchanged. Group items have no handler, so only simple properties and
		/// components can be picked.
		/// </summary>
		void SelectToolStripMenuItemClick(object sender, EventArgs e)
		{
            ToolStripItem si = sender as ToolStripItem;
            if (si == null)
            {
                return;
            }
            
            // The <empty> item stores empty text, which matches no property at conversion.
            if (si.Text == "<empty>")
            {
                this.dataGridView.Rows[(int)this.contextMenuStrip.Tag].Cells[this.vcardColumn.Index].Value = "";
                return;
            }
            this.dataGridView.Rows[(int)this.contextMenuStrip.Tag].Cells[this.vcardColumn.Index].Value = si.Text;
        }      
        
		/// <summary>
		/// Finds the first grid row whose vCard cell equals key, case-sensitively, and reads the
		/// record's column with that same index. When two columns map to one property, only the
		/// first is used. An unmapped property gives empty text. Commas are escaped as \, as vCard
		/// text values require.
		/// </summary>
		private string GetProperty(DataRow row, string key)
		{
			for (int i = 0; i < dataGridView.Rows.Count; i++) 
			{
				string propertyName = dataGridView.Rows[i].Cells[vcardColumn.Index].Value.ToString();
				if (string.Equals(propertyName, key))
				{
					return row[i].ToString().Replace(",", "\\,").Trim();
				}
			}
			return "";
		}
        
		/// <summary>
		/// Builds the property menu. Kind 0 rows become clickable top-level items. Kind 1 rows
		/// become top-level items without a handler. Kind 2 rows become clickable entries in the
		/// submenu of the latest kind 1 item. Row 0, &lt;empty&gt;, is kind 0, so clearing a
		/// mapping is an ordinary menu item.
		/// </summary>
		private void InitProperties()
		{
			ToolStripMenuItem cmi = null;
			for (int i = 0; i < this.arrayProperty.GetLength(0); i++)
			{
				if (this.arrayProperty[i,0] == "0")
				{
					cmi = (ToolStripMenuItem)this.contextMenuStrip.Items.Add(this.arrayProperty[i,1]);
                    cmi.Click += new System.EventHandler(this.SelectToolStripMenuItemClick);
				}
				if (this.arrayProperty[i,0] == "1")
				{
					cmi = (ToolStripMenuItem)this.contextMenuStrip.Items.Add(this.arrayProperty[i,1]);
				}			
				if (this.arrayProperty[i,0] == "2" && cmi != null)
				{
					ToolStripItem tsi = cmi.DropDownItems.Add(this.arrayProperty[i,1]);
					tsi.Click += new System.EventHandler(this.SelectToolStripMenuItemClick); 
				}
                vCardRadioButtonCheckedChanged(null, null);
                folderRadioButtonCheckedChanged(null, null);
		    }
        }
        #endregion
		
		#region 开始转换
		/// <summary>
		/// Validates the inputs, rereads the whole CSV and writes one card per record, taking every
		/// value through the current grid mapping. The controls are disabled while it runs, and
		/// once disabled they are re-enabled by the finally block on every exit, early returns
		/// included.
		/// </summary>
		void ConvertButtonClick(object sender, EventArgs e)
		{
            this.csvTextBox.Text = this.csvTextBox.Text.Trim();
            this.vcardTextBox.Text = this.vcardTextBox.Text.Trim(); 
            this.folderTextBox.Text = this.folderTextBox.Text.Trim(); 
		    this.encodingComboBox.Text = this.encodingComboBox.Text.Trim(); 
            
            // The grid and table come from OpenCSV, so a CSV must have been opened successfully
            // first.
            if (this.csvTextBox.Text == "" || this.dataGridView.Rows.Count == 0 || this.dataTable == null)
            {
                MessageBox.Show("Please input a valid CSV file.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (this.vcardRadioButton.Checked)
            {
	            if (this.vcardTextBox.Text == "")
	            {
	                MessageBox.Show("Please input a vCard file.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
    	        }
			    // Any answer but Yes, Cancel included, stops the conversion.
			    if (System.IO.File.Exists(this.vcardTextBox.Text))
			    {
			        if (MessageBox.Show("The vCard file \"" + this.vcardTextBox.Text + "\" already exists, do you want to overwrite it?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
			        {
			            return;
			        }
			    }
            }
            if (this.folderRadioButton.Checked)
            {
                if (this.folderTextBox.Text == "")
	            {
	                MessageBox.Show("Please input a output vCard folder.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
    	        }
                // Card file names are appended directly to this text, so without a trailing
                // backslash D:\out and 3 - Ann Lee.vcf would give D:\out3 - Ann Lee.vcf.
                if (!this.folderTextBox.Text.EndsWith("\\"))
                {
                    this.folderTextBox.Text = this.folderTextBox.Text + "\\";
                }
                this.folderTextBox.Text = this.folderTextBox.Text.Replace("\\\\", "\\");
            
                if (System.IO.Directory.Exists(this.folderTextBox.Text))
                {
                    if (MessageBox.Show("The folder \"" + this.folderTextBox.Text + "\" already exists, do you want to overwrite it?", "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
			        {
			            return;
			        }
                }
                else
                {
                    // A folder that can't be made is refused by the check below.
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.folderTextBox.Text);
                    }
                    catch
                    {
                    }
                }
                
 			    if (!System.IO.Directory.Exists(this.folderTextBox.Text))
			    {
	                MessageBox.Show("Please input a valid folder.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
	               	return;
			    }
            }
            
            System.Text.Encoding vcardEncoding = System.Text.Encoding.Default;
            try
			{
				// Empty text or Default, in any letter case, selects Encoding.Default. Any other
				// name goes to Encoding.GetEncoding, which throws for unknown names.
				if (this.encodingComboBox.Text == "" || this.encodingComboBox.Text.ToUpper() == "DEFAULT")
				{
					vcardEncoding = System.Text.Encoding.Default;
				}
				else
				{
			        vcardEncoding = System.Text.Encoding.GetEncoding(this.encodingComboBox.Text);
				}
			}
			catch
			{
			    MessageBox.Show("Please select a valid VCF encoding.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            this.csvGroupBox.Enabled = false;
            this.vcardGroupBox.Enabled = false;
			this.folderGroupBox.Enabled = false;
            this.propertiesGroupBox.Enabled = false;
            this.multiLineCheckBox.Enabled = false;
			this.encodingGroupBox.Enabled = false;
            this.convertButton.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
	            if (this.dataTable != null)
	            {
	                this.dataTable.Dispose();
	                this.dataTable = null;
	            }
	            
	            // The table is read again in full, since OpenCSV loaded only the header and the
	            // first record. The grid mapping from that load is reused, so its columns must line
	            // up with this read.
	            this.dataTable = ReadCsv(this.csvTextBox.Text, this.multiLineCheckBox.Checked, false);
	            //没有读取到CSV数据
                if (this.dataTable == null)
	            {
	                MessageBox.Show("Failed to read all records from CSV file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
	                return;
	            }
	            
	            string value;
	            //文件输出
	            List<string> ls = new List<string>(); 
	            // Starts at 1 because row 0 holds the header line.
	            for (int j = 1; j < this.dataTable.Rows.Count; j++)
	            {
		            ls.Add("BEGIN:VCARD");
		            ls.Add("VERSION:3.0");
		           
		            // The two structured strings hold the group being built for this card, and
		            // fullname keeps the name used for the per-contact file name.
		            string structuredPrefix = "";
		            string structuredValue = "";
		            string fullname = "";
		            //vCard属性
		            for (int i = 0; i < this.arrayProperty.GetLength(0); i++)
		            {
		            	// A pending structured property is written once a row that is not one of
		            	// its components is reached, unless all its components are blank.
		            	if (this.arrayProperty[i,0] != "2" && structuredPrefix != "" && structuredValue.Replace("\"", "").Replace(";", "").Trim() != "")
		            	{
		            		ls.Add(structuredPrefix + structuredValue);
		            		structuredPrefix = "";
		            		structuredValue = "";
		            	}
		            	if (this.arrayProperty[i,0] == "0") 
		            	{
		                	// Only <empty> has kind 0 and no prefix.
		                	if (this.arrayProperty[i,2] == "")
		                	{
		                		continue;
		                	}
			            	value = GetProperty(this.dataTable.Rows[j], this.arrayProperty[i,1]);
			            	if (value != "")
			            	{
			            	    // Semicolons separate vCard components, so in simple values they
			            	    // become spaces.
			            	    value = value.Replace(";", " ").Trim();
			            	    if (this.arrayProperty[i,1] == "Full Name")
			            	    {
			            	    	fullname = value;
			            	    }
			            	    // The values Unspecified for gender and 0/0/00 for birthday are
			            	    // not written.
			            	    if (this.arrayProperty[i,2] == "GENDER:" && value == "Unspecified")
			            	    {
			            	        value = "";
			            	    }
			            	    if (this.arrayProperty[i,2] == "BDAY;VALUE=text:" && value == "0/0/00")
                                {
                                    value = "";
                                }
			            	    if (value != "")
			            	    {
			            		    ls.Add(this.arrayProperty[i,2] + value);
			            		}
			            		continue;
			            	}
			            	// With no Full Name column mapped, FN: is built from First, Middle and
			            	// Last Name. First Ann, no middle name and Last Lee give Ann  Lee,
			            	// which the trim and the space replacements turn into Ann Lee.
			            	if (this.arrayProperty[i,1] == "Full Name")
			            	{
				            	value = GetProperty(this.dataTable.Rows[j], "Last Name");
				            	if (value == "")
				            	{
				            		GetProperty(this.dataTable.Rows[j], "Family Name");
				            	}
				            	value = GetProperty(this.dataTable.Rows[j], "First Name") + " " + GetProperty(this.dataTable.Rows[j], "Middle Name") + " " + value;
				            	value = value.Trim();
			            		if (value != "")
			            		{
				            	    value = value.Replace(";", " ").Replace("  ", " ").Replace("  ", " ").Trim();
			            			ls.Add(this.arrayProperty[i,2] + value);
			            			fullname = value;
			            		}
			            		continue;
			            	}
		            	}
		            	// Starting a new group replaces any pending group. A non-blank pending
		            	// group has already been written by the check at the top of this loop.
		            	if (this.arrayProperty[i,0] == "1" && this.arrayProperty[i,2] != "")
		            	{
		            		structuredPrefix = this.arrayProperty[i,2];
		            		structuredValue = "";
		            	}
		            	// Each component is appended even when empty so positions stay fixed: all
		            	// but the group's first are preceded by a semicolon. First and last name
		            	// alone give N:Last;First;;; and first name alone N:;First;;;
		            	if (this.arrayProperty[i,0] == "2" && structuredPrefix != "")
		            	{
		            		value = GetProperty(this.dataTable.Rows[j], this.arrayProperty[i,1]);
			            	if (this.arrayProperty[i-1,0] == "2")
		            		{
			            		structuredValue += ";";
		            		}
		            		structuredValue += value;
		            		continue;
		            	}
		            }
		            //列
		            if (structuredPrefix != "" && structuredValue.Replace("\"", "").Replace(";", "").Trim() != "")
		            {
		            	ls.Add(structuredPrefix + structuredValue);
		            	structuredPrefix = "";
		            	structuredValue = "";
		            }
		            //没有匹配属性
		            if (j == 1 && ls.Count == 2)
		            {
	                	MessageBox.Show("No vCard properties, please select vCard property for CSV field.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
	                	return;
		            }
		            ls.Add("END:VCARD");
		            
		            // Folder mode writes each card at once and then clears the list, while
		            // single-file mode lets the list grow with every card.
		            if (this.folderRadioButton.Checked)
		            {
			            //以每个联系人命名
			            bool success = false;
			            try
			            {
			                // Characters not allowed in Windows file names are removed. Record 3
			                // named Ann Lee gives 3 - Ann Lee.vcf, and an empty name gives 3 -
			                // .vcf.
			                fullname = fullname.Replace("\\", "").Replace("/", "").Replace(":", "").Replace("?", "").Replace("*", "").Replace("<", "").Replace(">", "").Replace("|", "");
				            System.IO.StreamWriter writer = new System.IO.StreamWriter(this.folderTextBox.Text + j.ToString() + " - " + fullname + ".vcf", false, vcardEncoding);
			                foreach (string s in ls)
				            {
				                writer.WriteLine(s);
				            }
				            writer.Close();
			                success = true;
			            }
			            catch
			            {
			            }

			            // If the named file can't be written, the card is written under the record
			            // number alone, such as 3.vcf. A failure there shows the error and stops,
			            // leaving files already written in place.
			            if (!success)
			            {
				            //以编号+.vcf
				            try
				            {
					            System.IO.StreamWriter writer = new System.IO.StreamWriter(this.folderTextBox.Text + j.ToString() + ".vcf", false, vcardEncoding);
					            foreach (string s in ls)
					            {
					                writer.WriteLine(s);
					            }
					            writer.Close();
				            }
				            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
			            }
			            ls.Clear();
		            }
                }
	            
	            //以单个vCard输出
	            if (this.vcardRadioButton.Checked)
	            {
	                try
	                {
			            // Every card collected above is written in one go, replacing any existing
			            // file.
			            System.IO.StreamWriter writer = new System.IO.StreamWriter(this.vcardTextBox.Text, false, vcardEncoding);
			            foreach (string s in ls)
			            {
			                writer.WriteLine(s);
			            }
			            writer.Close();
			        }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
	            }

	            MessageBox.Show("File conversion has been successfully completed.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
                this.csvGroupBox.Enabled = true;
                this.vcardGroupBox.Enabled = true;
                this.folderGroupBox.Enabled = true;
                this.propertiesGroupBox.Enabled = true;
                this.multiLineCheckBox.Enabled = true;
                this.encodingGroupBox.Enabled = true;
                this.convertButton.Enabled = true;
                Cursor.Current = Cursors.Default;
			}
        }     
		#endregion

		#region 读入vCard文件

		void VcardButtonClick(object sender, EventArgs e)
		{
			// The dialog opens on the current path.
			this.saveFileDialog.FileName = this.vcardTextBox.Text;
			if (this.saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}			
			this.vcardTextBox.Text = this.saveFileDialog.FileName;
		}
        #endregion
           
        #region System.Windows.Forms.LinkLabel.LinkClicked 事件
		void LinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The label's own text is handed to Process.Start, which opens it with the system's
			// handler.
			System.Diagnostics.Process.Start(this.linkLabel.Text);
		}
        #endregion

        #region 输出方式
		/// <summary>
		/// The two radio buttons sit in different group boxes, so WinForms doesn't make them
		/// exclusive. Each handler sets the other button to the opposite state and enables only its
		/// own text box and button.
		/// </summary>
		void vCardRadioButtonCheckedChanged(object sender, EventArgs e)
		{
		    this.folderRadioButton.Checked = !this.vcardRadioButton.Checked;
			this.vcardTextBox.Enabled = this.vcardRadioButton.Checked && this.vcardRadioButton.Enabled;
            this.vcardButton.Enabled = this.vcardTextBox.Enabled;
		}
        
		void folderRadioButtonCheckedChanged(object sender, EventArgs e)
		{
		    this.vcardRadioButton.Checked = !this.folderRadioButton.Checked;
			this.folderTextBox.Enabled = this.folderRadioButton.Checked && this.folderRadioButton.Enabled;
            this.folderButton.Enabled = this.folderTextBox.Enabled;
		}
        
		void FolderButtonClick(object sender, EventArgs e)
		{
		    // The chosen path has no trailing backslash; ConvertButtonClick adds one before
		    // writing.
		    this.folderBrowserDialog.SelectedPath = this.folderTextBox.Text;
            if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
            this.folderTextBox.Text = this.folderBrowserDialog.SelectedPath;
        }        
        #endregion

	}
}
