/*
 * Abstractions for the core services: four empty marker interfaces, a test for whether two
 * coordinate pairs are near, and a lookup of the current gateway's hardware address.
 */
namespace SNFramework.Net.SNFramework.Core.AbstractServices
{
    public interface IConfiguration { }

    public interface IUserSession { }

    public interface IRedirector { }

    public interface IWebContext { }

    public interface IAlgorithmGroupingPosition
    {
        bool IsNear(double coordX1, double coordY1, double coordX2, double coordY2);
    }

    public interface INetworkControl
    {
        string GetMACCurrentAccessPoint();
    }
}
