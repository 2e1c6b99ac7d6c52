/*
 * Exception carrying an integer ErrorCode alongside the standard message, inner-exception and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Caldarel.Equinox.Smtp {
    [Serializable]
    public class SmtpRejectedCommandException : Exception {
        public SmtpRejectedCommandException() {
        }

        public SmtpRejectedCommandException(string message)
            : base(message) {
        }

        public SmtpRejectedCommandException(string message, Exception inner)
            : base(message, inner) {
        }

        protected SmtpRejectedCommandException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        /// <summary>
        /// Reads 0 unless code in the same assembly assigns it, because the setter is internal.
        /// </summary>
        public int ErrorCode { get; internal set; }
    }
}
