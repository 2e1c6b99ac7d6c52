/*
 * Wraps one message's header dictionary so the demo grid can show Subject, From and Date as
 * columns. Each property looks its field up by name through TryGetValue and ignores whether it was
 * found.
 */
using Caldarel.Equinox.Mime.Collections;

namespace Caldarel.Equinox.DemoApp {
    internal class MyMessage {
        private readonly CaseInsensitiveStringDictionary _fields;

        public MyMessage(CaseInsensitiveStringDictionary fields) {
            _fields = fields;
        }

        public string Subject { get { return Field("Subject"); } }
        public string From { get { return Field("From"); } }
        public string Date { get { return Field("Date"); } }

        private string Field(string name) {
            string value;
            _fields.TryGetValue(name, out value);
            return value;
        }
    }
}
