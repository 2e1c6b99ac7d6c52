/*
 * Describes one mailbox: its names, its messages and a link back to its account's state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Caldarel.Equinox.Imap;

namespace Caldarel.Equinox.DemoApp {
    internal class Mailbox {
        public Mailbox() {
            // A BindingList raises list-change events, so bound controls refresh as messages
            // change.
            Messages = new BindingList<MyMessage>();
        }

        public string Fullname { get; set; }
        public string Name { get; set; }
        public IList<MyMessage> Messages { get; set; }
        public AccountStateObject AccountState { get; set; }
    }
}
