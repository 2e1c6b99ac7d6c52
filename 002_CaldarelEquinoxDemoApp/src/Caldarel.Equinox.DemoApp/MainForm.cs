/*
 * Runs a demo IMAP client window. Connect lists an account's mailboxes into the tree, and
 * selecting a mailbox node fills the grid with that mailbox's headers. Both actions go through
 * StartLoad, which does the network call on a pool thread and then runs the returned action on the
 * UI thread. Each account's AccountStateObject holds its Account, its Mailboxes and an IsBusy
 * flag, and each Mailbox points back to that state.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Caldarel.Equinox.Imap;
using Caldarel.Equinox.Text;

namespace Caldarel.Equinox.DemoApp {
    internal class MainForm : Form {
        private readonly TextBox _host = new TextBox { Text = "localhost" };
        /// <summary>
        /// Defaults to 143, the standard IMAP port.
        /// </summary>
        private readonly NumericUpDown _port = new NumericUpDown { Maximum = 65535, Value = 143 };
        private readonly TextBox _username = new TextBox();
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 200 };
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public MainForm() {
            Text = "Caldarel Equinox Demo";
            Width = 900;
            var connect = new Button { Text = "Connect" };
            connect.Click += OnConnect;
            _tree.AfterSelect += OnSelect;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] {
                new Label { Text = "Host", AutoSize = true }, _host, new Label { Text = "Port", AutoSize = true }, _port,
                new Label { Text = "User", AutoSize = true }, _username, new Label { Text = "Password", AutoSize = true }, _password, connect
            });
            // The Fill grid is added first so it is docked last and takes the space the top bar
            // and left tree leave.
            Controls.AddRange(new Control[] { _grid, _tree, bar });
        }

        private void OnConnect(object sender, EventArgs e) {
            var state = new AccountStateObject {
                Account = new Account { Host = _host.Text, Port = (int)_port.Value, Username = _username.Text, Password = _password.Text }
            };
            // Mailbox names are gathered off the UI thread; tree nodes are built only in the
            // returned action, which runs on the UI thread.
            StartLoad(state, () => {
                foreach (var mailbox in state.Account.ListMailboxes()) {
                    // Keeps the part after the last delimiter: Work.Reports with '.' gives
                    // Reports. With no delimiter ('\0'), LastIndexOf gives -1 and the whole name
                    // stays.
                    var name = mailbox.Key.Substring(mailbox.Key.LastIndexOf(mailbox.Value) + 1);
                    state.Mailboxes.Add(new Mailbox { Fullname = mailbox.Key, Name = name, AccountState = state });
                }
                return () => {
                    var node = _tree.Nodes.Add(state.Account.Username + Characters.At + state.Account.Host);
                    foreach (var mailbox in state.Mailboxes) {
                        node.Nodes.Add(new TreeNode(mailbox.Name) { Tag = mailbox });
                    }
                    node.Expand();
                };
            });
        }

        private void OnSelect(object sender, TreeViewEventArgs e) {
            var mailbox = e.Node.Tag as Mailbox;
            // The account's root node has no Tag, so selecting it loads nothing.
            if (mailbox == null) {
                return;
            }
            _grid.DataSource = mailbox.Messages;
            // Headers load only while the list is empty and no load is running for the account, so
            // an empty mailbox fetches again each time it is selected.
            if (mailbox.Messages.Count == 0 && !mailbox.AccountState.IsBusy) {
                StartLoad(mailbox.AccountState, () => {
                    var headers = mailbox.AccountState.Account.FetchHeaders(mailbox.Fullname);
                    return () => {
                        foreach (var fields in headers) {
                            mailbox.Messages.Add(new MyMessage(fields));
                        }
                    };
                });
            }
        }

        // Runs the work on a worker thread, then what it gives (or a message box of its failure) on the UI thread.
        private void StartLoad(AccountStateObject state, Func<Action> work) {
            // Raised before queuing, so a selection made meanwhile won't start a second load for
            // this account.
            state.IsBusy = true;
            ThreadPool.QueueUserWorkItem(_ => {
                Action show;
                try {
                    show = work();
                }
                catch (Exception ex) {
                    show = () => MessageBox.Show(this, ex.Message, Text);
                }
                // IsBusy drops only after the result is shown, on the same thread that reads it in
                // OnSelect.
                this.BeginInvoke(() => {
                    show();
                    state.IsBusy = false;
                });
            });
        }
    }
}
