using Xunit;

public class BootTests : Launch {
	[Fact]
	public void FirstLaunchShowsTheBootScreenThenTheSetupPanel() {
		string boot = play("show");
		Assert.StartsWith("bootup", boot);
		Assert.Contains("hasagreed: off", boot);
		Assert.DoesNotContain("codetext", boot);
		Assert.Contains("codetext", play("toggle hasagreed", "tap goahead", "show"));
	}
}
