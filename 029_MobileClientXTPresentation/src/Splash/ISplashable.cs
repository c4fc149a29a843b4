namespace MobileClientXT.Presentation.Splash;
using System.Collections.Generic;

/// <summary>
/// A splash window that shows information lines (e.g. the licensee from the licence file).
/// </summary>
public interface ISplashable
{
    void SetInfos(List<string> infos);
}
