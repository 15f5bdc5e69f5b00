/*
 * Runs a multi-page HUD. On a repeat launch it rebuilds the page list from saved names; then each
 * frame it saves page names and state to PlayerPrefs, shows only the page the scrollbar points at,
 * and refreshes the signal, battery and scrollbar displays. Info.windowsopen holds the page count
 * minus one, and both Start and Update index listofpages up to that value. Button handlers toggle
 * the add-pages panel, delete the shown page, open the reset overlay and type digits into a code
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class sliders : MonoBehaviour {
	public Image loadingbar;
	public Image wifibar;
	public Scrollbar scrolltop;
	public Text codetext;
	public GameObject inventory;
	public GameObject databank;
	public GameObject pings;
	public GameObject photos;
	public GameObject connect;

	public Canvas mainhud;
	public static bool addpagesnormallyisopen=false;

	public List<GameObject> listofpages=new List<GameObject>();
	public Canvas addhud;
	public GameObject beacon;
	public GameObject addpagesifnonescreen;

	public CanvasGroup factoryresetimage;

	void Start () {
		if (Info.hasloadedupbefore==1) {
			Info.hasresetpages=false;
			// The four default pages placed in the scene are swapped for the saved set, so the
			// list must hold at least four entries here.
			Destroy(listofpages[0]);
			Destroy(listofpages[1]);
			Destroy(listofpages[2]);
			Destroy(listofpages[3]);
			listofpages.Clear();
			
			Info.hasresetpages=true;
		
			// Reads keys Page0 through PageN, where N is windowsopen; a saved name that matches
			// none of the five adds no page, which leaves the list shorter than the count.
			for (int spawnedpages=0;spawnedpages<Info.windowsopen+1;spawnedpages++){
					string whatpage="Page"+spawnedpages;
						if (PlayerPrefs.GetString(whatpage)=="inventory"){
							listofpages.Add(Instantiate(inventory));
						}
						else if (PlayerPrefs.GetString(whatpage)=="databanks"){
							listofpages.Add(Instantiate(databank));
						}
						else if (PlayerPrefs.GetString(whatpage)=="pingsmaps"){
							listofpages.Add(Instantiate(pings));
						}
						else if (PlayerPrefs.GetString(whatpage)=="phototab1"){
							listofpages.Add(Instantiate(photos));
						}
						else if (PlayerPrefs.GetString(whatpage)=="connector"){
							listofpages.Add(Instantiate(connect));
						}
			}
			
			
		}
	}
	void Update () {
		//sets pageposition
		for (int getpagenames=0;getpagenames<Info.windowsopen+1;getpagenames++){
			string thepagename="Page"+getpagenames;
			// Saves the first nine characters of each page's name, the prefix Start later compares
			// against the five page keys; a name shorter than nine characters would throw.
			string pagekey=listofpages[getpagenames].name.Substring(0,9);
			PlayerPrefs.SetString(thepagename,pagekey);
		}
		PlayerPrefs.SetString("code",Info.code);
		PlayerPrefs.SetFloat("windowsopen",Info.windowsopen);
		PlayerPrefs.SetInt("hasloadedupbefore",Info.hasloadedupbefore);
		// Maps the scrollbar's 0 to 1 value to a page index: windowsopen 3 and value 0.4 give 1.2,
		// which rounds to page 1.
		Info.currentwindow=Mathf.RoundToInt(Info.windowsopen * scrolltop.value);
		if (Info.hasloadedup==true){
			for (int page=0;page<listofpages.Count;page++){
				listofpages[page].GetComponent<Canvas>().enabled=false;
			}
			
			// With no page left (windowsopen -1) there is none to show, only the add-pages panel.
			if (listofpages.Count>0){
				listofpages[Info.currentwindow].GetComponent<Canvas>().enabled=true;
			}
			mainhud.enabled=false;
			mainhud.enabled=true;
			// The add-pages canvas follows the static flag that plus flips.
			if (sliders.addpagesnormallyisopen==true){
				addhud.enabled=false;
				addhud.enabled=true;
			}
			else{
				addhud.enabled=false;
			}
		}else{
			for (int page=0;page<listofpages.Count;page++){
				listofpages[page].GetComponent<Canvas>().enabled=false;
			}
		}
		//CONNECTIVITY
		scrolltop.numberOfSteps=Mathf.RoundToInt(Info.windowsopen)+1;
		// The signal bar is full on a local network, half on carrier data, and empty with no
		// reachability.
		if(Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork){
			wifibar.fillAmount=1.0f;
		}
		else if (Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork){
			wifibar.fillAmount=.5f;
		}
		else{
			wifibar.fillAmount=0;
		}
		//LOADINGBAR
		loadingbar.fillAmount=SystemInfo.batteryLevel;
		//SCROLLBAR SIZE
		if (Info.windowsopen>=2f){
			// The handle shrinks as pages are added: windowsopen 3 gives (1/3)/1.5, about 0.22.
			scrolltop.size=(1/Info.windowsopen)/1.5f;
		}
		else if (Info.windowsopen==1f){
			scrolltop.size=.50f;
		}
		else if (Info.windowsopen==0){
			scrolltop.size=1.0f;
			addpagesifnonescreen.GetComponent<CanvasGroup>().alpha=0;
			addpagesifnonescreen.GetComponent<CanvasGroup>().blocksRaycasts=false;
		}
		else{
			// Reached for negative counts, as after deleting the last page, where the add-pages
			// screen is shown and takes input.
			addpagesifnonescreen.GetComponent<CanvasGroup>().alpha=1;
			addpagesifnonescreen.GetComponent<CanvasGroup>().blocksRaycasts=true;
		}
	}
	public void plus(){
		if (addpagesnormallyisopen==false){
			addpagesnormallyisopen=true;
		}else{
			addpagesnormallyisopen=false;
		}
	}
	public void deletepages(){
		// The count drops before the shown page is destroyed and removed at its old index; Update
		// recomputes currentwindow from the scrollbar on the next frame.
		Info.windowsopen-=1f;
		
		Destroy (listofpages[Info.currentwindow]);
		listofpages.RemoveAt(Info.currentwindow);
		Info.hasping=false;
		Info.hasdata=false;
		Info.hasphoto=false;
		Info.hasconnect=false;
	}
	public void factoryresetbutton(){
		// Shows the reset overlay and lets it catch input.
		factoryresetimage.alpha=1f;
		factoryresetimage.blocksRaycasts=true;
	}
	public void key1(){
		// A digit is added only while the field's text generator counts fewer than five
		// characters, which stops typing at five digits.
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"1";
		}
	}
	public void key2(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"2";
		}
	}
	public void key3(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"3";
		}
	}
	public void key4(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"4";
		}
	}
	public void key5(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"5";
		}
	}
	public void key6(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"6";
		}
	}
	public void key7(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"7";
		}
	}
	public void key8(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"8";
		}
	}
	public void key9(){
		if (codetext.cachedTextGenerator.characterCount<5){
			codetext.text=codetext.text+"9";
		}
	}




}
