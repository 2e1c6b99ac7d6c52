/*
 * Holds one account's state for the demo app: the account, its mailboxes (an empty list from the
 * start) and a busy flag.
 */
using System.Collections.Generic;
using Caldarel.Equinox.Imap;

namespace Caldarel.Equinox.DemoApp {
    internal class AccountStateObject {
        public AccountStateObject() {
            Mailboxes = new List<Mailbox>();
        }

        public Account Account { get; set; }
        public IList<Mailbox> Mailboxes { get; set; }
        public bool IsBusy { get; set; }
    }
}
