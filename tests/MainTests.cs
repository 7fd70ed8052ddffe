/*
 * Exercises the Main form end to end through its private controls, which are reached by
 * reflection. Each test writes vCard files into a fresh temp folder and loads them the way the
 * Files button does. It then checks or unchecks list items and clicks Split, Export or Licence
 * through Click. Click polls for the boxes these buttons raise, records their captions and closes
 * or answers them. Results are read back from the out folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MeldeNia.Tests
{
    /// <summary>
    /// Drives the jobs through a real Main form; files are loaded as the Files button does after its dialog
    /// </summary>
    public class MainTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and form.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private string OutDir => Path.Combine(dir, "out");
        private readonly Main form = new Main();

        public MainTests()
        {
            // Creating OutDir also creates dir, which WriteVcf writes input files into.
            Directory.CreateDirectory(OutDir);
            form.Show();
            // The trailing backslash keeps output inside OutDir, which Written and Merged read
            // from.
            Get<TextBox>("txtSaveFilePath").Text = OutDir + "\\";
        }

        public void Dispose()
        {
            form.Dispose();
            // The form is disposed first, and the recursive delete also removes the out folder and
            // the written input files.
            Directory.Delete(dir, true);
        }

        private T Get<T>(string field)
        {
            // Controls are private fields, so a wrong field name makes GetField return null and
            // the test fails with an exception here.
            return (T)typeof(Main).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private CheckedListBox List => Get<CheckedListBox>("clbFilesFolders");

        /// <summary>
        /// Names are sorted so the assertions do not depend on the order the directory lists them
        /// in.
        /// </summary>
        private string[] Written => Directory.GetFiles(OutDir).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        private string Merged => File.ReadAllText(Path.Combine(OutDir, "MergedVCards.vcf"));

        private string WriteVcf(string name, params string[] cards)
        {
            string path = Path.Combine(dir, name);
            // Each card body gets its own BEGIN, VERSION and END lines with LF endings, so two
            // bodies give two complete cards in one file.
            File.WriteAllText(path, string.Concat(cards.Select(c => "BEGIN:VCARD\nVERSION:3.0\n" + c + "\nEND:VCARD\n")));
            return path;
        }

        /// <summary>
        /// Clicks Files and opens the path in its dialog
        /// </summary>
        private void Load(string path)
        {
            Click("btnFiles", dialog =>
            {
                // The lambda runs on any open window other than the form, and picks the single
                // plain ComboBox in drop-down style to put the path in.
                dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().Single(c => c.Text == "Open").PerformClick();
            });
        }

        private void LoadElevenPersons()
        {
            Load(WriteVcf("eleven.vcf", Enumerable.Range(1, 11).Select(i => "FN:Person" + i).ToArray()));
        }

        private void CheckAll()
        {
            for (int i = 0; i < List.Items.Count; i++)
            {
                List.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Clicks the button and answers each box it shows, by closing it if no answer is given; returns their captions
        /// </summary>
        private List<string> Click(string button, Action<Form> answer = null)
        {
            List<string> captions = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The list is copied first because closing a box changes Application.OpenForms
                // during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    // Captions are recorded before answering, so each box shown during the click
                    // adds one entry in order.
                    captions.Add(box.Text);
                    (answer ?? (f => f.Close()))(box);
                }
            };
            timer.Start();
            try
            {
                // PerformClick returns only after the handler finishes, so boxes it shows are
                // handled by timer ticks while it runs.
                Get<Button>(button).PerformClick();
            }
            finally
            {
                timer.Dispose();
            }
            return captions;
        }

        private void SwitchToMerge()
        {
            Get<RadioButton>("rbMerge").Checked = true;
        }

        [Fact]
        public void SplitWritesOneFilePerCheckedPerson()
        {
            Load(WriteVcf("two.vcf", "N:Doe;John\nTEL:111\nNOTE:a long\n  note", "FN:Jane Roe\nEMAIL:jane@example.org"));
            Load(WriteVcf("more.vcf", "FN:Max Moe"));

            // Items from both files are numbered from 1 in load order, and an N value "Doe;John"
            // is listed as "Doe John".
            Assert.Equal(new object[] { "1:Doe John", "2:Jane Roe", "3:Max Moe" }, List.Items.Cast<object>());
            List.SetItemChecked(2, true);
            Assert.Equal(new[] { "Finished" }, Click("btnSplit"));
            // Only the checked item is written, and its file name carries the zero-based index 2.
            Assert.Equal(new[] { "Max Moe 2.vcf" }, Written);
            CheckAll();
            Click("btnSplit");
            Assert.Equal(new[] { "Doe John 0.vcf", "Jane Roe 1.vcf", "Max Moe 2.vcf" }, Written);
            // The folded NOTE continuation line is written back unchanged.
            Assert.Equal("BEGIN:VCARD\nVERSION:3.0\nN:Doe;John\nTEL:111\nNOTE:a long\n  note\nEND:VCARD\n", File.ReadAllText(Path.Combine(OutDir, "Doe John 0.vcf")));
            Assert.Equal("BEGIN:VCARD\nVERSION:3.0\nFN:Jane Roe\nEMAIL:jane@example.org\nEND:VCARD\n", File.ReadAllText(Path.Combine(OutDir, "Jane Roe 1.vcf")));
        }

        [Fact]
        public void MergeWritesTheCheckedFilesCards()
        {
            string listed = WriteVcf("list.vcf", "FN:Left Over");
            Load(listed);
            SwitchToMerge();

            // Switching to merge empties the list that was filled in split mode.
            Assert.Empty(List.Items);
            Assert.True(Get<Button>("btnExport").Visible);
            Assert.False(Get<Button>("btnSplit").Visible);
            Load(WriteVcf("a.vcf", "FN:Ann", "FN:Bob"));
            Load(WriteVcf("b.vcf", "FN:Carl"));
            Load(listed);
            List.SetItemChecked(0, true);
            // Items 0 and 2 are a.vcf and list.vcf, so Carl from b.vcf must be missing from the
            // result.
            List.SetItemChecked(2, true);
            Assert.Equal(new[] { "Finished" }, Click("btnExport"));
            Assert.Equal("BEGIN:VCARD\nVERSION:3.0\nFN:Ann\nEND:VCARD\nBEGIN:VCARD\nVERSION:3.0\nFN:Bob\nEND:VCARD\n" +
                "BEGIN:VCARD\nVERSION:3.0\nFN:Left Over\nEND:VCARD\n", Merged);
        }

        [Fact]
        public void MergeLeavesOutTheDuplicateThatComparePhoneNumberMarks()
        {
            SwitchToMerge();
            Load(WriteVcf("other.vcf", "FN:Big\nNOTE:more than the others hold\nTEL:111", "FN:Big copy\nTEL:111"));
            // All three cards here share TEL:555, but only Second is expected to drop out, while
            // the two TEL:111 cards keep Big.
            Load(WriteVcf("dups.vcf", "FN:First\nEMAIL:first@example.org\nTEL:555", "FN:Second\nTEL:555", "FN:Third\nTEL:555"));
            CheckAll();
            Click("btnExport");

            Assert.Contains("FN:Big\n", Merged);
            Assert.Contains("FN:First", Merged);
            Assert.DoesNotContain("FN:Second", Merged);
            Assert.Contains("FN:Third", Merged);
        }

        [Fact]
        public void SelectAllChecksAndUnchecksEveryItem()
        {
            Load(WriteVcf("three.vcf", "FN:A", "FN:B", "FN:C"));
            CheckBox selectAll = Get<CheckBox>("cbSelect");

            selectAll.Checked = true;
            Assert.Equal(3, List.CheckedItems.Count);
            selectAll.Checked = false;
            Assert.Empty(List.CheckedItems);
        }

        [Fact]
        public void NoSaveLocationShowsAnErrorAndWritesNothing()
        {
            Load(WriteVcf("one.vcf", "FN:Solo"));
            CheckAll();
            Get<TextBox>("txtSaveFilePath").Text = "";
            // Pointing the current directory at OutDir means a write to a relative path would
            // still show up in Written.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = OutDir;
            try
            {
                Assert.Equal(new[] { "No save location" }, Click("btnSplit"));
                SwitchToMerge();
                // The file is loaded again because switching to merge cleared the list.
                Load(Path.Combine(dir, "one.vcf"));
                CheckAll();
                Assert.Equal(new[] { "No save location" }, Click("btnExport"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            Assert.Empty(Written);
        }

        [Fact]
        public void DemoLimitsSplitAndMergeToTenEntries()
        {
            LoadElevenPersons();
            CheckAll();
            Assert.Equal(new[] { "Demo version" }, Click("btnSplit"));
            // Eleven checked persons give a "Demo version" box and only ten split files.
            Assert.Equal(10, Written.Length);

            SwitchToMerge();
            for (int i = 1; i <= 11; i++)
            {
                Load(WriteVcf("file" + i + ".vcf", "FN:Merged" + i));
            }
            CheckAll();
            Assert.Equal(new[] { "Demo version" }, Click("btnExport"));
            // Ten of the eleven checked files reach the merged output, counted by their BEGIN
            // lines.
            Assert.Equal(10, Merged.Split('\n').Count(l => l == "BEGIN:VCARD"));
        }

        [Fact]
        public void WrongLicenceCodeFailsAndKeepsTheDemo()
        {
            // The code is typed into the save path box, and the test expects a "Failed" box with
            // the Licence button left visible.
            Get<TextBox>("txtSaveFilePath").Text = "not-a-licence-code";
            Assert.Equal(new[] { "Failed" }, Click("btnLicence"));
            Assert.True(Get<Button>("btnLicence").Visible);

            // The real save path is restored so the following split still writes into OutDir.
            Get<TextBox>("txtSaveFilePath").Text = OutDir + "\\";
            LoadElevenPersons();
            CheckAll();
            Assert.Equal(new[] { "Demo version" }, Click("btnSplit"));
        }
    }
}
