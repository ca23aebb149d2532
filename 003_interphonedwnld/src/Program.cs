using System;
using System.Net;
namespace interphonedwnld
{
    class Program
    {
        static string thisfile;
        static void downloadFile(ref string[] args)
        {

            //GENERATE A RANDOM NUMBER OF 1 to 99998
            System.Random r = new Random();
            // Next's upper bound is exclusive, so the value runs from 1 to 99998. The query is
            // added to the URL so that a fresh copy is fetched.
            string randomnumber = "?r=" + r.Next(1, 99999);
            //REMOVE SPACES FROM END OR START
            randomnumber = randomnumber.Trim();
            //TRIM USER ENTERED COMMAND TO REMOVE SPACES FROM BEGINING AND END
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = args[i].Trim();
            }
            //COMBINE SPLIT STRING FOR TINY BUGGY BUGS read input
            string combinedargs = string.Join("", args);

            char[] delimiters = { ' ', '=', '"', '\t', ',' };
            string[] newargs = null;

            try
            {
                //TRIM THE COMMAND
                newargs = combinedargs.Split(delimiters);
                thisfile = newargs[1].Trim();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: {0}", ex.Message);

                Environment.Exit(1);

            }

            // This needs exactly two pieces. A URL that has its own '=' or comma splits into more
            // pieces and is reported as a syntax error.
            if (newargs.Length == 2)
            {
                try
                {
                    //DOWNLOAD THE FILE
                    WebClient client = new WebClient();

                    client.DownloadFile(new Uri(newargs[0].Trim() + randomnumber), thisfile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: {0}", ex.Message);

                    Environment.Exit(1);
                }
            }
            else
            {
                Console.WriteLine("Syntax Error! {0}", combinedargs);

                Environment.Exit(1);
            }

        }
        static void Main(string[] args)
        {

            // With no arguments, the program does nothing and exits with code 0.
            if (args.Length > 0)
            {
                downloadFile(ref args);

            }

        }
    }
}
