/*
 * Loads vCard files into VCard objects and writes them back out, either merged into one file or
 * split into one file per contact. In split mode each parsed card becomes a "number:name" entry in
 * the checked list, and in merge mode each loaded file path becomes an entry. AddElementToVCard
 * fills the shared Vcards list and advances the PKid counter. The save methods then match the
 * checked entries back to cards, by file name in merge mode or by number in split mode. Switching
 * modes clears the list, the cards and the counter. Unless a registry flag or a licence key whose
 * MD5 hash matches sets the full version, exports are capped at DEMOMAX.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace MeldeNia
{
    public partial class Main : Form
    {
        /// <summary>
        /// Shared output buffer that the save methods build up; each save resets it to empty before
        /// use.
        /// </summary>
        private string data;
        /// <summary>
        /// Scratch value for the line being parsed in AddElementToVCard: the text before the first
        /// colon.
        /// </summary>
        private string keyword;
        /// <summary>
        /// Scratch value for the line being parsed: the text after the first colon, or empty when
        /// the line has none.
        /// </summary>
        private string lineData;
        /// <summary>
        /// Length of the largest matching card seen in one ComparePhoneNumber pass; it is reset to
        /// zero at the start of each call.
        /// </summary>
        private int mostInfo;
        /// <summary>
        /// Every card parsed since the last mode switch, across all loaded files, in load order.
        /// </summary>
        private List<VCard> vcards = new List<VCard>();
        /// <summary>
        /// The parser drops BEGIN and END lines, so these delimiters are wrapped around each card's
        /// stored data again on export.
        /// </summary>
        private readonly string begin = "BEGIN:VCARD" + Environment.NewLine;
        private readonly string end = "END:VCARD" + Environment.NewLine;
        /// <summary>
        /// A run without a licence is capped once more than this many entries are checked, and the
        /// number of cards or files written then stops at this value.
        /// </summary>
        private const int DEMOMAX = 10;
        /// <summary>
        /// Running card number across all loaded files. A card takes the current value at its BEGIN
        /// line and the counter is then incremented, so list entries show it one higher.
        /// </summary>
        private int PKid = 0;
        /// <summary>
        /// Zero-based card number parsed from a checked split entry.
        /// </summary>
        private int id = 0;
        /// <summary>
        /// Data of the largest card found with a matching phone. Unlike mostInfo it is kept between
        /// calls, and mode changes do not reset it.
        /// </summary>
        private string duplicateVC = "";
        /// <summary>
        /// Set from the registry at startup or by an accepted licence key; it lifts the DEMOMAX
        /// cap.
        /// </summary>
        private bool isFullVersion = false;


        internal List<VCard> Vcards { get => vcards; set => vcards = value; }
        public OpenFileDialog OpenFileDialog { get => openFileDialog; set => openFileDialog = value; }
        public FolderBrowserDialog FolderBrowserDialog { get => folderBrowserDialog; set => folderBrowserDialog = value; }

        public Main()
        {
            InitializeComponent();

            // Sets the default save location to documents
            txtSaveFilePath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";

            // Gets the registry entries
            try
            {
                // If the key, subkey or value is absent, OpenSubKey or GetValue yields null, the
                // chained call throws, and the empty catch leaves the demo state in place.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("GARRATORToolCET");

                Microsoft.Win32.RegistryKey subkey = key.OpenSubKey("License");

                // Only the stored string "1" counts as licensed; a match also hides the licence
                // button for this session.
                if (subkey.GetValue("License").ToString() == "1")
                {
                    isFullVersion = true;
                    btnLicence.Visible = false;
                }
            }
            catch
            {

            }
        }

        #region Create VCard
        /// <summary>
        /// Saves the merged version of the VCards to a file
        /// </summary>
        private bool SaveToFileMerge()
        {
            // Matches each checked entry, a file path in merge mode, against each card's file name
            // and appends the non-duplicate cards, wrapped in BEGIN/END, to data. It then writes
            // MergedVCards.vcf into the save folder, overwriting any earlier file. It returns true
            // only on the unrestricted path, so the caller shows its success message only there.
            try
            {
                data = "";

                // The cap applies only when more than DEMOMAX entries are checked and no licence
                // is held. With ten or fewer checked files, every matching card is written.
                if (clbFilesFolders.CheckedItems.Count > DEMOMAX && !isFullVersion)
                {
                    // tmp counts cards, not files. Example: with 12 checked files of 3 cards each,
                    // the count reaches 3, 6, 9 and then 10 at the first card of the fourth file,
                    // where writing stops.
                    int tmp = 0;

                    MessageBox.Show("This demoversion is limited to 10 entries." +
                        " The first 10 files are merged into a new file.", "Demo version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    foreach (string name in clbFilesFolders.CheckedItems)
                    {
                        foreach (VCard vCard in Vcards)
                        {
                            // skips the duplicates
                            if(vCard.GetFileName() == name && !vCard.GetIsDuplicate())
                            {
                                data += begin;
                                data += vCard.GetData();
                                data += end;
                                tmp++;
                            }

                            // This break only leaves the card loop; the same test below is needed
                            // to leave the file loop as well.
                            if(tmp >= DEMOMAX)
                            {
                                break;
                            }
                        }

                        if(tmp >= DEMOMAX)
                        {
                            break;
                        }
                    }

                    // The path is built by plain concatenation, so it relies on the save folder
                    // text ending in a backslash, as the constructor and the browse handler set
                    // it.
                    string path = txtSaveFilePath.Text + "MergedVCards.vcf";

                    System.IO.File.WriteAllText(path, data);

                    // Returns false even after writing, so no success message follows the demo
                    // warning.
                    return false;
                }

                foreach (string name in clbFilesFolders.CheckedItems)
                {
                    foreach (VCard vCard in Vcards)
                    {
                        // skips the duplicates
                        if (vCard.GetFileName() == name && !vCard.GetIsDuplicate())
                        {
                            data += begin;
                            data += vCard.GetData();
                            data += end;
                        }
                    }
                }

                string path2 = txtSaveFilePath.Text + "MergedVCards.vcf";

                System.IO.File.WriteAllText(path2, data);

                return true;
            }
            catch (Exception ex)
            {
                // Any read or write failure, such as a missing folder, is shown here and reported
                // to the caller as false.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Saves the entries to separate file (one person each) 
        /// </summary>
        private bool SaveToFileSplit()
        {
            // Each checked entry has the form "N:Name" from AddElementToVCard. N minus one gives
            // the card's zero-based ID, and every card with that ID is written to its own file,
            // named from the sanitized full name and the ID. Cards flagged as duplicates are not
            // skipped on this path.
            try
            {
                data = "";

                if (clbFilesFolders.CheckedItems.Count > DEMOMAX && !isFullVersion)
                {
                    int tmp = 0;

                    MessageBox.Show("This demoversion is limited to 10 entries." +
                        " The first 10 elements are saved to separate files.", "Demo version", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    foreach (string item in clbFilesFolders.CheckedItems)
                    {
                        // Example: entry "3:Doe John" gives id 2, which matches the third card
                        // parsed since the last mode switch.
                        id = int.Parse(item.Split(':')[0]) - 1;

                        foreach (VCard vCard in Vcards)
                        {
                            if (vCard.GetID() == id)
                            {
                                data += begin;
                                data += vCard.GetData();
                                data += end;

                                // Example: full name "Doe John" with id 2 gives "Doe John 2.vcf".
                                // A null name concatenates as empty, giving " 2.vcf".
                                string tmpPath = txtSaveFilePath.Text + ToFileName(vCard.GetFullName()) + " " + id.ToString() + ".vcf";

                                // WriteAllText overwrites an existing file of the same name, so
                                // two cards with the same name and ID share one file.
                                System.IO.File.WriteAllText(tmpPath, data);

                                // Reset so that the next card's file holds only that card.
                                data = "";

                                tmp++;
                            }
                        }

                        // Tested once per checked entry, after all of that entry's cards are
                        // written.
                        if(tmp >= DEMOMAX)
                        {
                            break;
                        }
                    }

                    return false;
                }

                foreach (string item in clbFilesFolders.CheckedItems)
                {
                    id = int.Parse(item.Split(':')[0]) - 1;

                    foreach (VCard vCard in Vcards)
                    {
                        if (vCard.GetID() == id)
                        {
                            data += begin;
                            data += vCard.GetData();
                            data += end;

                            string path = txtSaveFilePath.Text + ToFileName(vCard.GetFullName()) + " " + id.ToString() + ".vcf";

                            System.IO.File.WriteAllText(path, data);

                            data = "";
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Turns a contact name into a single file name component
        /// </summary>
        private static string ToFileName(string name)
        {
            // Null passes through unchanged. Otherwise every character listed by
            // Path.GetInvalidFileNameChars becomes an underscore, so "A/B" turns into "A_B".
            if (name == null)
            {
                return name;
            }

            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(name.Length);

            foreach (char c in name)
            {
                sb.Append(Array.IndexOf(invalid, c) >= 0 ? '_' : c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks if a phone number is in use
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        private bool ComparePhoneNumber(string phone)
        {
            // Scans the cards stored so far for one holding this exact phone string. A match
            // longer than mostInfo becomes the kept card in duplicateVC. A later match that is not
            // longer and whose data differs from duplicateVC is flagged as a duplicate, and the
            // scan stops with true. Example: card A (120 chars) and then card B (80 chars) both
            // list "123"; A sets mostInfo to 120 and B is flagged. If B is stored first, B is kept
            // at 80, A then replaces it at 120, and nothing is flagged.
            mostInfo = 0;

            foreach (VCard vc in Vcards)
            {
                // If phone number is a duplicate and the VCF element is the biggiset use that instead
                if(vc.ComparePhone(phone) && vc.GetData().Length > mostInfo)
                {
                    mostInfo = vc.GetData().Length;
                    duplicateVC = vc.GetData();
                }else if (vc.ComparePhone(phone) && duplicateVC != vc.GetData())
                {
                    vc.SetIsDuplicate();
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Add Files or folders to list
        /// <summary>
        /// Asigns the element to VCardelements and phonenubers items and saves them to lists
        /// </summary>
        private void AddElementToVCard(string filename, bool isSplit)
        {
            // Parses one file line by line into cards. BEGIN assigns the next PKid. END stores the
            // card in Vcards, adds a list entry in split mode, and starts a fresh card for the
            // same file. Lines after the last END fill a card that is never stored. Errors are
            // shown, and the cards already stored stay.
            try
            {
                VCard vCard = new VCard();

                vCard.AddFileName(filename);

                string[] readData = System.IO.File.ReadAllLines(filename);

                foreach (string item in readData)
                {
                    // Example: "TEL;TYPE=CELL:555" gives the keyword "TEL;TYPE=CELL".
                    keyword = item.Split(':')[0];

                    // Math.Min keeps Substring in range when a line has no colon. "VERSION:3.0"
                    // gives "3.0", while a bare "X" gives the keyword "X" and an empty lineData.
                    lineData = item.Substring(Math.Min(keyword.Length + 1, item.Length));

                    // Contains rather than Equals, so parameterized keys such as "TEL;TYPE=CELL"
                    // also count. The phone check sees only cards already stored, because this
                    // card is stored at its END line.
                    if(keyword.ToUpper().Contains("TEL"))
                    {
                        ComparePhoneNumber(lineData);
                        vCard.AddPhone(lineData);
                        vCard.AddElement(item);

                    }else if(keyword.ToUpper().Equals("BEGIN"))
                    {
                        // The card keeps the value before the increment, so the first card after a
                        // reset gets ID 0.
                        vCard.AddID(PKid);
                        PKid++;
                    }
                    else if(keyword.ToUpper().Equals("FN"))
                    {
                        vCard.AddName(lineData);
                        vCard.AddElement(item);
                    }
                    else if (keyword.ToUpper().Equals("N"))
                    {
                        vCard.AddFName(lineData);
                        vCard.AddElement(item);
                    }
                    else if (keyword.ToUpper().Equals("END"))
                    {
                        // BEGIN and END lines are not kept in the card's data; the export methods
                        // add them back.
                        Vcards.Add(vCard);
                        
                        if(isSplit)
                        {
                            // PKid has already been incremented, so the shown number is the card's
                            // ID plus one; SaveToFileSplit subtracts one to find the card again.
                            clbFilesFolders.Items.Add(PKid.ToString() + ":" + vCard.GetFullName());
                        }
                        
                        vCard = new VCard();

                        vCard.AddFileName(filename);
                    }
                    else
                    {
                        // Every other line, including VERSION, is kept verbatim for export.
                        vCard.AddElement(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region eventHandlers

        /// <summary>
        /// Event handler for the Add Files
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFiles_Click(object sender, EventArgs e)
        {
            // The chosen files are added to whatever is already loaded, and nothing is cleared
            // here, so loading the same file twice stores its cards twice.
            OpenFileDialog = new OpenFileDialog()
            {
                Title = "Select VCard files",
                Filter = "VCF files|*.vcf",
                InitialDirectory = "c:\\",
                Multiselect = true
            };

            if (OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Creates the person object
                if (rbSplit.Checked)
                {
                    foreach (string filename in OpenFileDialog.FileNames)
                    {
                        // In split mode the list gets one entry per card, added inside
                        // AddElementToVCard.
                        AddElementToVCard(filename, true);
                    }

                    return;
                }

                if (rbMerge.Checked)
                {
                    foreach (string filename in OpenFileDialog.FileNames)
                    {
                        AddElementToVCard(filename, false);
                        // In merge mode the list gets one entry per file, its full path, which
                        // SaveToFileMerge compares with each card's stored file name.
                        clbFilesFolders.Items.Add(filename);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the export Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an empty save path is rejected here; an invalid folder surfaces as an error
                // shown by SaveToFileMerge.
                if (string.IsNullOrEmpty(txtSaveFilePath.Text))
                {
                    MessageBox.Show("Please specifiy a location to save the files", "No save location", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                // Creates the files
                if (SaveToFileMerge())
                {
                    MessageBox.Show("File successfully created", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Event handler for the Add Folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog = new FolderBrowserDialog();

            if (FolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = FolderBrowserDialog.SelectedPath;

                // GetFiles with a pattern searches only the chosen folder, not its subfolders.
                DirectoryInfo directory = new DirectoryInfo(selectedPath);

                if(rbSplit.Checked)
                {
                    // Folder
                    foreach (FileInfo file in directory.GetFiles("*.vcf"))
                    {
                        AddElementToVCard(file.FullName, true);
                    }

                    return;
                }

                if(rbMerge.Checked)
                {
                    // Adds the file paths to the list
                    foreach (FileInfo file in directory.GetFiles("*.vcf"))
                    {
                        AddElementToVCard(file.FullName, false);
                        // Same shape as the file handler: one path entry per file in merge mode.
                        clbFilesFolders.Items.Add(file.FullName);
                    }
                }   
            }
        }

        private void BtnSplit_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtSaveFilePath.Text))
                {
                    MessageBox.Show("Please specifiy a location to save the files", "No save location", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                // Creats the single files
                if (SaveToFileSplit())
                {
                    MessageBox.Show("File successfully created", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Changes the layout for Merge checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbMerge_CheckedChanged(object sender, EventArgs e)
        {
            btnExport.Visible = true;
            btnSplit.Visible = false;
            // Switching the radio buttons raises CheckedChanged on both, so both handlers run.
            // Each clears the list, the cards and the counter, so path entries and "number:name"
            // entries never mix and list numbers restart at 1.
            clbFilesFolders.Items.Clear();
            Vcards.Clear();
            PKid = 0;
        }

        /// <summary>
        /// Changes the layout for Split checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbSplit_CheckedChanged(object sender, EventArgs e)
        {
            btnExport.Visible = false;
            btnSplit.Visible = true;
            // Same reset as the merge handler; it keeps list numbers in step with card IDs after a
            // mode change.
            clbFilesFolders.Items.Clear();
            Vcards.Clear();
            PKid = 0;
        }

        /// <summary>
        /// Event handler for the Browse button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSavePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog = new FolderBrowserDialog()
            {
                RootFolder = Environment.SpecialFolder.MyComputer
            };

            if (FolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The trailing backslash lets the save methods append file names directly.
                txtSaveFilePath.Text = FolderBrowserDialog.SelectedPath + "\\";
            }
        }

        #endregion
        #region Fullversion Check

        /// <summary>
        /// Gets and MD5 hash from the licence key
        /// </summary>
        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, giving 32
            // characters for the 16-byte MD5 digest.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            
            return sBuilder.ToString();

        }

        /// <summary>
        /// Compares the entered licence key with the stored one
        /// </summary>
        /// <returns></returns>
        private static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            string hashOfInput = GetMd5Hash(md5Hash, input);

            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // The ordinal, case-insensitive comparison lets an uppercase stored hash match as
            // well.
            if (comparer.Compare(hashOfInput, hash) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the licence key with the internal one
        /// </summary>
        /// <param name="code"></param>
        private void GetFullVersion(string code)
        {
            string hash = "084a9f21fbbc4566b0995c8b239f0568";

            using (MD5 md5Hash = MD5.Create())
            {
                // A match unlocks the current session at once and stores the flag "1" that the
                // constructor reads on later starts.
                if (VerifyMd5Hash(md5Hash, code, hash))
                {
                    btnLicence.Visible = false;
                    btnBuy.Visible = false;
                    isFullVersion = true;
                    // With the save path cleared, the export buttons refuse to run until a folder
                    // is chosen again.
                    txtSaveFilePath.Text = "";

                    // Creates or gets the CallaNix Reg Key folder
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("GARRATORToolCET");

                    // Creates the license subkey.
                    Microsoft.Win32.RegistryKey subkey = key.CreateSubKey("License");

                    // Assigns the value    
                    subkey.SetValue("License", "1");

                    MessageBox.Show("Licence code accepted. Enjoy the full version!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Licence code not accepted!", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion
        #region EventHandler
        /// <summary>
        /// Event handler for the CheckBox Select All
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSelect.Checked)
            {
                // Only items present at this moment are affected; entries loaded afterwards start
                // unchecked.
                for (int i = 0; i < clbFilesFolders.Items.Count; i++)
                {
                    clbFilesFolders.SetItemChecked(i, true);
                }
            }
            else
            {
                for (int i = 0; i < clbFilesFolders.Items.Count; i++)
                {
                    clbFilesFolders.SetItemChecked(i, false);
                }
            }
        }

        /// <summary>
        /// Event handler for the Buy Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnBuy_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address opens it in the system's default handler; the
            // support and home buttons work the same way.
            Process.Start("http://contacttool.example/store.html");
        }

        /// <summary>
        /// Event handler for the Support Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSupport_Click(object sender, EventArgs e)
        {
            Process.Start("http://contacttool.example/contact.html");
        }

        /// <summary>
        /// Event handler for the Home Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHome_Click(object sender, EventArgs e)
        {
            Process.Start("http://contacttool.example");
        }

        /// <summary>
        /// Event handler for the Licence Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnLicence_Click(object sender, EventArgs e)
        {
            GetFullVersion(txtSaveFilePath.Text);
        }
        #endregion
    }
}
