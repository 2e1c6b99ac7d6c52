/*
 * Extends the case-insensitive dictionary with a text form of its parameters and a bulk add.
 * Serialize joins the pairs as key=value and separates them with a semicolon and a line break.
 * ToString hands off to the nested debugger proxy, which concatenates only the values. Keys come
 * out lowercased because the base class stores them that way.
 */
namespace Caldarel.Equinox.Mime.Collections {
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.IO;

    #endregion

    [DebuggerTypeProxy(typeof(ParameterDictionaryDebuggerProxy))]
    public sealed class ParameterDictionary : CaseInsensitiveStringDictionary {
        #region Instance Methods

        public string Serialize() {
            // An empty dictionary yields an empty string, and a single pair is written with no
            // trailing semicolon or newline.
            if (Count == 0) {
                return string.Empty;
            }
            if (Count == 1) {
                var kvp = this.First();
                return string.Format("{0}={1}", kvp.Key, kvp.Value);
            }

            // With two or more pairs, every pair but the last ends with ";" and a newline, and
            // each later line starts with a space; {a=1,b=2,c=3} gives "a=1;", newline, " b=2;",
            // newline, " c=3".
            using (var writer = new StringWriter()) {
                var first = this.First();
                writer.WriteLine(string.Format("{0}={1};", first.Key, first.Value));

                for (var i = 1; i < Count; i++) {
                    // Pairs are taken by position in the dictionary's enumeration order, the same
                    // order that First used for index 0.
                    var kvp = this.ElementAt(i);
                    var output = string.Format(" {0}={1}", kvp.Key, kvp.Value);
                    if (i == Count - 1) {
                        writer.Write(output);
                    }
                    else {
                        writer.Write(output);
                        writer.Write(";");
                        writer.Write(System.Environment.NewLine);
                    }
                }
                return writer.ToString();
            }
        }

        /// <summary>
        /// Adds the pairs one at a time through the lowercasing Add, so a key repeated in any
        /// casing throws ArgumentException, and the pairs before it stay added.
        /// </summary>
        public void AddRange(IEnumerable<KeyValuePair<string, string>> parameters) {
            foreach (var kvp in parameters) {
                Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Returns the values run together with no keys or separators, so {a=1,b=2} prints "12".
        /// </summary>
        public override string ToString() {
            return new ParameterDictionaryDebuggerProxy(this).DebuggerDisplay;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Named by the DebuggerTypeProxy attribute, so the debugger shows this object in place of
        /// the dictionary; it keeps a reference to the live dictionary.
        /// </summary>
        internal sealed class ParameterDictionaryDebuggerProxy {
            #region Instance Fields

            private readonly ParameterDictionary _parameters;

            #endregion

            #region Constructors

            public ParameterDictionaryDebuggerProxy(ParameterDictionary parameters) {
                _parameters = parameters;
            }

            #endregion

            #region Instance Properties

            public string DebuggerDisplay {
                [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId="System.String.Concat(System.Object,System.Object)")]
                get { return ToString(); }
            }

            #endregion

            #region Instance Methods

            /// <summary>
            /// Writes each value's string form in enumeration order and skips the keys; an empty
            /// dictionary yields an empty string.
            /// </summary>
            public override string ToString() {
                using (var writer = new StringWriter(new StringBuilder())) {
                    foreach (var p in _parameters) {
                        writer.Write(p.Value.ToString());
                    }
                    return writer.ToString();
                }
            }

            #endregion
        }

        #endregion
    }
}
