/*
 * Tests the boot screen, the setup code panel and the HUD's scrollbar, menu and page list. Each
 * test starts from a fresh launch and drives the app through Launch.play commands. Most checks
 * search the text that "show" prints. The rest read components found by object name, or the page
 * list that pages() takes from the mainhud sliders in list order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : Launch {
	static string[] pages() => find<sliders>("mainhud").listofpages.Select(p => p.name).ToArray();

	[Fact]
	public void FirstLaunchShowsTheBootScreenThenTheSetupPanel() {
		string boot = play("show");
		Assert.StartsWith("bootup", boot);
		Assert.Contains("hasagreed: off", boot);
		// Tapping goahead without first toggling hasagreed does not open the code panel.
		Assert.DoesNotContain("codetext", play("tap goahead", "show"));
		Assert.Contains("codetext", play("toggle hasagreed", "tap goahead", "show"));
	}

	[Fact]
	public void FirstBootCountsToOneHundredPercentThenShowsTheCredits() {
		// Time adds up across play calls on the same Pda, so the second check comes about 8
		// seconds after start: no credits at 3 seconds, 100% and credits by 8.
		Assert.DoesNotContain("creditsimage", play("wait 3", "show"));
		string loaded = play("wait 5", "show");
		Assert.Contains("percentage: 100%", loaded);
		Assert.Contains("creditsimage", loaded);
	}

	[Fact]
	public void TheCodeTakesFiveDigitsBackRemovesOneAndGoahead2KeepsIt() {
		// Six keys are tapped but the code holds only five digits, so key6 is dropped. Back then
		// trims "12345" to "1234", which goahead2 saves under "code".
		play("toggle hasagreed", "tap goahead", "tap key1", "tap key2", "tap key3", "tap key4", "tap key5", "tap key6");
		Assert.Equal("12345", find<Text>("codetext").text);
		play("tap back", "tap goahead2", "wait 0.1");
		Assert.False(find<Canvas>("bootup").enabled);
		Assert.Equal("1234", PlayerPrefs.GetString("code"));
	}

	[Fact]
	public void ARelaunchEntersTheHudAtOnceWithThePagesInTheirOrderAndTheCode() {
		enter();
		// enter() saved the code "12", and this adds a connector page at the end. The relaunch
		// keeps the data folder, so both should come back.
		play("tap plus", "tap addconnect", "wait 0.2");
		relaunch();
		string hud = play("toggle hasagreed", "tap goahead", "wait 0.2", "show");
		Assert.Contains("inventory(Clone)", hud);
		Assert.Equal(new[] { "inventory(Clone)", "databanks(Clone)", "pingsmaps(Clone)", "phototab1(Clone)", "connector(Clone)" }, pages());
		Assert.Equal("12", Info.code);
	}

	[Fact]
	public void TheHudShowsThePageUnderTheScrollbarAndItsMenuAndKeypad() {
		enter();
		Scrollbar bar = find<Scrollbar>("scrolltop");
		// enter() leaves four pages, one scrollbar step each. A scroll of 0.6 lies closest to the
		// third step (2/3), so page index 2, pingsmaps, is shown.
		Assert.Equal(4, bar.numberOfSteps);
		Assert.Equal(1 / 3f / 1.5f, bar.size, 3);
		Assert.Contains("pingsmaps(Clone)", play("scroll 0.6", "show"));
		Assert.Equal(2, Info.currentwindow);
		Assert.Contains("addhud", play("tap plus", "show"));
		Assert.DoesNotContain("addhud", play("tap plus", "show"));
		// The HUD keypad also keeps five digits: key3 is dropped after "78912".
		play("tap key7", "tap key8", "tap key9", "tap key1", "tap key2", "tap key3");
		Assert.Equal("78912", find<sliders>("mainhud").codetext.text);
		play("tap factoryresetbutton");
		Assert.Equal(1, find<CanvasGroup>("factoryresetimage").alpha);
	}

	[Fact]
	public void TheMenuAddsPagesAtTheEndAndKeepsTheShownPage() {
		enter();
		Assert.Contains("photobutton: not interactable", play("scroll 0.34", "tap plus", "show"));
		// Each add goes to the end of the list. The shown page stays at index 1, and the menu
		// closes after each add.
		play("tap addinventory", "tap plus", "tap addpings", "tap plus", "tap adddatabank");
		Assert.Equal(new[] { "inventory(Clone)", "databanks(Clone)", "pingsmaps(Clone)", "phototab1(Clone)", "inventory(Clone)", "pingsmaps(Clone)", "databanks(Clone)" }, pages());
		Assert.Equal(1, Info.currentwindow);
		Assert.DoesNotContain("addhud", play("show"));
	}

	[Fact]
	public void DeletingRemovesTheShownPageAndAfterTheLastOneAPageIsAddedFromThePanel() {
		enter();
		// At 0.34 the shown page is index 1, databanks, so that is the page deleted. Three more
		// deletes empty the list.
		play("scroll 0.34", "tap deletepages");
		Assert.Equal(new[] { "inventory(Clone)", "pingsmaps(Clone)", "phototab1(Clone)" }, pages());
		play("tap deletepages", "tap deletepages", "tap deletepages", "wait 0.1");
		Assert.Empty(pages());
		play("tap addphotos", "wait 0.1");
		Assert.Contains("phototab1(Clone)", play("show"));
	}
}
