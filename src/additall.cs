/*
 * Adds a page to the main HUD's page list from one of several prefabs, then hides this picker
 * canvas and clears sliders.addpagesnormallyisopen. Each add method first increments
 * Info.windowsopen and then rescales the top scrollbar from precurrent, which Update recomputes
 * every frame as a page index, so the selected page survives the growing page count. Update also
 * disables the ping, databank and photo buttons while Info reports that page type exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class additall : MonoBehaviour {
	public GameObject inventory;
	public Canvas thiscanvas;
	public GameObject pingscanvas;
	public GameObject photos;
	public Button pings1;
	public Button databank1;
	public Button connect;
	public float precurrent;
	public Scrollbar scrolltop;
	public Button photobutton;
	public GameObject databank;
	public GameObject connect1;
	void Update () {
		// Converts the scrollbar position into a page index: value 0.4 with 5 windows open rounds
		// to 2.
		precurrent = Mathf.Round (scrolltop.value * Info.windowsopen);
		// Each of these three buttons stays clickable only while its Info flag is false; the
		// connect button is not gated here.
		if (!Info.hasping) {
			pings1.interactable = true;
		} else {
			pings1.interactable = false;
		}
		if (!Info.hasdata) {
			databank1.interactable = true;
		} else {
			databank1.interactable = false;
		}
		if (!Info.hasphoto) {
			photobutton.interactable = true;
		} else {
			photobutton.interactable = false;
		}
	}
	public void addinventory(){
		Info.windowsopen ++;
		sliders.addpagesnormallyisopen = false;
		thiscanvas.enabled = false;
		// Must follow the increment: index 2 with 4 windows becoming 5 gives 2/5 = 0.4, so the
		// same page stays selected. A first page after none (windowsopen 0) takes value 0.
		scrolltop.value = precurrent / Mathf.Max (Info.windowsopen, 1);
		// Needs a live object tagged mainhud with a sliders component; the new instance is
		// appended, so it becomes the last page.
		sliders hud = GameObject.FindWithTag ("mainhud").GetComponent<sliders> ();
		hud.listofpages.Add (Instantiate (inventory));
	}
	public void addpings(){
		Info.windowsopen ++;
		sliders hud = GameObject.FindWithTag ("mainhud").GetComponent<sliders> ();
		hud.listofpages.Add (Instantiate (pingscanvas));
		thiscanvas.enabled = false;
		sliders.addpagesnormallyisopen = false;
		scrolltop.value = precurrent / Mathf.Max (Info.windowsopen, 1);
	}
	public void adddatabank(){
		Info.windowsopen ++;
		sliders hud = GameObject.FindWithTag ("mainhud").GetComponent<sliders> ();
		hud.listofpages.Add (Instantiate (databank));
		sliders.addpagesnormallyisopen = false;
		thiscanvas.enabled = false;
		scrolltop.value = precurrent / Mathf.Max (Info.windowsopen, 1);
	}
	public void addphotos(){
		Info.windowsopen ++;
		sliders hud = GameObject.FindWithTag ("mainhud").GetComponent<sliders> ();
		hud.listofpages.Add (Instantiate (photos));
		sliders.addpagesnormallyisopen = false;
		thiscanvas.enabled = false;
		scrolltop.value = precurrent / Mathf.Max (Info.windowsopen, 1);
	}
	public void addconnect(){
		Info.windowsopen ++;
		sliders hud = GameObject.FindWithTag ("mainhud").GetComponent<sliders> ();
		hud.listofpages.Add (Instantiate (connect1));
		sliders.addpagesnormallyisopen = false;
		thiscanvas.enabled = false;
		scrolltop.value = precurrent / Mathf.Max (Info.windowsopen, 1);
	}
}
