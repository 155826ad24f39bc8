using Xunit;

public class LaunchTests
{
    [Fact]
    public void StartLoadsTheMenuAfterSevenTenthsOfASecondAndCountsTheLaunch()
    {
        using (var play = new Play("wait 0.6"))
        {
            Assert.Contains("scene: start", play.Show());
            Assert.Contains("scene: menu", play.Run("wait 0.2", "show"));
            Assert.Equal(1, GeneralSettings.AppLaunchCounter);
        }
    }
}
