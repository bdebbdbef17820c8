/*
 * Runs an external program and reduces the outcome to a yes or no answer.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace QuaraNo.Common.IO.Cli
{
    public static class Process
    {
        // Runs the program (no shell); true only when it exits with 0 within timeout milliseconds.
        public static bool Execute(string fileName, string arguments, int timeout)
        {
            try
            {
                using (var process = System.Diagnostics.Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false }))
                {
                    if (!process.WaitForExit(timeout))
                    {
                        // Kill(true) also ends the child processes, so a timed-out run leaves
                        // nothing running.
                        process.Kill(true);
                        return false;
                    }

                    return process.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                // Start throws Win32Exception when the program cannot be found or started, and
                // that counts as failure.
                return false;
            }
        }
    }
}
