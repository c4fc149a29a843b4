// Small working replacement for NHttp, written for this project: the states of an HttpServer.
namespace NHttp
{
    public enum HttpServerState
    {
        Stopped,
        Starting,
        Started,
        Stopping
    }
}
