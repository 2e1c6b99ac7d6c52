/*
 * Holds a command's text; RawCommand stores the string it is given as that text.
 */
namespace Caldarel.Equinox.Smtp {
    internal abstract class Command {
        public string Text { get; protected set; }
    }

    internal sealed class RawCommand : Command {
        public RawCommand(string command) {
            Text = command;
        }
    }
}
