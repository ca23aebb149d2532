using System;
using System.Threading;

namespace delay
{
    class Program
    {
        static void Main(string[] args)
        {
            //If an integer is passed then us delay in ms
            int delay = 5000;

            if (args.Length == 1)
            {
                // Non-numeric input throws; -1 sleeps forever, other negatives throw.
                delay = Convert.ToInt32(args[0]);
            }

            Thread.Sleep(delay);
            Environment.Exit(0);
        }
    }
}
