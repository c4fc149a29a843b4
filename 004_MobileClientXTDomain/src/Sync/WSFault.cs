namespace MobileClientXT.Domain.Sync
{
    /// <summary>
    /// Fehler eines Webservice-Aufrufs. NoFault ist kein Fehler; positive Werte sind vom Server
    /// gemeldete (SOAP-)Fehler, negative Werte entstehen auf dem Client (Verbindung, Zeitüberschreitung ...).
    /// </summary>
    public enum WSFault
    {
        NoFault = 0,
        AuthenticationFailed = 1,
        UserFault = 2,
        LoginPasswordExpired = 3,
        EntityNotAvailabel = 4,
        ServerBandwidthExceeded = 5,
        DatasourceReadFault = 6,
        LicenceFault = 7,
        FingerprintFault = 8,
        TokenFault = 9,
        UnCaptuered = -1,
        Security = -2,
        UnableToSendRequest = -3,
        ServerConnectionFailed = -4,
        TimeoutOccured = -5,
        TimeOut = -6,
        NetworkFailure = -7,
        UnknowEndPointAddress = -8,
        ProxyAuthenticationRequired = -9
    }
}
