using System;
using System.Management; // need to add System.Management to your project references.

namespace OperatingSystem
{
    class Program
    {
        static void Main(string[] args)
        {
            // The switch is compared exactly and case-sensitively; any other first argument prints
            // processor load.
            if (args.Length > 0 && args[0] == "-uptime")
            {

                // Create a WMI management object searcher for the last boot time
                var searcher = new ManagementObjectSearcher("SELECT LastBootUpTime FROM Win32_OperatingSystem");
                // Issue query to search
                var collection = searcher.Get();

                foreach (ManagementObject mo in collection)
                {
                    // Convert uptime string to DateTime LastBootUpTime
                    string lastBootUpTime = mo["LastBootUpTime"].ToString();
                    // LastBootUpTime comes back as a DMTF datetime string, which this converter
                    // turns into a local DateTime.
                    DateTime bootTime = ManagementDateTimeConverter.ToDateTime(lastBootUpTime);

                    // Get time span for uptime and output to stdout in seconds (no milliseconds)
                    TimeSpan uptime = DateTime.Now.Subtract(bootTime);
                    Double seconds = uptime.TotalSeconds;
                    // The cast truncates toward zero, dropping the fractional seconds rather than
                    // rounding them.
                    Console.WriteLine((int)seconds);
                }
            }
            else
            {
                var query = new ManagementObjectSearcher("select * from Win32_Processor");

                foreach (ManagementObject mo in query.Get())
                {
                    Console.WriteLine(mo["LoadPercentage"]);
                    // Leaving after the first instance limits the output to the first processor,
                    // so only one value is ever printed even on multi-socket machines.
                    break;
                }
            }
        }
    }
}
