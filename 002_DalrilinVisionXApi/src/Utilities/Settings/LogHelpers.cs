/*
 * Log levels as numbers: verbose 0, light 10, standard 20, heavy 40.
 */
namespace Eldalix.Utilities.Settings
{
    public static class LogHelpers
    {
        public enum LogLevel
        {
            verbose = 0,
            light = 10,
            standard = 20,
            heavy = 40,
        }
    }
}
