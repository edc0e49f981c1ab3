/*
 * Concrete core services: a holder of static site settings, three empty service classes, a
 * great-circle nearness test and a default-gateway MAC lookup read from the Linux proc files.
 * AlgorithmGroupingPosition fixes its threshold and unit at construction. IsNear calls Distance
 * and compares the result with that threshold, so the threshold must be given in the same unit
 * that Distance returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using SNFramework.Net.SNFramework.Core.AbstractServices;

namespace SNFramework.Net.SNFramework.Core.ConcreteServices
{
    public class Configuration : IConfiguration
    {
        /// <summary>
        /// Mutable static fields shared process-wide; they hold null until some code assigns them.
        /// </summary>
        public static string SITENAME;
        public static string DOMAIN_NAME;
        public static string KEYENCRYPT;
        /// <summary>
        /// Custom DateTime format pattern with minute precision and 24-hour clock, e.g. "2000-01-31
        /// 13:05".
        /// </summary>
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm";
    }

    public class UserSession : IUserSession { }

    public class Redirector : IRedirector { }

    public class WebContext : IWebContext { }

    public class AlgorithmGroupingPosition : IAlgorithmGroupingPosition
    {
        /// <summary>
        /// Maximum distance, inclusive, for two positions to count as near; it is in the unit
        /// chosen by the unit field.
        /// </summary>
        private readonly double limitInterval;
        private readonly char unit;

        public AlgorithmGroupingPosition(double limitInterval, char unit)
        {
            this.limitInterval = limitInterval;
            this.unit = unit;
        }

        // Great-circle distance between two positions (CoordX latitude, CoordY longitude), in the unit K, M or N.
        public double Distance(double coordX1, double coordY1, double coordX2, double coordY2)
        {
            // Earth radius in the chosen unit; any character other than 'M' or 'N', including 'K'
            // and lower-case letters, falls back to kilometres.
            double radius = unit == 'M' ? 3958.8 : unit == 'N' ? 3440.07 : 6371.0;
            double dLat = ToRadian(coordX2 - coordX1);
            double dLon = ToRadian(coordY2 - coordY1);
            // Haversine formula. For points one degree of latitude apart on the same meridian with
            // unit 'K': dLat ≈ 0.017453, a = sin²(0.0087266) ≈ 7.615e-5, and the result is about
            // 6371 × 0.017453 ≈ 111.2 km.
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                + Math.Cos(ToRadian(coordX1)) * Math.Cos(ToRadian(coordX2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return radius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public bool IsNear(double coordX1, double coordY1, double coordX2, double coordY2)
        {
            // Uses <=, so a distance exactly equal to limitInterval still counts as near.
            return Distance(coordX1, coordY1, coordX2, coordY2) <= limitInterval;
        }

        private static double ToRadian(double degree)
        {
            return degree * Math.PI / 180;
        }
    }

    public class NetworkControl : INetworkControl
    {
        // The default gateway's hardware address: its IP from /proc/net/route (hex, little-endian), its MAC from /proc/net/arp.
        public string GetMACCurrentAccessPoint()
        {
            // The default route is the row whose destination column is all zeros; its gateway
            // column is parsed from hex. If no such row exists, gateway stays null, no ARP row
            // matches it, and the method returns null. A missing proc file makes ReadAllLines
            // throw.
            string gateway = File.ReadAllLines("/proc/net/route").Skip(1).Select(l => l.Split('\t'))
                .Where(f => f.Length > 2 && f[1] == "00000000").Select(f => new IPAddress(Convert.ToInt64(f[2], 16)).ToString()).FirstOrDefault();
            // ARP lines are split on runs of spaces; column 0 is the IP address and column 3 the
            // hardware address. The header line is skipped.
            return File.ReadAllLines("/proc/net/arp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 3 && f[0] == gateway).Select(f => f[3]).FirstOrDefault();
        }
    }
}
