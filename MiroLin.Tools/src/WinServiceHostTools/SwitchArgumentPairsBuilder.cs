/*
 * Turns command-line tokens into SwitchArgumentPair values. Empty tokens are dropped. Each
 * remaining token is split at its first colon after the first character into a switch and an
 * argument. A leading '-' becomes '/' and the switch is lowercased. Pairs are produced lazily and
 * keep token order; List materializes a fresh list on each read.
 */
using System.Collections.Generic;

namespace MiroLin.Tools.WinServiceHostTools
{
    internal static class SwitchArgumentPairsBuilder
    {
        public static List<SwitchArgumentPair> BuildParameters(string[] args)
        {
            var cmdArgCollect = new CommandArgsCollection(args);
            return cmdArgCollect.List;
        }

        internal class CommandArgsCollection
        {
            readonly List<string> _mArgs = new List<string>();

            public CommandArgsCollection(string[] args)
            {
                foreach (var argPart in args)
                {
                    // Dropping empty tokens, which consecutive spaces produce, ensures
                    // ChangeSwitch can read character 0.
                    if (string.IsNullOrEmpty(argPart))
                        continue;
                    _mArgs.Add(argPart);
                }
            }

            public List<SwitchArgumentPair> List
            {
                get
                {
                    // A new enumerator and list are built on every read, so callers should keep
                    // the result; ArgsHelper reads it once.
                    var cmdEnumerator = new CommandEnumFromString(_mArgs.ToArray());
                    return new List<SwitchArgumentPair>(cmdEnumerator.SwitchArgumentPairs);
                }
            }

            private class CommandEnumFromString
            {
                readonly string[] _mArgs;

                public CommandEnumFromString(string[] args)
                {
                    _mArgs = args;
                }

                private static string ChangeSwitch(string switchCommand)
                {
                    var argCommand = switchCommand;
                    // "-install" becomes "/install", so both prefixes match the same lookups.
                    if (argCommand[0] == '-')
                        argCommand = '/' + argCommand.Substring(1);//-->>/

                    return argCommand;
                }

                private static string GetCommandType(string command, out string arg) //get switchCommand
                {
                    // The search starts after the first character, so i is relative to that
                    // substring and must be shifted by one. For "-config:C:\a.cfg", ':' is at 6 in
                    // "config:C:\a.cfg", so i becomes 7. The argument is then "C:\a.cfg" and the
                    // switch "-config" becomes "/config". Later colons stay in the argument.
                    var i = command.Substring(1).IndexOf(':');
                    if (i == -1) {
                        // A token with no colon, such as "/install", gives that switch with an
                        // empty argument.
                        arg = "";
                        return ChangeSwitch(command).ToLowerInvariant();
                    }

                    ++i;
                    arg = command.Substring(i + 1);
                    return ChangeSwitch(command.Substring(0, i)).ToLowerInvariant();
                }

                public IEnumerable<SwitchArgumentPair> SwitchArgumentPairs
                {
                    get
                    {
                        foreach (var commadPart in _mArgs)
                        {
                            var type = GetCommandType(commadPart, out var arg);
                            // Every token yields a pair, including tokens that start with neither
                            // '/' nor '-'.
                            yield return new SwitchArgumentPair(type, arg);
                        }
                    }
                }
            }
        }
    }
}
