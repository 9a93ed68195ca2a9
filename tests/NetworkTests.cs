/*
 * Checks the address and adapter selection dialogs, the wait view, and IPUtils' address
 * validation, subnet arithmetic, ping and free-address search. Dialogs go through
 * UpdateTests.WhileShown with a check that receives the form and a call to ShowDialog, and each
 * check ends by clicking the dialog's OK button. The last test builds a Linux network namespace
 * with the ip command and moves one thread into it through setns, so the free-address search pings
 * a subnet where one address answers.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TigerSwLoadUtils.Forms;
using TigerSwLoadUtils.Network;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all nested controls by name; Single throws unless exactly one control
            // matches, so a renamed or duplicated control fails the test straight away.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Without an address the form starts on the front port at 192.168.0.254. An address equal
        /// to a port's fixed address selects that port, and any other address selects Custom, the
        /// only choice whose text box can be edited.
        /// </summary>
        [Theory]
        [InlineData(null, "radioButtonFrontPort", "192.168.0.254", true)]
        [InlineData("192.168.0.254", "radioButtonFrontPort", "192.168.0.254", true)]
        [InlineData("192.168.2.10", "radioButtonRearPort", "192.168.2.10", true)]
        [InlineData("10.0.0.5", "radioButtonCustom", "10.0.0.5", false)]
        public void SelectIPFormStartsOnTheGivenAddress(string ip, string radio, string expected, bool readOnly)
        {
            using (SelectIPForm form = ip == null ? new SelectIPForm() : new SelectIPForm(ip))
            {
                DialogResult result = DialogResult.None;
                UpdateTests.WhileShown(f =>
                {
                    Assert.True(Find<RadioButton>(f, radio).Checked);
                    Assert.Equal(expected, Find<TextBox>(f, "textBoxIPAddress").Text);
                    Assert.Equal(readOnly, Find<TextBox>(f, "textBoxIPAddress").ReadOnly);
                    Find<Button>(f, "buttonOK").PerformClick();
                }, () => result = form.ShowDialog());

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(expected, form.IPAddress);
            }
        }

        [Fact]
        public void SelectIPFormTakesOnlyAValidCustomAddress()
        {
            using (SelectIPForm form = new SelectIPForm("10.0.0.5"))
            {
                UpdateTests.WhileShown(f =>
                {
                    TextBox text = Find<TextBox>(f, "textBoxIPAddress");
                    Button ok = Find<Button>(f, "buttonOK");
                    // A partial address disables OK and leaves IPAddress at its last valid value,
                    // 10.0.0.5.
                    text.Text = "10.0.0.";
                    Assert.False(ok.Enabled);
                    Assert.Equal("10.0.0.5", form.IPAddress);
                    text.Text = "10.0.0.7";
                    Assert.True(ok.Enabled);
                    Find<RadioButton>(f, "radioButtonRearPort").Checked = true;
                    Assert.Equal("192.168.2.10", form.IPAddress);
                    Find<RadioButton>(f, "radioButtonCustom").Checked = true;
                    ok.PerformClick();
                }, () => form.ShowDialog());

                Assert.Equal("10.0.0.7", form.IPAddress);
            }
        }

        [Fact]
        public void SelectNICFormChoosesTheNamedAdapter()
        {
            // The arguments give the adapter to preselect, the text shown above the list, and the
            // starting state of automatic NIC management; 'lo' is the Linux loopback adapter.
            using (SelectNICForm form = new SelectNICForm("lo", "Pick one", true))
            {
                UpdateTests.WhileShown(f =>
                {
                    Assert.Equal("Pick one", Find<Label>(f, "labelDescription").Text);
                    // The combo box lists every adapter that NetworkInterface reports, in the same
                    // order.
                    Assert.Equal(NetworkInterface.GetAllNetworkInterfaces().Select(n => n.Name),
                        Find<ComboBox>(f, "comboBoxNIC").Items.Cast<NIC>().Select(n => n.Name));
                    DataGridView details = Find<DataGridView>(f, "dataGridViewDetails");
                    // Each detail row pairs a caption in column 0 with its value in column 1. For
                    // loopback the MAC is empty and the form shows 'Not available.' for the IP
                    // address, mask and gateway.
                    Assert.Equal(new[] { "Name=lo", "Description=lo", "MAC address=", "IP address=Not available.", "Subnet mask=Not available.",
                        "Default gateway=Not available.", "DHCP enabled=No" },
                        details.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value));
                    Find<Button>(f, "buttonOk").PerformClick();
                }, () => form.ShowDialog());

                Assert.Equal("lo", form.SelectedNIC.Name);
                Assert.True(form.AutomaticNICManagementEnabled);
            }
        }

        [Fact]
        public void SelectNICFormWithAnUnknownNameChoosesNothing()
        {
            using (SelectNICForm form = new SelectNICForm("no-such-adapter"))
            {
                // An unmatched name leaves no selection, an empty details grid and automatic
                // management off, all of which can be checked without showing the form.
                Assert.Null(form.SelectedNIC);
                Assert.Equal(0, Find<DataGridView>(form, "dataGridViewDetails").Rows.Count);
                Assert.False(form.AutomaticNICManagementEnabled);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WaitViewShowsProgressWhileWorkRuns(bool useProgressBar)
        {
            WaitView view = new WaitView("Loading", useProgressBar);
            // Show is modeless, so the loop below updates the view on this thread and DoEvents
            // lets it repaint between steps.
            view.Show();
            // useProgressBar picks which of the progress bar and the picture box is visible; the
            // other is hidden.
            Assert.Equal(useProgressBar, view.ProgressBar.Visible);
            Assert.Equal(!useProgressBar, Find<PictureBox>(view, "pictureBox").Visible);
            for (int i = 1; i <= 3; i++)
            {
                view.Label.Text = "Step " + i;
                view.ProgressBar.PerformStep();
                Application.DoEvents();
            }
            Assert.Equal("Step 3", view.Label.Text);
            // PerformStep adds the bar's Step to Value, capped at Maximum, so the view's bar
            // settings must bring three steps to exactly 3.
            Assert.Equal(3, view.ProgressBar.Value);
            view.Close();
            // Closing a form that was shown with Show disposes it.
            Assert.True(view.IsDisposed);
        }

        /// <summary>
        /// '127.1' is rejected even though IPAddress.Parse accepts it as 127.0.0.1. An octet of 256
        /// and an empty string do not parse at all.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.1", true)]
        [InlineData("::1", true)]
        [InlineData("127.1", false)] // parses, but not in its own written form
        [InlineData("127.0.0.256", false)]
        [InlineData("", false)]
        public void ValidAddressIsWrittenInFull(string ip, bool valid)
        {
            Assert.Equal(valid, IPUtils.IsValidIPAddress(ip));
        }

        [Theory]
        [InlineData("192.168.1.77", "192.168.1.200", "255.255.255.0", "192.168.1.0", true)]
        [InlineData("192.168.1.77", "192.168.1.200", "255.255.255.128", "192.168.1.0", false)]
        public void SubnetsComeFromTheMask(string ip1, string ip2, string mask, string network, bool same)
        {
            Assert.Equal(IPAddress.Parse(network), IPUtils.GetNetworkAddress(IPAddress.Parse(ip1), IPAddress.Parse(mask)));
            Assert.Equal(same, IPUtils.IsInSameSubnet(IPAddress.Parse(ip1), IPAddress.Parse(ip2), IPAddress.Parse(mask)));
        }

        [Fact]
        public void NetworkAddressNeedsAMaskOfTheSameFamily()
        {
            // An IPv6 address is 16 bytes while an IPv4 mask is 4 bytes, and the pair is rejected
            // with an ArgumentException.
            Assert.Throws<ArgumentException>(() => IPUtils.GetNetworkAddress(IPAddress.IPv6Loopback, IPAddress.Parse("255.0.0.0")));
        }

        [Fact]
        public void EveryLoopbackAddressAnswersSoNoneIsFree()
        {
            Assert.True(IPUtils.Ping(IPAddress.Loopback, 1000));
            Assert.Throws<TimeoutException>(() => IPUtils.FindNextFreeIPAddress(IPAddress.Parse("127.0.0.1")));
        }

        /// <summary>
        /// libc's setns moves the calling thread into the namespace whose file descriptor it is
        /// given.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int setns(int fd, int nstype);

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        /// <summary>
        /// Runs the ip command, waits for it, and asserts a zero exit status; the failure message
        /// names the arguments that were used.
        /// </summary>
        private static void Ip(string arguments)
        {
            using (Process ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false }))
            {
                ip.WaitForExit();
                Assert.True(ip.ExitCode == 0, "ip " + arguments);
            }
        }

        /// <summary>
        /// In a network namespace of its own where only 10.11.0.1 answers (on lo), the search wraps
        /// past .254 to .1 and returns .2. Only the test's thread joins the namespace, so no ping
        /// leaves it.
        /// </summary>
        [Fact]
        public void NextFreeAddressIsTheFirstThatDoesNotAnswer()
        {
            // Adding the process id keeps the namespace name apart from those of other runs on the
            // same host.
            string ns = "tiger11-" + Process.GetCurrentProcess().Id;
            Ip("netns add " + ns);
            try
            {
                Ip("-n " + ns + " link set lo up");
                Ip("-n " + ns + " addr add 10.11.0.1/32 dev lo");
                Ip("-n " + ns + " route add 10.11.0.0/24 dev lo");
                bool answered = false, silent = true;
                IPAddress free = null;
                Thread thread = new Thread(() =>
                {
                    // 0x40000000 is CLONE_NEWNET, so the thread joins only the namespace's
                    // network. If the join fails the thread returns early, and the initial values
                    // answered=false and silent=true make the asserts fail.
                    if (setns(open("/run/netns/" + ns, 0), 0x40000000) != 0)
                        return;
                    // These two pings first confirm the namespace was built as intended before the
                    // search relies on it.
                    answered = IPUtils.Ping(IPAddress.Parse("10.11.0.1"), 1000);
                    silent = IPUtils.Ping(IPAddress.Parse("10.11.0.2"), 300);
                    free = IPUtils.FindNextFreeIPAddress(IPAddress.Parse("10.11.0.254"));
                });
                thread.Start();
                thread.Join();

                Assert.True(answered);
                Assert.False(silent);
                Assert.Equal(IPAddress.Parse("10.11.0.2"), free);
            }
            finally
            {
                // Deletes the namespace even when an assertion fails, which removes the address
                // and route inside it.
                Ip("netns del " + ns);
            }
        }
    }
}
