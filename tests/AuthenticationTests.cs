using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TigerSwLoadUtils.Authentication;
using TigerSwLoadUtils.Forms;
using Xunit;

namespace Tests
{
    public class AuthenticationTests
    {
        /// <summary>
        /// Gives a date string offset from now in the local date format. Null gives a string that
        /// is not a date, so the rows can reach the unreadable-date errors.
        /// </summary>
        private static string Date(int? daysFromNow)
        {
            return daysFromNow.HasValue ? DateTime.Now.AddDays(daysFromNow.Value).ToString() : "not a date";
        }

        /// <summary>
        /// Each row holds the authentication offset, start offset, expected Result, DaysLeft and
        /// error text, with 30 days of validity. Authenticated 5 days ago leaves "25" days, and 40
        /// days ago gives false. A start 2 days ahead gives error 2, an authentication 3 days ahead
        /// gives error 4, an unreadable start gives error 1 and an unreadable authentication gives
        /// error 3.
        /// </summary>
        [Theory]
        [InlineData(-5, -1, true, "25", null)]
        [InlineData(-40, -1, false, null, null)]
        [InlineData(-5, 2, null, null, "AuthenticationKey syntax error 2 !")]
        [InlineData(3, -1, null, null, "AuthenticationKey syntax error 4 !")]
        [InlineData(-5, null, null, null, "AuthenticationKey syntax error 1 !")]
        [InlineData(null, -1, null, null, "AuthenticationKey syntax error 3 !")]
        public void KeyCheckReportsInDateExpiredTamperedAndUnreadableDates(int? authenticated, int? started, bool? result, string daysLeft, string error)
        {
            var responses = new List<AuthenticationResponse>();
            AuthenticationManager.CheckAuthenticationKeyReadyEventHandler handler = responses.Add;
            // The event is static and shared by every test, so the handler is removed in finally
            // even when the check throws.
            AuthenticationManager.CheckAuthenticationKeyReadyEvent += handler;
            try
            {
                AuthenticationManager.CheckAuthenticationKey(new AuthenticationParameters(Date(authenticated), Date(started), 30));
            }
            finally
            {
                AuthenticationManager.CheckAuthenticationKeyReadyEvent -= handler;
            }

            // Single also asserts that exactly one response was raised for the one call.
            AuthenticationResponse response = responses.Single();
            Assert.Equal(result, response.Result);
            Assert.Equal(daysLeft, response.DaysLeft);
            Assert.Equal(error, response.Exception == null ? null : response.Exception.Message);
        }

        [Theory]
        [InlineData("Yes", "OK", true)]
        [InlineData("Yes", "Cancel", false)]
        [InlineData("No", null, false)]
        public void AuthorizationRequestIsMailedOnlyAfterYesAndOk(string messageAnswer, string contactAnswer, bool sent)
        {
            string record = DialogSupport.NewMailRecord();
            var asked = new List<string>();
            // The callback runs on every timer tick for each visible modal form, so one dialog can
            // be handled more than once; hence Distinct below.
            DialogSupport.Answering(form =>
            {
                asked.Add(form.Text);
                var contact = form as EnterContactInfoView;
                if (contact != null)
                {
                    // The contact form's text boxes are private fields, reached by reflection.
                    DialogSupport.Field<TextBox>(contact, "textBoxName").Text = "Jane Manager";
                    DialogSupport.Field<TextBox>(contact, "textBoxEmail").Text = "jane@example.com";
                }
                DialogSupport.Click(form, contact != null ? contactAnswer : messageAnswer);
            }, () => AuthenticationManager.InformUserOfAuthorizationRequired("Tiger", "jdoe"));

            // With "No" the contact form never opens and its answer is null, so only the first
            // caption is expected.
            Assert.Equal(contactAnswer == null ? new[] { "User authentication failed" } : new[] { "User authentication failed", "Enter manager contact info" }, asked.Distinct());
            string mail = DialogSupport.ReadRecord(record);
            // ReadRecord gives "" when no record file exists, so an empty string means nothing was
            // mailed.
            Assert.Equal(sent, mail != "");
            if (sent)
            {
                foreach (string line in new[] { "to: approver1", "to: approver2", "to: approver3", "cc: cc.contact1", "cc: cc.contact2" })
                    Assert.Contains(line + "@company.example\n", mail);
                Assert.Contains("subject: Tiger user authorization request\n", mail);
                Assert.Contains("body: User name jdoe would like to use Tiger but is not one of the authorized users.", mail);
                Assert.Contains("from Jane Manager, email address: jane@example.com", mail);
            }
        }

        [Theory]
        [InlineData("network", "Network not available")]
        [InlineData("online", "Online authentication required")]
        [InlineData("server", "Online authentication failed")]
        public void MessageDialogsOpen(string which, string caption)
        {
            var shown = new List<string>();
            DialogSupport.Answering(form => { shown.Add(form.Text); DialogSupport.Click(form, "OK"); }, () =>
            {
                if (which == "network") AuthenticationManager.InformUserOfNetworkIsRequired();
                else if (which == "online") AuthenticationManager.InformUserOnlineAuthenticationIsRequired("Tiger", true);
                else AuthenticationManager.InformUserServerDidNotRespond();
            });
            // Distinct then Single: exactly one caption, even if several ticks handled the same
            // box.
            Assert.Equal(caption, shown.Distinct().Single());
        }
    }
}
