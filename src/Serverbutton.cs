/*
 * Turns the newest entry of PDAchat.serverlist into a server button by reading fixed character
 * positions for the frequency and name, and stacks buttons using a shared offset in PDAchat.
 * Clicking the button stores that frequency in PDAchat and marks the connection as made.
 */
using UnityEngine;
using UnityEngine.UI;

public class Serverbutton : MonoBehaviour {

	public Text servername;
	public Text serverinfo;
	public InputField password;
	public string serverinfostring;
	public GameObject thisprefab;

	// Use this for initialization
	void Start () {
		serverinfostring=PDAchat.serverlist[PDAchat.serverlist.Count-1];
		serverinfo.text="frequency: "+serverinfostring.Substring(2,4);
		int namelength;
		int.TryParse(serverinfostring.Substring(7,2),out namelength);

		Debug.Log(namelength);
		// Takes namelength+1 characters from index 9, so a length field of 4 reads five
		// characters; a field that fails to parse gives 0 and reads one character.
		servername.text=serverinfostring.Substring(9,namelength+1);
		if (!PDAchat.isfirstserver){
			// The first button stays where it is, and each later one moves up by the running
			// offset, so the third button rises 150.
			transform.position=new Vector2(transform.position.x,transform.position.y+PDAchat.serverposition);
			PDAchat.serverposition+=75;
		}else{ 
			PDAchat.serverposition+=75;
			PDAchat.isfirstserver=false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void thisserver(){
		int.TryParse(serverinfostring.Substring(2,4),out PDAchat.serverfrequency);
		PDAchat.hasconnectedtoserver=true;
	}
}
