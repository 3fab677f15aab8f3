// Stands in for System.Management (WMI), a Windows service: answers Program's two queries from
// Linux's /proc. Only the members Program calls.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public class ManagementObject : Dictionary<string, object> { }

    public class ManagementObjectSearcher
    {
        readonly string className;

        public ManagementObjectSearcher(string query) =>
            className = Regex.Match(query, @"\bfrom\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;

        public ManagementObject[] Get() => new[] { className switch
        {
            "Win32_OperatingSystem" => new ManagementObject { ["LastBootUpTime"] = LastBootUpTime() },
            "Win32_Processor" => new ManagementObject { ["LoadPercentage"] = LoadPercentage() },
            _ => throw new NotSupportedException("No such class: " + className)
        } };

        static string LastBootUpTime()
        {
            var uptime = double.Parse(File.ReadAllText("/proc/uptime").Split(' ')[0], CultureInfo.InvariantCulture);
            var boot = DateTimeOffset.UtcNow.AddSeconds(-uptime).ToLocalTime();
            return boot.ToString("yyyyMMddHHmmss.ffffff") + ((int)boot.Offset.TotalMinutes).ToString("+000;-000");
        }

        // Busy share of all processors' time over one second; idle and iowait are not busy.
        static ushort LoadPercentage()
        {
            var first = CpuTimes();
            Thread.Sleep(1000);
            var second = CpuTimes();
            long total = second.Sum() - first.Sum(), idle = second[3] + second[4] - first[3] - first[4];
            return (ushort)(100 * (total - idle) / total);
        }

        // user, nice, system, idle, iowait, irq, softirq and steal of the "cpu" line of /proc/stat
        static long[] CpuTimes() => File.ReadLines("/proc/stat").First()
            .Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8).Select(long.Parse).ToArray();
    }

    public static class ManagementDateTimeConverter
    {
        // yyyymmddHHMMSS.mmmmmm, then the offset from UTC in minutes as +UUU or -UUU
        public static DateTime ToDateTime(string dmtfDate) => DateTimeOffset.ParseExact(dmtfDate.Substring(0, 21),
                "yyyyMMddHHmmss.ffffff", null, DateTimeStyles.AssumeUniversal)
            .AddMinutes(-int.Parse(dmtfDate.Substring(21))).LocalDateTime;
    }
}
