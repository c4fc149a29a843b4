/*
 * Keeps a port number for the service, which defaults to 6275 when the constructor gets none.
 */
namespace MobileClientXT.RemoteServices.OnMobile
{
    public class TcpResponseService
    {
        private int port;

        public TcpResponseService(int port = 6275)
        {
            this.port = port;
        }

        private bool StartService(byte[] data)
        {
            return true;
        }
    }
}
