/*
 * Exercises Account against a live IMAP server: listing mailboxes with their delimiters, fetching
 * INBOX headers, getting an empty result for an empty mailbox, and a failed login throwing the
 * server's text.
 */
using System;
using System.Linq;
using Caldarel.Equinox.Imap;
using Xunit;

namespace Caldarel.Equinox.Tests {
    // Runs against the Dovecot server that tests/imap-server starts.
    public class AccountTests {
        [Fact]
        public void ListsMailboxesAndFetchesHeadersFromTheServer() {
            var account = new Account { Host = "127.0.0.1", Port = 10143, Username = "demo", Password = "secret" };
            // Appends each delimiter to its name, so INBOX. means INBOX with '.' as delimiter.
            var mailboxes = account.ListMailboxes().OrderBy(m => m.Key).Select(m => m.Key + m.Value);
            Assert.Equal(new[] { "Archive.", "INBOX.", "Work." }, mailboxes);

            var inbox = account.FetchHeaders("INBOX");
            Assert.Equal(new[] { "Welcome", "Quarterly report for December" }, inbox.Select(m => m["SUBJECT"]));
            Assert.Equal(new[] { "Alice <alice@example.org>", "Bob <bob@example.org>" }, inbox.Select(m => m["from"]));
            Assert.Empty(account.FetchHeaders("Archive"));

            // With a wrong password LOGIN gets a tagged NO, which Execute throws as
            // InvalidOperationException.
            account.Password = "wrong";
            var error = Assert.Throws<InvalidOperationException>(() => account.ListMailboxes());
            Assert.Contains("Authentication failed", error.Message);
        }
    }
}
