/*
 * Drives the chat panel. Each frame it shows the shared chatstring, switches between the host
 * controls and the discovered server list depending on isaserver, and resizes the text and list
 * areas. PDAconnect fills chatstring and serverlist from received broadcasts and reads
 * sendoverstring when a client sends. After any send, PDAconnect sets issendingmessage, and Update
 * restarts discovery as a listener about 0.4 s later. Start builds the databank buttons from
 * Info.personaltitles.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

public class PDAchat : MonoBehaviour {
	public static string chatstring;
	public static bool isaserver=false;
	public static List<string> serverlist=new List<string>();
	public static int serverposition=0, serverfrequency;
	public Text chattext;
	public InputField usernameinput, nameinput, messageinput;
	public RectTransform scrollerpic, serverstuff, servers;
	public ScrollRect scroller;
	public RectTransform text;
	public static bool isfirstserver=true, hasconnectedtoserver=false, issendingmessage= false;
	public NetworkDiscovery net;
	public CanvasGroup databankarticles;
	public Image content;
	public static int numberofdatabuttons;
	public GameObject databankbuttons;
	public static string sendoverstring;
	public float timeelapsed;
	void Start (){
		// One databank button for each title; each Connectbutton takes the counter's value as it is made.
		for (numberofdatabuttons=0;numberofdatabuttons<Info.personaltitles.Count;numberofdatabuttons++){
			Instantiate(databankbuttons, content.transform);
		}
	}
	void Update (){
		if (!isaserver && !hasconnectedtoserver){
			chatstring="Not connected to valid Alterra server";
		}
		// Once 0.4 s have passed since a send set issendingmessage, the transport is reset and
		// discovery starts again as a client. A brief outgoing broadcast therefore turns back into
		// listening. timeelapsed only counts while a send is pending and is zeroed after the
		// restart.
		if (issendingmessage && timeelapsed>.4){
			net.StopBroadcast();
			NetworkTransport.Shutdown();
		    NetworkTransport.Init();
			net.Initialize();
			net.StartAsClient();
			timeelapsed=0;
			issendingmessage=false;
		}
		else if (issendingmessage){
			timeelapsed=timeelapsed + Time.deltaTime;
		}
		Info.hasconnect=true;
		if (isaserver){
			serverstuff.GetComponent<CanvasGroup>().alpha=1;
			serverstuff.GetComponent<CanvasGroup>().blocksRaycasts=true;
		}
		else{
			serverstuff.GetComponent<CanvasGroup>().alpha=0;
			serverstuff.GetComponent<CanvasGroup>().blocksRaycasts=false;
		}
		// The text box height is set to the number of lines the text generator produced in its
		// last layout.
		text.sizeDelta=new Vector2 (420,text.GetComponent<Text>().cachedTextGenerator.lines.Count);
		// The list is 100 high per known server, so three servers give 300.
		scrollerpic.sizeDelta=new Vector2 (440, (serverlist.Count)*100);
		// A client's scroll view shows the discovered server list, and a host's shows its server
		// controls.
		if (!isaserver){
			scroller.content=servers;
			serverstuff.GetComponent<CanvasGroup>().alpha=0;
			serverstuff.GetComponent<CanvasGroup>().blocksRaycasts=false;
		}
		else{
			serverstuff.GetComponent<CanvasGroup>().alpha=1;
			serverstuff.GetComponent<CanvasGroup>().blocksRaycasts=true;
			scroller.content=serverstuff;
		}
		chattext.text=chatstring;
	}
	/// <summary>
	/// A host appends "name:" and the message to its own chat at once. A client only stages the
	/// text in sendoverstring. PDAconnect.sendmessage then prefixes it with the room number and
	/// broadcasts it, and the host's receiver strips that 4-digit prefix and appends the rest.
	/// </summary>
	public void sendmessage(){
		if (isaserver){
			chatstring=chatstring + usernameinput.text +":\n";
			chatstring=chatstring + messageinput.text+"\n";
		}
		else{
			sendoverstring=usernameinput.text +": \n"+ messageinput.text+"\n";
		}
	}
	/// <summary>
	/// Visibility and input blocking of the databank panel flip together, so the hidden panel never
	/// catches clicks.
	/// </summary>
	public void opendatabank(){
		if (databankarticles.alpha==0){
			databankarticles.alpha=1;
			databankarticles.blocksRaycasts=true;
		}
		else{
			databankarticles.alpha=0;
			databankarticles.blocksRaycasts=false;
		}
	}
}
