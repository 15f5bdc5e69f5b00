using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Uses Unity's UDP network discovery as the whole chat transport, so every message is a
/// rebroadcast of broadcastData.
/// </summary>
public class PDAconnect : NetworkDiscovery {
	public static string servername="Server";
	private string password;
	public static int thisfrequency;
	public GameObject servernameinput, passwordinput;
	private bool requirespassword;
	public GameObject serverprefab, parent;
	public NetworkDiscovery netdiscover;
	public GameObject background;
	void Start () {
		Initialize();
		StartAsClient();
		background=GameObject.FindWithTag("network");
		parent=GameObject.FindWithTag("clientstuff");
		serverprefab= GameObject.FindWithTag("serverprefab");
		servernameinput=GameObject.FindWithTag("nameinput");
		passwordinput=GameObject.FindWithTag("passwordinput");
	}
	public void createserver (){
		// This four-digit room number is the prefix that clients and the host use to filter each
		// other's packets.
		thisfrequency=Random.Range(1000,9999);
		PDAchat.isaserver=true;
	}
	public void initalizeserver (){
		servername=servernameinput.GetComponent<InputField>().text;
		password=passwordinput.GetComponent<InputField>().text;
		if (password!=string.Empty){
			requirespassword=true;
		}
		StopBroadcast();
		// Packet layout: two-digit header length, then the header "freq nameLength name" with
		// three trailing spaces, then the chat text. For "Server", header is "1234 6 Server   " (16
		// chars), so data starts "161234 6 Server   ".
		string header=thisfrequency+" "+ servername.Length  +" " +servername + "   ";
		PDAchat.chatstring="Server initalized.  Name: " + servername + ".\nPassword required: "+ requirespassword+".\n";
		// The two-digit prefix assumes the header is 10 to 99 characters long. The receiver reads
		// exactly two characters.
		broadcastData = header.Length+header+PDAchat.chatstring;
		// The transport is restarted before broadcasting again, because broadcastData is taken
		// when broadcasting starts.
		NetworkTransport.Shutdown();
		NetworkTransport.Init();
		Initialize();
		StartAsServer();
	}
	public void endserver (){
		Destroy(netdiscover);
		StopBroadcast();
		NetworkTransport.Shutdown();
		NetworkTransport.Init();
		Initialize();
		StartAsClient();
		PDAchat.isaserver=false;
	}
	public void sendmessage(){
		if (PDAchat.isaserver){
			StopBroadcast();
			NetworkTransport.Shutdown();
			NetworkTransport.Init();
			string header=thisfrequency+" "+ servername.Length  +" " +servername + "   ";
			// Discovery refuses data of 1024 characters or more, so a long chat sends only its newest part.
			string newestchat=PDAchat.chatstring.Substring(Mathf.Max(0,PDAchat.chatstring.Length-(1021-header.Length)));
			broadcastData = header.Length+header+newestchat;
			Initialize();
			StartAsServer();
			PDAchat.issendingmessage=true;
			Debug.Log("here");
		}
		else{
			StopBroadcast();
			NetworkTransport.Shutdown();
			NetworkTransport.Init();
			// A client sends the room number followed by its message. The host reads the first
			// four characters as the number, and Random.Range(1000,9999) always gives four digits.
			broadcastData = PDAchat.serverfrequency+PDAchat.sendoverstring;
			Initialize();
			StartAsServer();
			PDAchat.issendingmessage=true;
		}
	}
	public override void OnReceivedBroadcast (string fromAddress, string data) { 
		if (data==null){
			return;
		}
		if (!PDAchat.isaserver){
			if (data.Length<2){
				return;
			}
			int headerlength=0;
			// Only a host's packet is listed: a header of at least 10 characters, with the room
			// number at 2 to 5 and a space after it. A client's packet starts with its room number.
			int.TryParse(data.Substring(0,2),out headerlength);
			if (headerlength<10 || headerlength>data.Length || !int.TryParse(data.Substring(2,4),out _) || data[6]!=' '){
				return;
			}
			if (Info.hasloadedup){
				bool found=false;
				for (int i=0;i<PDAchat.serverlist.Count; i++){
					// Packets from this device's own address count as already known, so it never
					// lists itself.
					if (PDAchat.serverlist[i]== data.Substring(0,headerlength) || Network.player.ipAddress==fromAddress){
						found=true;
						break;
					}
				}
				if (!found){
					PDAchat.serverlist.Add(data.Substring(0,headerlength));
					Instantiate(serverprefab, parent.transform);
				}
				else{
					found=false;
				}
				int receivedfrequency;
				// The chat is replaced only when the packet's room number, characters 2 to 5,
				// matches the joined room. Everything after the header becomes the chat text.
				if(PDAchat.hasconnectedtoserver && data.Length>=6 && int.TryParse(data.Substring(2,4), out receivedfrequency) && PDAchat.serverfrequency == receivedfrequency){
				PDAchat.chatstring=data.Substring(headerlength,data.Length-headerlength);
				}
			}
		}
		else {
			int receivedfrequency;
			// The host appends any packet that starts with its own room number and drops
			// everything else.
			if (data.Length>=4 && int.TryParse(data.Substring(0,4), out receivedfrequency) && receivedfrequency== thisfrequency){
				PDAchat.chatstring+=data.Substring(4,data.Length-4);
			}
		}
	} 
}
