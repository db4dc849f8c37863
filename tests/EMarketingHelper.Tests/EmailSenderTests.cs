/*
 * Drives the Email Sender tab end to end through its own controls, reaching private fields by
 * reflection and checking results both on screen and in the outbox folder where the local SMTP
 * server saves each message it receives. Open builds the tab the way the program does and fills
 * the server, sender and message fields. ChooseCsv then does what the CSV step does once it has a
 * path. A test presses Start and pumps the message loop until the progress label reports the end.
 * Further tests cover the settings file, the CSV reader's quoting rules and importing senders from
 * a POP3 inbox.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EMarketingHelper.Tests
{
    // Needs the mail stand-in (stubs/internet: SMTP 127.0.0.1:2525, POP3 127.0.0.1:2110).
    public class EmailSenderTests
    {
        /// <summary>
        /// Taken from EMH_OUTBOX, with a fixed temp folder used when the variable is unset; Outbox
        /// reads every file in it.
        /// </summary>
        static readonly string outbox = Environment.GetEnvironmentVariable("EMH_OUTBOX") ?? "/tmp/emh-outbox";

        /// <summary>
        /// Finds an instance field by name, public or not, on the runtime type only, so a private
        /// field declared on a base class is not found; an unknown name makes GetField return null
        /// and the call fail with NullReferenceException.
        /// </summary>
        static object F(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Only non-public fields are searched here, so a public field name also ends in a
        /// NullReferenceException.
        /// </summary>
        static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        /// <summary>
        /// A missing folder gives an empty array instead of throwing; filtering on the subject,
        /// which holds a fresh Guid in each test, keeps out messages left by other tests or earlier
        /// runs.
        /// </summary>
        static string[] Outbox(string subject)
        {
            if (!Directory.Exists(outbox))
                return new string[0];
            return Directory.GetFiles(outbox).Select(File.ReadAllText).Where(t => t.Contains(subject)).ToArray();
        }

        // Opens the tab as the program does and fills steps 1-4 and the message.
        static uEmailer Open(win w, string subject)
        {
            // The cTabType constructor adds and selects the tab by itself, so the new object is
            // not kept and the control is read back from SelectedTab.
            new cTabType("Email Sender", w);
            uEmailer u = (uEmailer)w.cTab.SelectedTab.Controls[0];
            // Addresses is static and shared by every uEmailer, so without this addresses from an
            // earlier test would be sent again.
            uEmailer.Addresses.Clear();
            ((TextBox)F(u, "txtsrvr")).Text = "127.0.0.1";
            ((TextBox)F(u, "txtport")).Text = "2525";
            ((TextBox)F(u, "txtusrname")).Text = "me";
            ((TextBox)F(u, "txtpswd")).Text = "secret";
            ((TextBox)F(u, "txtfrom")).Text = "me@sender.example";
            ((TextBox)F(u, "txtfromName")).Text = "Me";
            ((TextBox)F(u, "txtsubj")).Text = subject;
            ((TextBox)F(u, "txtbody")).Text = "Hello";
            // Unchecking SSL can raise a warning box, which would block the test, so the change
            // runs under CloseModals and any box it shows is closed.
            TestUtil.CloseModals(delegate { u.checkBox2.Checked = false; }, w);
            ((TrackBar)F(u, "trackBar1")).Value = 1;
            // Setting Value from code raises no Scroll event, so the handler is called directly,
            // with null sender and arguments; a value of 1 gives the rounds of one address that
            // the first test expects.
            u.GetType().GetMethod("trackBar1_Scroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(u, new object[] { null, null });
            return u;
        }

        // What step 5 does once its file dialog has given the path.
        static void ChooseCsv(uEmailer u, string text)
        {
            // GetTempFileName creates an empty file that the CSV text then overwrites; the file is
            // not deleted afterwards.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            // The path must be in place before csvreader reads it, and has_csv_path is set last,
            // as after a real choice.
            Set(u, "cvsPath", path);
            u.csvreader();
            Set(u, "has_csv_path", true);
        }

        [Fact]
        public void SendsTheCsvAddressesInRoundsOfOneWithAttachment()
        {
            // The Guid makes the subject unique, so Outbox finds only this run's messages.
            string subject = "Offer " + Guid.NewGuid();
            string att = Path.Combine(Path.GetTempPath(), "price-list.txt");
            File.WriteAllText(att, "prices");
            win w = new win();
            w.Show();
            try
            {
                uEmailer u = Open(w, subject);
                // A header row, a quoted field holding a comma, a row whose address comes first
                // and a field with doubled quotes; three addresses are expected, in file order,
                // none of them from the header.
                ChooseCsv(u, "Name,Email\n\"Doe, Jane\",jane@a.example\nbob@b.example,\"Carl \"\"C\"\"\",carl@c.example\n");
                u.checkBox1.Checked = true;
                uEmailer.myattachments = new string[] { att };
                Set(u, "has_attachment_folder", true);
                Label label9 = (Label)F(u, "label9");
                // The count is already shown after the CSV is read, before anything is sent.
                Assert.Equal("0 of 3 sent", label9.Text);

                // While the run is going, the Start button reads Stop; Pump waits up to 20 s and
                // reports the label text if the end is not reached.
                u.button1.PerformClick();
                Assert.Equal("Stop", u.button1.Text);
                Assert.True(TestUtil.Pump(() => label9.Text == "3 of 3 sent", 20000), label9.Text);
                Assert.Equal("Start", u.button1.Text);
                // The progress bar ends at the number of addresses sent, 3 here.
                Assert.Equal(3, u.progressBar1.Value);
                // The next run's CSV file can be chosen.
                Assert.True(((Button)F(u, "button4")).Enabled);

                // Column 1 of the list holds the address, in the order the CSV gave them.
                ListView list = (ListView)F(u, "objectListView1");
                Assert.Equal(new[] { "jane@a.example", "bob@b.example", "carl@c.example" },
                    list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());

                // One message a round: To the sender itself, the round's address as a recipient.
                string[] sent = Outbox(subject);
                // Three addresses at one per round give exactly three messages.
                Assert.Equal(3, sent.Length);
                foreach (string a in new[] { "jane@a.example", "bob@b.example", "carl@c.example" })
                    Assert.Single(sent, t => t.Contains("X-Envelope-To: " + a + "\r\n"));
                Assert.All(sent, t => Assert.Contains("X-Envelope-To: me@sender.example\r\n", t));
                // Both the file name and the Base64 form of its contents must appear in each
                // message, so the attachment really went with every round.
                Assert.All(sent, t => Assert.Contains("price-list.txt", t));
                Assert.All(sent, t => Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("prices")), t));
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void StartNeedsACsvAndStopOrAFailureEndsTheRun()
        {
            // A unique subject again, so the outbox count below sees only this test's messages.
            string subject = "Stop " + Guid.NewGuid();
            win w = new win();
            w.Show();
            try
            {
                uEmailer u = Open(w, subject);
                // PerformClick does not return while the program's own message box is open, so a
                // timer, whose ticks that box's modal loop still dispatches, reads the box's
                // private text every 100 ms and closes it.
                string text = null;
                Timer t = new Timer();
                t.Interval = 100;
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            text = (string)F(f, "msgbox_text");
                            f.Close();
                            break;
                        }
                };
                t.Start();
                u.button1.PerformClick();
                t.Stop();
                // Starting with no CSV chosen must show this message and leave the button at
                // Start; Trim ignores any whitespace around the text.
                Assert.Equal("Please select the CSV file.", text.Trim());
                Assert.Equal("Start", u.button1.Text);

                // One line with three fields: all three are taken as addresses.
                ChooseCsv(u, "a@a.example,b@b.example,c@c.example");
                Label label9 = (Label)F(u, "label9");
                // The second click lands while the run is going and acts as Stop; the button is
                // back at Start at once.
                u.button1.PerformClick();
                u.button1.PerformClick();
                Assert.Equal("Start", u.button1.Text);
                Assert.True(TestUtil.Pump(() => label9.Text == "Done.", 10000), label9.Text);
                // Pumps for one more second with no exit condition, so a late update that
                // overwrites "Done." would be seen.
                TestUtil.Pump(() => false, 1000);
                Assert.Equal("Done.", label9.Text);
                // The cancel flag is reset after the stop, so the next run is not cancelled at its
                // start.
                Assert.False(uEmailer.is_canceled);
                Assert.Equal(0, ((ListView)F(u, "objectListView1")).Items.Count);
                // A round may have gone out before the stop took effect, so up to one message is
                // allowed.
                Assert.True(Outbox(subject).Length <= 1);

                // A failed round (the stand-in has no SSL) warns and ends the run.
                u.checkBox2.Checked = true;
                // With SSL checked the local server cannot complete a round, so exactly one
                // Warning box is expected and the run still ends at Done with the button back at
                // Start.
                string closed = TestUtil.CloseModals(delegate
                {
                    u.button1.PerformClick();
                    TestUtil.Pump(() => label9.Text == "Done.", 10000);
                }, w);
                Assert.Equal("Warning|", closed);
                Assert.Equal("Done.", label9.Text);
                Assert.Equal("Start", u.button1.Text);
            }
            finally { w.Dispose(); }
        }

        [Fact]
        public void SettingsFileHidesThePasswordAndGivesTheBodyBackOnce()
        {
            // A fresh temp file to save into; it is deleted in the finally block.
            string file = Path.GetTempFileName();
            win w = new win();
            w.Show();
            try
            {
                uEmailer u = Open(w, "Settings");
                TextBox body = (TextBox)F(u, "txtbody");
                body.Text = "Hello\r\n\r\nBest regards";
                // The saved settings must not hold the password as plain text.
                u.save(file);
                Assert.DoesNotContain("secret", File.ReadAllText(file));

                // Loaded over a filled box, twice: the body as saved, the password back.
                body.Text = "Draft";
                ((TextBox)F(u, "txtpswd")).Text = "";
                // Two loads over a changed body must still give the saved text once, blank line
                // kept, and the password comes back even though its plain text is not in the file.
                u.load(file);
                u.load(file);
                Assert.Equal("Hello\r\n\r\nBest regards", body.Text);
                Assert.Equal("secret", ((TextBox)F(u, "txtpswd")).Text);
            }
            finally
            {
                w.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void CsvReaderQuotingAndErrors()
        {
            string path = Path.GetTempFileName();
            // The first line has a quoted comma, doubled quotes and a trailing empty field; the
            // second has a newline inside quotes and an empty middle field.
            File.WriteAllText(path, "a,\"b, c\",\"say \"\"hi\"\"\",\n\"two\nlines\",,x\n");
            using (CSVReader r = new CSVReader(path))
            {
                Assert.Equal(new[] { "a", "b, c", "say \"hi\"", "" }, r.GetCSVLine());
                Assert.Equal(new[] { "two\nlines", "", "x" }, r.GetCSVLine());
                // Once the input is used up, GetCSVLine returns null.
                Assert.Null(r.GetCSVLine());
            }
            // The first input has a valid line and then a quote closed in mid-field followed by
            // more text; the second opens a quote that is never closed. Reading to the end must
            // throw CSVReaderException in both.
            foreach (string bad in new[] { "ok\n\"a\"b,c\n", "\"open,\nno end\n" })
            {
                File.WriteAllText(path, bad);
                using (CSVReader r = new CSVReader(path))
                    Assert.Throws<CSVReaderException>(() => { while (r.GetCSVLine() != null) { } });
            }
        }

        [Fact]
        public void InboxImportTakesEachSenderOnce()
        {
            // The fields take the server, POP3 port, user and password; after button1 the list box
            // must hold three sender addresses, each once, in the order shown.
            using (ImportHeaders.ImportHeaders d = new ImportHeaders.ImportHeaders())
            {
                d.Show();
                ((TextBox)F(d, "textBox1")).Text = "127.0.0.1";
                ((TextBox)F(d, "textBox2")).Text = "2110";
                ((TextBox)F(d, "textBox3")).Text = "me";
                ((TextBox)F(d, "textBox4")).Text = "secret";
                ((CheckBox)F(d, "checkBox1")).Checked = false;
                ((Button)F(d, "button1")).PerformClick();
                Assert.Equal(new[] { "alice@green-garden.example", "bob.stone@quarry-tools.example", "carol@bakery-corner.example" },
                    ((ListBox)F(d, "listBox1")).Items.Cast<string>().ToArray());
            }
        }
    }
}
