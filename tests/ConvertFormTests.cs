/*
 * Drives the real ConvertForm through its private controls, which it reads by reflection, while a
 * 50 ms timer answers every dialog the form opens. xUnit builds a new instance per test, so each
 * test gets a fresh shown form and its own temporary folder, and Dispose stops the timer, closes
 * the form and deletes that folder. A test writes contacts.csv with Csv, then Open leaves its path
 * in fileToOpen and clicks Browse for AnswerDialogs to fill in. Tests then read the grid with
 * Mapping or click Convert, which returns the last message box text. They assert on those texts
 * and on the exact lines of the written vCard files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

// Two forms at once crashed Mono, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace csvtovcard.Tests
{
	/// <summary>
	/// Drives ConvertForm as Program starts it. A timer answers the dialogs the form opens: the
	/// Browse button's file dialog gets the CSV to open, and each message box is closed after its
	/// text is kept in messages.
	/// </summary>
	public class ConvertFormTests : IDisposable
	{
		/// <summary>
		/// A GUID-named temporary folder per test object, so each test starts without contacts.csv
		/// or contacts.vcf; Dispose deletes it with everything in it.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "csvtovcard-" + Guid.NewGuid().ToString("N"));
		readonly ConvertForm form = new ConvertForm();
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread, so it also fires inside the modal
		/// loops of file dialogs and message boxes.
		/// </summary>
		readonly Timer timer = new Timer { Interval = 50 };
		/// <summary>
		/// Texts of message boxes in the order they were closed; Convert clears the list before
		/// each click.
		/// </summary>
		readonly List<string> messages = new List<string>();
		/// <summary>
		/// Path for the next Open file dialog; it is reset to null after one use, so a later Open
		/// dialog is not answered.
		/// </summary>
		string fileToOpen;

		public ConvertFormTests()
		{
			// Must exist before Csv writes into it and before Open points the dialog at it.
			Directory.CreateDirectory(dir);
			form.Show();
			timer.Tick += AnswerDialogs;
			// Started last, once the form is shown; from here on every dialog is closed only by
			// these ticks.
			timer.Start();
		}

		public void Dispose()
		{
			// Stopped first, so no tick touches forms while the form closes and the folder is
			// deleted.
			timer.Stop();
			form.Close();
			Directory.Delete(dir, true);
		}

		void AnswerDialogs(object sender, EventArgs e)
		{
			// Copied with ToList because closing a form inside the loop changes
			// Application.OpenForms.
			foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
			{
				// The form under test is never answered or closed here.
				if (open is ConvertForm)
				{
					continue;
				}
				// A form with a private instance field named msgbox_text is treated as a message
				// box: its text is recorded, then it is closed.
				FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null)
				{
					messages.Add((string)text.GetValue(open));
					open.Close();
				}
				else if (open.Text == "Open" && open.Visible && fileToOpen != null)
				{
					// Mono's file dialog: the second combo box holds the file name. The click is
					// posted, so that a message box it opens is answered by a later tick, and made
					// once a file.
					open.Controls.OfType<ComboBox>().ElementAt(1).Text = fileToOpen;
					Button button = open.Controls.OfType<Button>().First(b => b.Text == "Open");
					form.BeginInvoke((Action)button.PerformClick);
					fileToOpen = null;
				}
			}
		}

		/// <summary>
		/// Reads a private instance field of the form by name; a misspelt name makes GetField
		/// return null, and the test fails with a NullReferenceException.
		/// </summary>
		T Field<T>(string name)
		{
			return (T)typeof(ConvertForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Overwrites contacts.csv in the test folder and returns its path. The default is UTF-8
		/// without a byte order mark; test 2 passes little-endian UTF-16 with a mark.
		/// </summary>
		string Csv(string text, Encoding encoding = null)
		{
			string path = Path.Combine(dir, "contacts.csv");
			File.WriteAllText(path, text, encoding ?? new UTF8Encoding(false));
			return path;
		}

		/// <summary>
		/// Only clicks Browse; the dialog it opens is filled in and accepted by a timer tick.
		/// </summary>
		void Open(string path)
		{
			fileToOpen = path;
			// Mono's dialog starts in the folder it last used, which may be gone.
			Field<OpenFileDialog>("openFileDialog").InitialDirectory = dir;
			Field<Button>("csvButton").PerformClick();
		}

		string[] Mapping()
		{
			// Cell 0 of each row holds a CSV header and cell 1 the chosen vCard property; an
			// unmapped header reads as an empty string.
			return Field<DataGridView>("dataGridView").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
		}

		string Convert()
		{
			// Cleared first, so the result is the last message box raised by this click, or null
			// when none opened.
			messages.Clear();
			Field<Button>("convertButton").PerformClick();
			return messages.LastOrDefault();
		}

		string VcfPath
		{
			// The output the form should propose: the CSV's name with a .vcf extension, in the
			// same folder.
			get { return Path.Combine(dir, "contacts.vcf"); }
		}

		/// <summary>
		/// John fills all eight columns and Anna only names and email, so empty columns must yield
		/// no property line.
		/// </summary>
		const string Contacts =
			"First Name,Last Name,Company,Mobile Phone,E-mail Address,Business Street,Business City,Web Page\n" +
			"John,Smith,Acme,+1 555 0100,john@example.org,1 Main St,Berlin,http://example.org\n" +
			"Anna,Lee,,,anna@example.org,,,\n";

		const string Done = "File conversion has been successfully completed.";

		[Fact]
		public void StartsWithThePropertyMenuAndDefaultEncodingAndCloses()
		{
			ToolStripItemCollection items = Field<ContextMenuStrip>("contextMenuStrip").Items;
			// Item 0 is the entry that clears a mapping, as the select-menu test uses it.
			Assert.Equal("<empty>", items[0].Text);
			ToolStripMenuItem name = (ToolStripMenuItem)items.Cast<ToolStripItem>().First(i => i.Text == "Name (structured)");
			Assert.Equal(new[] { "Last Name", "First Name", "Middle Name", "Title", "Suffix" }, name.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			Assert.Equal("Default", Field<ComboBox>("encodingComboBox").Text);

			Field<Button>("closeButton").PerformClick();
			// The close button must close the shown form, which also disposes it.
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void OpeningACsvMapsItsHeadersAndProposesTheOutputs()
		{
			// Written as UTF-16 with a byte order mark, so the proposed encoding becomes UTF-16
			// instead of Default.
			Open(Csv("E-mail Address,Given Name,Shoe Size\nj@example.org,John,42\n", new UnicodeEncoding(false, true)));

			Assert.Equal(new[] { "E-mail Address", "Given Name", "Shoe Size" }, Field<DataGridView>("dataGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
			// Known headers get a property, while an unknown one such as Shoe Size stays empty.
			Assert.Equal(new[] { "Email", "First Name", "" }, Mapping());
			Assert.Equal(VcfPath, Field<TextBox>("vcardTextBox").Text);
			// The folder proposal is the CSV's folder, then the CSV's base name and a trailing
			// backslash.
			Assert.Equal(dir + "\\contacts\\", Field<TextBox>("folderTextBox").Text);
			Assert.Equal("UTF-16", Field<ComboBox>("encodingComboBox").Text);
		}

		[Fact]
		public void PhoneAndWebsiteValuesAreMappedByTheFirstRecordsType()
		{
			Open(Csv("Name,Given Name,Family Name,Phone 1 - Type,Phone 1 - Value,Phone 2 - Type,Phone 2 - Value,Website 1 - Type,Website 1 - Value\n" +
				"John Smith,John,Smith,Mobile,+1 555 0100,Work,+1 555 0199,Blog,http://blog.example.org\n"));
			// Each Type column stays unmapped, and the Value column after it takes the property
			// named by the first record's type: Mobile gives Mobile Phone, Work gives Business
			// Phone and Blog gives Personal Website.
			Assert.Equal(new[] { "Full Name", "First Name", "Last Name", "", "Mobile Phone", "", "Business Phone", "", "Personal Website" }, Mapping());

			// A header line alone still opens, with the value columns unmapped.
			Open(Csv("Website 1 - Type,Website 1 - Value,Phone 1 - Type,Phone 1 - Value\n"));
			Assert.Equal(new[] { "", "", "", "" }, Mapping());
			Assert.Empty(messages);
		}

		[Fact]
		public void TheSelectMenuMapsAColumnAndEmptyClearsIt()
		{
			Open(Csv("Shoe Size,Given Name\n42,John\n"));
			ContextMenuStrip menu = Field<ContextMenuStrip>("contextMenuStrip");
			// The grid's click handler is called directly; row 0 is Shoe Size and row 1 is Given
			// Name, and the menu item clicked after each call maps that row.
			MethodInfo cellClick = typeof(ConvertForm).GetMethod("DataGridViewCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance);

			cellClick.Invoke(form, new object[] { null, new DataGridViewCellEventArgs(2, 0) });
			menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Nickname").PerformClick();
			menu.Close();
			cellClick.Invoke(form, new object[] { null, new DataGridViewCellEventArgs(2, 1) });
			// The <empty> item clears Given Name's automatic First Name mapping.
			menu.Items[0].PerformClick();
			menu.Close();

			Assert.Equal(new[] { "Nickname", "" }, Mapping());
		}

		[Fact]
		public void ConvertWritesEveryContactIntoOneVcfFile()
		{
			Open(Csv(Contacts));

			Assert.Equal(Done, Convert());
			// Lines are compared exactly, so the order, the parameters and the component counts
			// are fixed: N has five components, ORG two and ADR seven.
			Assert.Equal(new[]
			{
				"BEGIN:VCARD", "VERSION:3.0", "N:Smith;John;;;", "FN:John Smith", "ORG:Acme;",
				"TEL;TYPE=VOICE,CELL;VALUE=text:+1 555 0100", "EMAIL;TYPE=HOME,INTERNET,pref:john@example.org",
				"ADR;TYPE=WORK:;;1 Main St;Berlin;;;", "URL;TYPE=WORK:http://example.org", "END:VCARD",
				"BEGIN:VCARD", "VERSION:3.0", "N:Lee;Anna;;;", "FN:Anna Lee", "EMAIL;TYPE=HOME,INTERNET,pref:anna@example.org", "END:VCARD"
			}, File.ReadAllLines(VcfPath));
		}

		[Fact]
		public void StructuredPropertiesKeepTheirComponentsInPlace()
		{
			Open(Csv("First Name,Last Name,Company,Department,Business City\nJohn,Smith,Acme,Sales,Berlin\nAnna,,,Dev,\n"));

			Assert.Equal(Done, Convert());
			// Empty components keep their semicolons so that later parts stay in place, as in
			// Anna's N:;Anna;;; and ORG:;Dev, while her FN is only her first name.
			Assert.Equal(new[]
			{
				"BEGIN:VCARD", "VERSION:3.0", "N:Smith;John;;;", "FN:John Smith", "ORG:Acme;Sales", "ADR;TYPE=WORK:;;;Berlin;;;", "END:VCARD",
				"BEGIN:VCARD", "VERSION:3.0", "N:;Anna;;;", "FN:Anna", "ORG:;Dev", "END:VCARD"
			}, File.ReadAllLines(VcfPath));
		}

		[Fact]
		public void ConvertIntoAFolderWritesOneFileAContact()
		{
			Open(Csv(Contacts));
			// Checking the folder option unchecks the single-file option and disables its path
			// box.
			Field<RadioButton>("folderRadioButton").Checked = true;
			Assert.False(Field<RadioButton>("vcardRadioButton").Checked);
			Assert.False(Field<TextBox>("vcardTextBox").Enabled);

			Assert.Equal(Done, Convert());
			string folder = Path.Combine(dir, "contacts");
			// Each file is named by its record number, counted from 1, and by the contact's full
			// name.
			Assert.Equal(new[] { "1 - John Smith.vcf", "2 - Anna Lee.vcf" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
			Assert.Contains("FN:Anna Lee", File.ReadAllLines(Path.Combine(folder, "2 - Anna Lee.vcf")));
			Assert.False(File.Exists(VcfPath));

			// A folder that can't be made, here one under a file, is refused.
			Field<TextBox>("folderTextBox").Text = Path.Combine(dir, "contacts.csv") + "\\sub\\";
			Assert.Equal("Please input a valid folder.", Convert());
		}

		[Fact]
		public void QuotedFieldsKeepCommasQuotesAndLineBreaks()
		{
			// Checked before Open so that the quoted two-line Nickname stays inside one record.
			Field<CheckBox>("multiLineCheckBox").Checked = true;
			Open(Csv("Full Name,Nickname,Company\n\"Smith, John\",\"say \"\"hi\"\"\",Acme\n\"Lee Anna\",\"two\nlines\",Beta\n\"Doe,,Jane\",,Gamma\n"));

			Assert.Equal(Done, Convert());
			string[] lines = File.ReadAllLines(VcfPath);
			// Commas are escaped with a backslash, a doubled quote becomes one quote, and a line
			// break inside quotes is dropped, giving twolines.
			Assert.Contains("FN:Smith\\, John", lines);
			Assert.Contains("NICKNAME:say \"hi\"", lines);
			Assert.Contains("FN:Lee Anna", lines);
			Assert.Contains("NICKNAME:twolines", lines);
			Assert.Contains("ORG:Beta;", lines);
			Assert.Contains("FN:Doe\\,\\,Jane", lines);
		}

		[Fact]
		public void TheChosenEncodingWritesTheFileAndAnUnknownOneIsRefused()
		{
			Open(Csv(Contacts));
			ComboBox encoding = Field<ComboBox>("encodingComboBox");

			// Unicode must write little-endian UTF-16 that starts with the FF FE byte order mark.
			encoding.Text = "Unicode";
			Assert.Equal(Done, Convert());
			byte[] bytes = File.ReadAllBytes(VcfPath);
			Assert.Equal(new byte[] { 0xff, 0xfe }, bytes.Take(2));
			Assert.StartsWith("BEGIN:VCARD", Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2));

			// Deleted first, so the last assertion shows that the refused conversion wrote
			// nothing.
			File.Delete(VcfPath);
			encoding.Text = "no-such-encoding";
			Assert.Equal("Please select a valid VCF encoding.", Convert());
			Assert.False(File.Exists(VcfPath));
		}

		[Fact]
		public void ConvertRefusesWithoutACsvAVcardPathOrAMappedColumn()
		{
			// No CSV has been opened yet.
			Assert.Equal("Please input a valid CSV file.", Convert());

			Open(Csv(Contacts));
			Field<TextBox>("vcardTextBox").Text = "";
			Assert.Equal("Please input a vCard file.", Convert());

			// Neither header maps to a property, so there is nothing to convert and no file is
			// written.
			Open(Csv("Shoe Size,Hat Size\n42,7\n"));
			Assert.Equal("No vCard properties, please select vCard property for CSV field.", Convert());
			Assert.False(File.Exists(VcfPath));
		}
	}
}
