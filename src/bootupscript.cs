/*
 * Runs the boot screen: Start hides the progress and credits groups and, for a returning player,
 * restores Info.windowsopen and Info.code from PlayerPrefs. While Info.hasloadedup is false,
 * Update slides the boot button toward its target for about two seconds, then fills a percentage
 * label and circular bar and reveals the credits at 100%. goahead needs the agreement toggle on; a
 * returning player goes straight to the HUD, a first-time one gets the setup panel, whose keypad
 * builds a code for goahead2.
 */
using UnityEngine;
using UnityEngine.UI;

public class bootupscript : MonoBehaviour {
	public Canvas mainhud;
	public Canvas bootup;
	public Button bootbutton;
	public float timeelapsed;
	public Text percentage;
	public float timeelapsed2;
	public Image PDAimage;
	public Image circularbooter;
	public Image creditsimage;
	public Toggle hasagreed;
	public bool hasloaded;
	public CanvasGroup setup;
	public Text codetext;
	void Start () {
		// Default page count, which the returning branch below and goahead both replace with the
		// saved value.
		Info.windowsopen = 3f;
		PDAimage.GetComponent<CanvasGroup> ().alpha = 0;
		PDAimage.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		creditsimage.GetComponent<CanvasGroup> ().alpha = 0;
		creditsimage.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		circularbooter.fillAmount = 0;
		Info.hasloadedupbefore = PlayerPrefs.GetInt ("hasloadedupbefore");
		if (Info.hasloadedupbefore == 1) {
			Info.windowsopen = PlayerPrefs.GetFloat ("windowsopen");
			Info.code = PlayerPrefs.GetString ("code");
		}
	}
	void Update () {
		if (!Info.hasloadedup) {
			mainhud.enabled = false;
			timeelapsed += Time.deltaTime;
			// First boot: progress and credits appear after one second and progress stops at 100%.
			if (Info.hasloadedupbefore == 0) {
				if (timeelapsed > 1f) {
					if (timeelapsed < 1.9) {
						Vector3 buttontarget = new Vector3 (480, 800, 0);
						// Each frame moves a fraction timeelapsed/70 of the remaining distance, so
						// at one second it closes about 1.4% per frame.
						bootbutton.transform.position = Vector3.Lerp (bootbutton.transform.position, buttontarget, (timeelapsed / 70));
					} else if (timeelapsed > 1.95 && timeelapsed2 * 25 < 100) {
						PDAimage.GetComponent<CanvasGroup> ().alpha = 1;
						PDAimage.GetComponent<CanvasGroup> ().blocksRaycasts = true;
						timeelapsed2 += Time.deltaTime;
						percentage.text = (Mathf.Round (Mathf.Min (timeelapsed2 * 25, 100))).ToString () + "%";
						// Percent is timeelapsed2 * 25, so 100% after 4 seconds of filling; the
						// bar divides by 3.9, so it is full slightly earlier, at about 98%.
						circularbooter.fillAmount = timeelapsed2 / 3.9f;
					}
					if (timeelapsed2 * 25 >= 100) {
						creditsimage.GetComponent<CanvasGroup> ().alpha = 1;
						creditsimage.GetComponent<CanvasGroup> ().blocksRaycasts = true;
					}
				}
			} else {
				if (timeelapsed < 1.9) {
					Vector3 buttontarget = new Vector3 (480, 800, 0);
					bootbutton.transform.position = Vector3.Lerp (bootbutton.transform.position, buttontarget, (timeelapsed / 70));
				} else if (timeelapsed > 1.95 && timeelapsed < 6) {
					PDAimage.GetComponent<CanvasGroup> ().alpha = 1;
					PDAimage.GetComponent<CanvasGroup> ().blocksRaycasts = true;
					percentage.text = (Mathf.Round (timeelapsed2 * 25)).ToString () + "%";
					timeelapsed2 += Time.deltaTime;
					circularbooter.fillAmount = timeelapsed2 / 3.9f;
				} else if (timeelapsed2 * 25 >= 100) {
					creditsimage.GetComponent<CanvasGroup> ().alpha = 1;
					creditsimage.GetComponent<CanvasGroup> ().blocksRaycasts = true;
				}
			}
		} else {
			bootup.enabled = false;
			mainhud.enabled = true;
			Info.hasloadedupbefore = 1;
		}
	}
	public void goahead(){
		if (hasagreed.isOn) {
			if (Info.hasloadedupbefore == 1) {
				mainhud.enabled = true;
				bootup.enabled = false;
				Info.hasloadedup = true;
				// Saving the flag makes the next Start take the returning path.
				PlayerPrefs.SetInt ("hasloadedupbefore", 1);
				Info.windowsopen = PlayerPrefs.GetFloat ("windowsopen");
			} else {
				setup.alpha = 1;
				setup.blocksRaycasts = true;
				// PlayerPrefs.GetFloat returns 0 when no value was saved, replacing the default of
				// three from Start.
				Info.windowsopen = PlayerPrefs.GetFloat ("windowsopen");
			}
		}
	}
	/// <summary>
	/// Each keyN appends its digit only while fewer than five characters are rendered.
	/// </summary>
	public void key1(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "1";
		}
	}
	public void key2(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "2";
		}
	}
	public void key3(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "3";
		}
	}
	public void key4(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "4";
		}
	}
	public void key5(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "5";
		}
	}
	public void key6(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "6";
		}
	}
	public void key7(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "7";
		}
	}
	public void key8(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "8";
		}
	}
	public void key9(){
		if (codetext.cachedTextGenerator.characterCount < 5) {
			codetext.text = codetext.text + "9";
		}
	}
	public void back(){
		// Drops the final rendered character.
		if (codetext.cachedTextGenerator.characterCount >= 1) {
			codetext.text = codetext.text.Substring (0, codetext.cachedTextGenerator.characterCount-1);
		}
	}
	/// <summary>
	/// Ends first-time setup: the keypad text, zero to five digits, becomes Info.code and the HUD
	/// opens; setting the saved flag sends the next launch down the returning path.
	/// </summary>
	public void goahead2(){
		Info.code = codetext.text;
		mainhud.enabled = true;
		bootup.enabled = false;
		Info.hasloadedup = true;
		PlayerPrefs.SetInt ("hasloadedupbefore", 1);
	}
}
