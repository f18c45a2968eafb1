/*
 * Holds process-wide settings: the constants are fixed, while Host, KeepCookie and Encrypted are
 * mutable statics, and Host starts at DefaultHost.
 */
namespace PrideTra
{
    public static class Globals
    {
        public const string DefaultHost = "https://www.calbenia.example";
        public const string Agent = "ext";
        public const string PermissionPublic = "public";
        public const string PermissionPrivate = "private";
        public static string Host = DefaultHost;
        public static string KeepCookie = "no";
        public static string Encrypted = "no";
    }
}
