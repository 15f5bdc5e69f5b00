/*
 * A notes inventory of 32 text slots edited through one input field. A gotoN button selects slot N
 * and loads its text into the field, and every frame Update copies the field back into the
 * selected slot and saves it to PlayerPrefs. Each instance takes a number from the shared
 * Info.numberofinventorys counter in Start, and that number suffixes every PlayerPrefs key, so
 * several inventories keep separate data. On a returning launch, Start reads back the saved slot
 * texts and toggle count and rebuilds the toggles over several frames. A switch toggle chooses
 * between the backpack and apps views.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class inventorycode : MonoBehaviour {
	public Toggle backpack,apps,switchbetween;
	/// <summary>
	/// The selected slot, from 1 to 32. It starts at 1, so slot1 is edited before any goto call. A
	/// value outside that range makes Update save nothing.
	/// </summary>
	private int currenttext=1;
	public Image image;
	public Button button;
	public Canvas thiscanvas;
	/// <summary>
	/// togglesininventory counts the toggles. It sets the content height at 41 per toggle and is
	/// saved under "inventorytogglenumber" plus the inventory number. It starts at 1 until Start
	/// loads a saved value.
	/// </summary>
	public int togglesininventory2=0, togglesininventory=1,togglesininventory3=0, toggletextnumber=0;
	public Image contentimage;
	public InputField addstuff;
	public Canvas inventory;
	public GameObject mainhud,generictoggle;
	/// <summary>
	/// Index taken from Info.numberofinventorys in Start and appended to every PlayerPrefs key. The
	/// first inventory writes "slot1text0" and the second "slot1text1", since a whole float prints
	/// without a decimal point.
	/// </summary>
	public float thisinventorynumber;
	/// <summary>
	/// Thirty-two slot labels, addressed by number through currenttext and the gotoN methods.
	/// Update and Start handle each one by its own branch or line.
	/// </summary>
	public Text slot1, slot2, slot3, slot4, slot5, slot6, slot7, slot8, slot9, slot10, slot11, slot12, slot13, slot14, slot15, slot16, slot17, slot18, slot19,slot20,slot21,slot22,slot23,slot24,slot25, slot26, slot27, slot28, slot29, slot30, slot31, slot32;
	private float timeelapsed;
   /// <summary>
   /// Numbers are handed out in Start order, so an inventory finds its own saved data only if the
   /// inventories start in the same order on each launch. Nothing happens here unless
   /// Info.hasresetpages is set.
   /// </summary>
   void Start(){
	   if (Info.hasresetpages){
			thisinventorynumber=Info.numberofinventorys;
			Info.numberofinventorys++;
		   	// Saved values are restored only when hasloadedupbefore equals 1 and hasloadedup is
		   	// false. Otherwise the inventory starts with the defaults from its fields and the
		   	// inspector.
		   	if(Info.hasloadedupbefore==1 && !Info.hasloadedup){
				// GetInt returns 0 for a missing key, so an inventory that was never saved comes
				// back with zero toggles and zero content height.
				togglesininventory=PlayerPrefs.GetInt("inventorytogglenumber"+ thisinventorynumber);
				// The toggles appear over later frames, 0.05 s apart, while the slot texts below
				// are filled at once in this frame.
				StartCoroutine(addtoggles());
				slot1.text=PlayerPrefs.GetString("slot1text"+ thisinventorynumber);
		   		slot2.text=PlayerPrefs.GetString("slot2text"+ thisinventorynumber);
				slot3.text=PlayerPrefs.GetString("slot3text"+ thisinventorynumber);
		   		slot4.text=PlayerPrefs.GetString("slot4text"+ thisinventorynumber);
		   		slot5.text=PlayerPrefs.GetString("slot5text"+ thisinventorynumber);
		   		slot6.text=PlayerPrefs.GetString("slot6text"+ thisinventorynumber);
		   		slot7.text=PlayerPrefs.GetString("slot7text"+ thisinventorynumber);
		   		slot8.text=PlayerPrefs.GetString("slot8text"+ thisinventorynumber);
		   		slot9.text=PlayerPrefs.GetString("slot9text"+ thisinventorynumber);
		   		slot10.text=PlayerPrefs.GetString("slot10text"+ thisinventorynumber);
		   		slot11.text=PlayerPrefs.GetString("slot11text"+ thisinventorynumber);
		   		slot12.text=PlayerPrefs.GetString("slot12text"+ thisinventorynumber);
		   		slot13.text=PlayerPrefs.GetString("slot13text"+ thisinventorynumber);
		   		slot14.text=PlayerPrefs.GetString("slot14text"+ thisinventorynumber);
		   		slot15.text=PlayerPrefs.GetString("slot15text"+ thisinventorynumber);
		   		slot16.text=PlayerPrefs.GetString("slot16text"+ thisinventorynumber);
		   		slot17.text=PlayerPrefs.GetString("slot17text"+ thisinventorynumber);
		   		slot18.text=PlayerPrefs.GetString("slot18text"+ thisinventorynumber);
		   		slot19.text=PlayerPrefs.GetString("slot19text"+ thisinventorynumber);
		   		slot20.text=PlayerPrefs.GetString("slot20text"+ thisinventorynumber);
		   		slot21.text=PlayerPrefs.GetString("slot21text"+ thisinventorynumber);
		   		slot22.text=PlayerPrefs.GetString("slot22text"+ thisinventorynumber);
		   		slot23.text=PlayerPrefs.GetString("slot23text"+ thisinventorynumber);
		   		slot24.text=PlayerPrefs.GetString("slot24text"+ thisinventorynumber);
		   		slot25.text=PlayerPrefs.GetString("slot25text"+ thisinventorynumber);
				slot26.text=PlayerPrefs.GetString("slot26text"+ thisinventorynumber);
		   		slot27.text=PlayerPrefs.GetString("slot27text"+ thisinventorynumber);
		   		slot28.text=PlayerPrefs.GetString("slot28text"+ thisinventorynumber);
		   		slot29.text=PlayerPrefs.GetString("slot29text"+ thisinventorynumber);
		   		slot30.text=PlayerPrefs.GetString("slot30text"+ thisinventorynumber);
		   		slot31.text=PlayerPrefs.GetString("slot31text"+ thisinventorynumber);
		   		slot32.text=PlayerPrefs.GetString("slot32text"+ thisinventorynumber);
				// The editor holds the selected slot's text, which the next Update copies back.
				addstuff.text=slot1.text;
			}
			// These defaults last only until the first Update, which sets both toggles from
			// switchbetween every frame.
			backpack.isOn =true;
			apps.isOn=false;
			// Found by tag at run time, replacing whatever the inspector held.
			mainhud=GameObject.FindWithTag("mainhud");
		}
	}
	/// <summary>
	/// Every frame writes the editor text into the selected slot and PlayerPrefs, even when nothing
	/// changed. That is how edits persist, with no separate save step. Example: after goto5 and
	/// typing "rope", the next frame sets slot5 to "rope" and stores it under "slot5text" plus the
	/// inventory number.
	/// </summary>
	void Update(){
		// The content area is 960 wide and 41 per toggle high, so 3 toggles give 123.
		contentimage.GetComponent<RectTransform>().sizeDelta = new Vector2 (960, togglesininventory*41);
		if(currenttext==1){
			slot1.text=addstuff.text;
			PlayerPrefs.SetString("slot1text"+ thisinventorynumber,slot1.text);
		}
		else if(currenttext==2){
			slot2.text=addstuff.text;
			PlayerPrefs.SetString("slot2text"+ thisinventorynumber,slot2.text);
		}
		else if(currenttext==3){
			slot3.text=addstuff.text;
			PlayerPrefs.SetString("slot3text"+ thisinventorynumber,slot3.text);
		}
		else if(currenttext==4){
			slot4.text=addstuff.text;
			PlayerPrefs.SetString("slot4text"+ thisinventorynumber,slot4.text);
		}
		else if(currenttext==5){
			slot5.text=addstuff.text;
			PlayerPrefs.SetString("slot5text"+ thisinventorynumber,slot5.text);
		}
		else if(currenttext==6){
			slot6.text=addstuff.text;
			PlayerPrefs.SetString("slot6text"+ thisinventorynumber,slot6.text);
		}
		else if(currenttext==7){
			slot7.text=addstuff.text;
			PlayerPrefs.SetString("slot7text"+ thisinventorynumber,slot7.text);
		}
		else if(currenttext==8){
			slot8.text=addstuff.text;
			PlayerPrefs.SetString("slot8text"+ thisinventorynumber,slot8.text);
		}
		else if(currenttext==9){
			slot9.text=addstuff.text;
			PlayerPrefs.SetString("slot9text"+ thisinventorynumber,slot9.text);
		}
		else if(currenttext==10){
			slot10.text=addstuff.text;
			PlayerPrefs.SetString("slot10text"+ thisinventorynumber,slot10.text);
		}
		else if(currenttext==11){
			slot11.text=addstuff.text;
			PlayerPrefs.SetString("slot11text"+ thisinventorynumber, slot11.text);
		}
		else if(currenttext==12){
			slot12.text=addstuff.text;
			PlayerPrefs.SetString("slot12text"+ thisinventorynumber, slot12.text);
		}
		else if(currenttext==13){
			slot13.text=addstuff.text;
			PlayerPrefs.SetString("slot13text"+ thisinventorynumber, slot13.text);
		}
		else if(currenttext==14){
			slot14.text=addstuff.text;
			PlayerPrefs.SetString("slot14text"+ thisinventorynumber,slot14.text);
		}
		else if(currenttext==15){
			slot15.text=addstuff.text;
			PlayerPrefs.SetString("slot15text"+ thisinventorynumber, slot15.text);
		}
		else if(currenttext==16){
			slot16.text=addstuff.text;
			PlayerPrefs.SetString("slot16text"+ thisinventorynumber, slot16.text);
		}
		else if(currenttext==17){
			slot17.text=addstuff.text;
			PlayerPrefs.SetString("slot17text"+ thisinventorynumber, slot17.text);
		}
		else if(currenttext==18){
			slot18.text=addstuff.text;
			PlayerPrefs.SetString("slot18text"+ thisinventorynumber, slot18.text);
		}
		else if(currenttext==19){
			slot19.text=addstuff.text;
			PlayerPrefs.SetString("slot19text"+ thisinventorynumber, slot19.text);
		}
		else if(currenttext==20){
			slot20.text=addstuff.text;
			PlayerPrefs.SetString("slot20text"+ thisinventorynumber, slot20.text);
		}
		else if(currenttext==21){
			slot21.text=addstuff.text;
			PlayerPrefs.SetString("slot21text"+ thisinventorynumber, slot21.text);
		}
		else if(currenttext==22){
			slot22.text=addstuff.text;
			PlayerPrefs.SetString("slot22text"+ thisinventorynumber, slot22.text);
		}
		else if(currenttext==23){
			slot23.text=addstuff.text;
			PlayerPrefs.SetString("slot23text"+ thisinventorynumber, slot23.text);
		}
		else if(currenttext==24){
			slot24.text=addstuff.text;
			PlayerPrefs.SetString("slot24text"+ thisinventorynumber, slot24.text);
		}
		else if(currenttext==25){
			slot25.text=addstuff.text;
			PlayerPrefs.SetString("slot25text"+ thisinventorynumber, slot25.text);
		}
		else if(currenttext==26){
			slot26.text=addstuff.text;
			PlayerPrefs.SetString("slot26text"+ thisinventorynumber, slot26.text);
		}
		else if(currenttext==27){
			slot27.text=addstuff.text;
			PlayerPrefs.SetString("slot27text"+ thisinventorynumber, slot27.text);
		}
		else if(currenttext==28){
			slot28.text=addstuff.text;
			PlayerPrefs.SetString("slot28text"+ thisinventorynumber, slot28.text);
		}
		else if(currenttext==29){
			slot29.text=addstuff.text;
			PlayerPrefs.SetString("slot29text"+ thisinventorynumber, slot29.text);
		}
		else if(currenttext==30){
			slot30.text=addstuff.text;
			PlayerPrefs.SetString("slot30text"+ thisinventorynumber, slot30.text);
		}
		else if(currenttext==31){
			slot31.text=addstuff.text;
			PlayerPrefs.SetString("slot31text"+ thisinventorynumber, slot31.text);
		}
		else if(currenttext==32){
			slot32.text=addstuff.text;
			PlayerPrefs.SetString("slot32text"+ thisinventorynumber, slot32.text);
		}
		// With switchbetween on, the backpack view shows and image and button are hidden with
		// raycasts blocked off. With it off, apps is on and both are shown and clickable.
		if(switchbetween.isOn){
				backpack.isOn=true;
				apps.isOn=false;
				image.GetComponent<CanvasGroup>().alpha=0;
				image.GetComponent<CanvasGroup>().blocksRaycasts=false;
				button.GetComponent<CanvasGroup>().alpha=0;
				button.GetComponent<CanvasGroup>().blocksRaycasts=false;
		}
		else{
				apps.isOn=true;
				backpack.isOn=false;
				image.GetComponent<CanvasGroup>().alpha=1;
				image.GetComponent<CanvasGroup>().blocksRaycasts=true;
				button.GetComponent<CanvasGroup>().alpha=1;
				button.GetComponent<CanvasGroup>().blocksRaycasts=true;
		}
	}
	/// <summary>
	/// Each gotoN sets the selected slot and then loads that slot's text into the editor, both in
	/// the same call. The next Update therefore writes back the slot's own text rather than the
	/// previously selected slot's text. For example, going from slot 1 holding "map" to an empty
	/// slot 2 leaves slot 2 empty, not "map".
	/// </summary>
	public void goto1(){
		currenttext=1;
		addstuff.text=slot1.text;
	}
	public void goto2(){
		currenttext=2;
		addstuff.text=slot2.text;
	}
	public void goto3(){
		currenttext=3;
		addstuff.text=slot3.text;
	}
	public void goto4(){
		currenttext=4;
		addstuff.text=slot4.text;
	}
	public void goto5(){
		currenttext=5;
		addstuff.text=slot5.text;
	}
	public void goto6(){
		currenttext=6;
		addstuff.text=slot6.text;
	}
	public void goto7(){
		currenttext=7;
		addstuff.text=slot7.text;
	}
	public void goto8(){
		currenttext=8;
		addstuff.text=slot8.text;
	}
	public void goto9(){
		currenttext=9;
		addstuff.text=slot9.text;
	}
	public void goto10(){
		currenttext=10;
		addstuff.text=slot10.text;
	}
	public void goto11(){
		currenttext=11;
		addstuff.text=slot11.text;
	}
	public void goto12(){
		currenttext=12;
		addstuff.text=slot12.text;
	}
	public void goto13(){
		currenttext=13;
		addstuff.text=slot13.text;
	}
	public void goto14(){
		currenttext=14;
		addstuff.text=slot14.text;
	}
	public void goto15(){
		currenttext=15;
		addstuff.text=slot15.text;
	}
	public void goto16(){
		currenttext=16;
		addstuff.text=slot16.text;
	}
	public void goto17(){
		currenttext=17;
		addstuff.text=slot17.text;
	}
	public void goto18(){
		currenttext=18;
		addstuff.text=slot18.text;
	}
	public void goto19(){
		currenttext=19;
		addstuff.text=slot19.text;
	}
	public void goto20(){
		currenttext=20;
		addstuff.text=slot20.text;
	}
	public void goto21(){
		currenttext=21;
		addstuff.text=slot21.text;
	}
	public void goto22(){
		currenttext=22;
		addstuff.text=slot22.text;
	}
	public void goto23(){
		currenttext=23;
		addstuff.text=slot23.text;
	}
	public void goto24(){
		currenttext=24;
		addstuff.text=slot24.text;
	}
	public void goto25(){
		currenttext=25;
		addstuff.text=slot25.text;
	}
	public void goto26(){
		currenttext=26;
		addstuff.text=slot26.text;
	}
	public void goto27(){
		currenttext=27;
		addstuff.text=slot27.text;
	}
	public void goto28(){
		currenttext=28;
		addstuff.text=slot28.text;
	}
	public void goto29(){
		currenttext=29;
		addstuff.text=slot29.text;
	}
	public void goto30(){
		currenttext=30;
		addstuff.text=slot30.text;
	}
	public void goto31(){
		currenttext=31;
		addstuff.text=slot31.text;
	}
	public void goto32(){
		currenttext=32;
		addstuff.text=slot32.text;
	}
	/// <summary>
	/// Adds one toggle and saves the new count at once, so the next returning launch recreates it
	/// through addtoggles.
	/// </summary>
	public void addtoggle(){
			Instantiate(generictoggle, contentimage.transform);
			togglesininventory3++;
			togglesininventory++;
			togglesininventory2=togglesininventory2+27;
			PlayerPrefs.SetInt( "inventorytogglenumber"+thisinventorynumber,togglesininventory);
	}
	/// <summary>
	/// Recreates the saved number of toggles, one every 0.05 s, so loading 4 toggles takes about
	/// 0.2 s. The loop bound is read on each pass, so toggles added with addtoggle during loading
	/// also extend the loop.
	/// </summary>
	IEnumerator addtoggles(){
		for (int i=0; i<togglesininventory;i++){
			Instantiate(generictoggle, contentimage.transform);
			togglesininventory2=togglesininventory2+27;
			yield return new WaitForSeconds(.05f);
			togglesininventory3++;
		}
		StopCoroutine(addtoggles());
	}
}
