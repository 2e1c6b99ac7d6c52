/*
 * Talks IMAP over plain TCP. Each public call opens its own session: it logs in, runs its
 * commands, logs out and disconnects, so no connection outlives a call. Execute tags each command
 * from a process-wide counter and collects untagged lines until the tagged reply. ReadResponse and
 * Read build those lines byte by byte and pull in {n} literals. ListMailboxes parses LIST lines
 * with ListPattern, and FetchHeaders parses the header literal of each FETCH reply with
 * ParseHeader.
 */
namespace Caldarel.Equinox.Imap {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Caldarel.Equinox.Mime.Collections;
    using Caldarel.Equinox.Text;

    #endregion

    public sealed class Account {
        #region Static Fields

        /// <summary>
        /// Group 1 is the delimiter character, skipping an optional backslash escape, and is empty
        /// when the server sends NIL. Group 2 is the rest of the line, the possibly quoted name.
        /// For * LIST (\HasNoChildren) "." INBOX, group 1 is . and group 2 is INBOX.
        /// </summary>
        private static readonly Regex ListPattern = new Regex(@"^\* LIST \([^)]*\) (?:NIL|""\\?(.)"") (.*)$");
        private static readonly Regex LiteralPattern = new Regex(@"\{(\d+)\}$");
        /// <summary>
        /// Shared by every Account and every thread; Interlocked.Increment in Execute keeps each
        /// tag unique within the process.
        /// </summary>
        private static int _lastTag;

        #endregion

        #region Instance Properties

        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        #endregion

        #region Instance Methods

        // Gives each mailbox's full name with its hierarchy delimiter ('\0' where the server has none).
        public IList<KeyValuePair<string, char>> ListMailboxes() {
            // Quotes are trimmed from both ends, then each backslash escape is replaced by the
            // character it escapes, so \" becomes ". An empty group 1 gives '\0' through
            // FirstOrDefault.
            return Session(stream => Execute(stream, "LIST \"\" \"*\"")
                .Select(response => ListPattern.Match(response))
                .Where(match => match.Success)
                .Select(match => new KeyValuePair<string, char>(
                    Regex.Replace(match.Groups[2].Value.Trim(Characters.Quote), @"\\(.)", "$1"),
                    match.Groups[1].Value.FirstOrDefault()))
                .ToList());
        }

        // Gives the Subject, From and Date fields of each message in the mailbox, read-only.
        public IList<CaseInsensitiveStringDictionary> FetchHeaders(string mailbox) {
            // EXAMINE opens the mailbox read-only. When it reports * 0 EXISTS, the FETCH is
            // skipped, since an empty mailbox has no message 1. The text after the first
            // CurlyClosedBracket is the header literal, followed by the reply's closing
            // parenthesis.
            return Session(stream => Execute(stream, "EXAMINE " + Quote(mailbox)).Contains("* 0 EXISTS")
                ? new List<CaseInsensitiveStringDictionary>()
                : Execute(stream, "FETCH 1:* (BODY.PEEK[HEADER.FIELDS (SUBJECT FROM DATE)])")
                    .Where(response => response.Contains(" FETCH "))
                    .Select(response => ParseHeader(response.Substring(response.IndexOf(Characters.CurlyClosedBracket) + 1)))
                    .ToList());
        }

        // Logs in on a new connection, does the work, logs out; the connection is closed in every case.
        private T Session<T>(Func<Stream, T> work) {
            using (var client = new TcpClient(Host, Port)) {
                var stream = client.GetStream();
                // Reads and drops the server greeting, so it is not returned among LOGIN's
                // untagged responses.
                ReadResponse(stream);
                Execute(stream, "LOGIN " + Quote(Username) + Characters.Space + Quote(Password));
                var result = work(stream);
                // If LOGIN or the work throws, LOGOUT is skipped and disposing the client ends the
                // connection.
                Execute(stream, "LOGOUT");
                return result;
            }
        }

        #endregion

        #region Static Methods

        private static string Quote(string text) {
            return Characters.Quote + text + Characters.Quote;
        }

        // Sends a command and gives its untagged responses; a tagged NO or BAD throws with the server's text.
        private static List<string> Execute(Stream stream, string command) {
            // The trailing space keeps tag a1 from matching a line tagged a12.
            var tag = "a" + Interlocked.Increment(ref _lastTag) + Characters.Space;
            var bytes = Encoding.UTF8.GetBytes(tag + command + "\r\n");
            stream.Write(bytes, 0, bytes.Length);
            var responses = new List<string>();
            var response = ReadResponse(stream);
            while (!response.StartsWith(tag)) {
                responses.Add(response);
                response = ReadResponse(stream);
            }
            if (!response.StartsWith(tag + "OK")) {
                // For a3 NO [AUTHENTICATIONFAILED] Authentication failed., the search starts past
                // the tag and finds the space after NO. The message then starts at
                // [AUTHENTICATIONFAILED].
                throw new InvalidOperationException(response.Substring(response.IndexOf(Characters.Space, tag.Length) + 1));
            }
            return responses;
        }

        // Reads one response line; a literal {n} that ends a line is read as n octets and the line goes on after it.
        private static string ReadResponse(Stream stream) {
            var response = new StringBuilder();
            while (true) {
                var line = Read(stream, -1).TrimEnd(Characters.CarriageReturn, Characters.LineFeed);
                response.Append(line);
                var literal = LiteralPattern.Match(line);
                if (!literal.Success) {
                    return response.ToString();
                }
                // For a line ending {42}, 42 octets are appended and then the next line too. The
                // FETCH line, its literal and the closing ) become one string, with the {42}
                // marker kept.
                response.Append(Read(stream, int.Parse(literal.Groups[1].Value)));
            }
        }

        // Reads count octets, or up to and including the next line feed where count is negative.
        private static string Read(Stream stream, int count) {
            var bytes = new List<byte>();
            // On the empty list LastOrDefault gives 0, so line mode always reads at least one
            // byte. A count of 0 returns an empty string at once.
            while (count < 0 ? bytes.LastOrDefault() != Characters.LineFeed : bytes.Count < count) {
                var next = stream.ReadByte();
                if (next < 0) {
                    throw new IOException("The server closed the connection.");
                }
                bytes.Add((byte)next);
            }
            // Decoding happens once over the whole chunk, so a multi-byte UTF-8 character inside
            // it is not split.
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static CaseInsensitiveStringDictionary ParseHeader(string header) {
            var fields = new CaseInsensitiveStringDictionary();
            string name = null;
            // TakeWhile stops at the first empty line, which ends the header block, so the closing
            // parenthesis after the literal is never parsed.
            foreach (var line in header.Split(new[] { "\r\n" }, StringSplitOptions.None).TakeWhile(l => l.Length > 0)) {
                if (line[0] == Characters.Space || line[0] == Characters.Tabulator) {
                    // A line starting with a space or tab continues the previous field and is
                    // appended with its leading whitespace. Subject: Quarterly report followed by
                    // " for December" gives Quarterly report for December.
                    fields[name] += line;
                }
                else {
                    name = line.Substring(0, line.IndexOf(Characters.Colon));
                    // A later field with the same name replaces the earlier one; the value is
                    // trimmed.
                    fields[name] = line.Substring(name.Length + 1).Trim();
                }
            }
            return fields;
        }

        #endregion
    }
}
