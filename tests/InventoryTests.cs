/*
 * Tests the inventory page: the slot editor, saving per page number, the backpack/apps switch and
 * checklist rows. relaunchinventory() relaunches with the same data folder and comes back into the
 * HUD without a code, so the tests can check what was saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : Launch {
	static inventorycode page() => find<inventorycode>("inventory(Clone)");

	void relaunchinventory() {
		relaunch();
		play("wait 1", "toggle hasagreed", "tap goahead", "wait 0.5");
	}

	[Fact]
	public void TheEditorFillsTheSelectedSlotAndTheSlotsComeBackOnARelaunch() {
		enter();
		// addstuff edits the selected slot. Switching slots with goto1/goto2 makes the editor show
		// that slot's saved text.
		play("type addstuff knife", "tap goto2", "type addstuff scanner", "tap goto1");
		Assert.Equal("knife", page().addstuff.text);
		play("tap goto2");
		Assert.Equal("scanner", page().addstuff.text);
		relaunchinventory();
		Assert.Equal(new[] { "knife", "scanner" }, new[] { page().slot1.text, page().slot2.text });
		Assert.Equal("knife", page().addstuff.text);
	}

	[Fact]
	public void TwoInventoryPagesSaveUnderTheirOwnNumbers() {
		enter();
		play("type addstuff knife", "tap plus", "tap addinventory", "scroll 1", "wait 0.1", "type addstuff map", "wait 0.1");
		// Keys end in the page's number: the first inventory page is 0 and the added one is 1.
		Assert.Equal("knife", PlayerPrefs.GetString("slot1text0"));
		Assert.Equal("map", PlayerPrefs.GetString("slot1text1"));
	}

	[Fact]
	public void SwitchbetweenShowsTheBackpackOrTheAppsTab() {
		enter();
		play("toggle switchbetween", "wait 0.1");
		Assert.True(page().apps.isOn && !page().backpack.isOn);
		Assert.Equal(1, page().image.GetComponent<CanvasGroup>().alpha);
		play("toggle switchbetween", "wait 0.1");
		Assert.True(page().backpack.isOn && !page().apps.isOn);
		Assert.Equal(0, page().button.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void ChecklistRowsKeepTheirOwnLabelsAcrossARelaunch() {
		enter();
		// After two addtoggle taps the saved count is 3, so one row already existed. That first
		// row keeps an empty label after the relaunch, and rows 1 and 2 keep their own labels.
		play("tap addtoggle", "tap addtoggle", "wait 0.1", "tap switchtothisone 1", "type checklisteditor first", "tap switchtothisone 2",
			"type checklisteditor second", "tap switchtothisone 1", "wait 0.1");
		Assert.Equal("first", find<InputField>("checklisteditor").text);
		Assert.Equal(3, PlayerPrefs.GetInt("inventorytogglenumber0"));
		relaunchinventory();
		string[] labels = PlayerLoop.objects.Where(g => g.name == "generictoggle(Clone)").Select(g => g.GetComponent<togglescript>().thistext.text).ToArray();
		Assert.Equal(new[] { "", "first", "second" }, labels);
	}
}
