/*
 * Kills the running processes whose name matches the command-line argument. Main hands any
 * non-empty arguments to killApp, which trims them, joins them, splits the result on delimiters
 * and kills only when exactly one token remains. Any other input, or any exception, prints an
 * error and exits with code 1.
 */
using System;
using System.Diagnostics;
using System.Linq;


namespace CloseApp
{
    class Program
    {

        private static string appName;

        /// <summary>
        /// Handle command line arguments and do the needfull
        /// </summary>
        private static void killApp(ref string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = args[i].Trim();
            }
            // Joining with no separator merges separate arguments, so "note pad" becomes
            // "notepad".
            string record = String.Join("", args);

            char[] delimiters = new char[] { ' ', '=','"','\t',',',};
            string[] output = null;

            try
            {
                output = record.Split(delimiters);
                appName = output[0].Trim();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: {0}", e.Message);
                Environment.Exit(1);
            }

            // Any delimiter gives two or more tokens, for example "a=b" splits to "a" and "b", and
            // is rejected.
            if ( output.Length < 2 )
            {
                try
                {
                    Process[] px = Process.GetProcessesByName(appName);
                    foreach (Process p in px)
                    {
                        p.Kill();
                    }

                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: {0}", e.Message);
                    Environment.Exit(1);
                }
            }
            else
            {
                Console.WriteLine("Syntax Error! {0}", record);
                Environment.Exit(1);
            }

        }

        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                killApp(ref args);
            }
        }

    }
}
