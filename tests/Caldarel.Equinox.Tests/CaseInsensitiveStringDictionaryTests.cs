/*
 * Checks that CaseInsensitiveStringDictionary treats keys that differ only in casing as one key.
 * Lookup, replacement through the indexer, rejection by Add with ArgumentException, and removal
 * all work under any casing.
 */
using System;
using System.Linq;
using Caldarel.Equinox.Mime.Collections;
using Xunit;

namespace Caldarel.Equinox.Tests {
    public class CaseInsensitiveStringDictionaryTests {
        [Fact]
        public void FindsReplacesAndRemovesUnderAnyCasing() {
            var headers = new CaseInsensitiveStringDictionary();
            headers.Add("Content-Type", "text/plain");
            Assert.True(headers.ContainsKey("CONTENT-TYPE"));
            headers["content-TYPE"] = "text/html";
            Assert.True(headers.TryGetValue("Content-type", out var value));
            Assert.Equal("text/html", value);
            // Single proves the indexer replaced the entry rather than adding a second one.
            Assert.Equal("text/html", headers.Single().Value);
            Assert.Throws<ArgumentException>(() => headers.Add("CONTENT-type", "text/xml"));
            Assert.True(headers.Remove("content-type"));
            Assert.Empty(headers);
        }
    }
}
