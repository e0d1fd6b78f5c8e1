/*
 * Holds a host name and port, which are set only by the constructor.
 */
namespace System.Net
{
    public class DnsEndPoint : EndPoint
    {
        public string Host { get; private set; }
        public int Port { get; private set; }

        public DnsEndPoint( string host, int port)
        {
            Host = host;
            Port = port;

        }
    }
}
