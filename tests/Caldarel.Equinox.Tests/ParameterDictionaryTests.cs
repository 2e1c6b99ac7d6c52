/*
 * Checks ParameterDictionary.Serialize with zero, one and three parameters, and what ToString
 * gives.
 */
using System;
using System.Collections.Generic;
using Caldarel.Equinox.Mime.Collections;
using Xunit;

namespace Caldarel.Equinox.Tests {
    public class ParameterDictionaryTests {
        [Fact]
        public void SerializesNoneOneAndSeveralParameters() {
            var parameters = new ParameterDictionary();
            Assert.Equal(string.Empty, parameters.Serialize());
            parameters.Add("Charset", "utf-8");
            // The name comes out lower-cased: Charset is written as charset.
            Assert.Equal("charset=utf-8", parameters.Serialize());
            parameters.Clear();
            parameters.AddRange(new[] {
                KeyValuePair.Create("Charset", "utf-8"),
                KeyValuePair.Create("Name", "report.pdf"),
                KeyValuePair.Create("Format", "flowed")
            });
            var nl = Environment.NewLine;
            // Entries keep insertion order, joined by ';', a newline and a space, with no
            // separator after the last.
            Assert.Equal($"charset=utf-8;{nl} name=report.pdf;{nl} format=flowed", parameters.Serialize());
            // ToString joins only the values, with no separator.
            Assert.Equal("utf-8report.pdfflowed", parameters.ToString());
        }
    }
}
