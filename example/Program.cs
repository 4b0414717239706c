/*
 * Loads the data file given first, then prints the named entry formatted with any remaining
 * arguments.
 */
using System;
using System.Linq;

namespace DarkLocalization.Example
{
    public static class Program
    {
        // usage: FILE NAME [ARG...]
        public static void Main(string[] args)
        {
            DarkLocalization.Instance.LoadDataFromFile(args[0]);
            Console.WriteLine(DarkLocalization.Instance[args[1], args.Skip(2).ToArray<object>()]);
        }
    }
}
