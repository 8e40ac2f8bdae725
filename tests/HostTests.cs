using Xunit;

public class HostTests
{
    [Fact]
    public void StartRunsFramesAndAnswersShow()
    {
        var host = HostRunner.Start();
        string shown = host.Do("wait 0.5\nshow");
        Assert.Contains("[scene] loaded Splash", host.Output);
        Assert.Contains("LoadDoipScene", shown);
    }
}
