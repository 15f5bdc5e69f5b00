/*
 * Drives one labelled entry inside an inventory. It takes its number and vertical offset from the
 * inventorycode three parents up, and it shares one tagged InputField with its sibling entries.
 * The entry whose number equals toggletextnumber copies the field into its label and saves it
 * every frame under "toggle" plus its number plus the inventory number. On a fresh load the label
 * is restored from that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class togglescript : MonoBehaviour {
	private inventorycode pullfromscript;
	private int thisnumber;
	public GameObject input;
	public Text thistext;

	// Use this for initialization
	void Start () {
		if (Info.hasloadedup==true){
			input=GameObject.FindWithTag("thething");
			pullfromscript=transform.parent.parent.parent.GetComponent<inventorycode>();
			thisnumber=pullfromscript.togglesininventory3;
			transform.position=new Vector2(transform.position.x,transform.position.y+pullfromscript.togglesininventory2);
		}else{
			input=GameObject.FindWithTag("thething");
			pullfromscript=transform.parent.parent.parent.GetComponent<inventorycode>();
			thisnumber=pullfromscript.togglesininventory3;
			transform.position=new Vector2(transform.position.x,transform.position.y+pullfromscript.togglesininventory2);
			// With thisnumber 2 and inventory number 1, the key is "toggle21".
			thistext.text=PlayerPrefs.GetString("toggle"+thisnumber+pullfromscript.thisinventorynumber);
			if (pullfromscript.toggletextnumber==thisnumber){
				input.GetComponent<InputField>().text=thistext.text;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (pullfromscript.toggletextnumber==thisnumber){
			thistext.text=input.GetComponent<InputField>().text;
			PlayerPrefs.SetString("toggle"+thisnumber+pullfromscript.thisinventorynumber,thistext.text);
		}
		
	}
	public void switchtothisone(){
		// Loading this entry's text into the shared field stops the next Update, which copies the
		// field into the label, from writing the previous entry's text here.
		input.GetComponent<InputField>().text=thistext.text;
		pullfromscript.toggletextnumber=thisnumber;
	}
}
