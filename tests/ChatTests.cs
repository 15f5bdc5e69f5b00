/*
 * Tests the connector page's chat, once as a host and once as a client. Incoming packets are fed
 * straight into PDAconnect.OnReceivedBroadcast. Outgoing ones are caught by an Ear, a
 * NetworkDiscovery client that records every packet it hears. connect() enters the HUD, adds a
 * connector page, scrolls to it and returns its PDAconnect. Host packets are "14", the frequency,
 * " 4 ", the name, three spaces and then the whole chat log. A chat message is the frequency
 * followed by "user: \nmessage\n".
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class ChatTests : Launch {
	/// <summary>
	/// The chat text shown whenever no server is hosted or joined.
	/// </summary>
	const string notconnected = "Not connected to valid Alterra server";
	/// <summary>What a host named Base on frequency 1234 broadcasts.</summary>
	const string hostpacket = "141234 4 Base   Server initalized.  Name: Base.\nAnn:\nhello\n";

	/// <summary>Another device on the network, which keeps every packet it hears.</summary>
	class Ear : NetworkDiscovery {
		public List<string> heard = new List<string>();

		public override void OnReceivedBroadcast(string fromAddress, string data) => heard.Add(data);
	}

	static Ear listen() {
		Ear ear = new GameObject("ear").AddComponent<Ear>();
		ear.StartAsClient();
		return ear;
	}

	/// <summary>Lets real time pass until the ear has heard a packet, for at most a second.</summary>
	static List<string> heard(Ear ear) {
		// At most 100 rounds of 10 ms of real time. Frame(0) runs frames without advancing game
		// time, so the broadcast can be received.
		for (int i = 0; i < 100 && ear.heard.Count == 0; i++) {
			Thread.Sleep(10);
			PlayerLoop.Frame(0);
		}
		return ear.heard;
	}

	PDAconnect connect() {
		enter();
		play("tap plus", "tap addconnect", "scroll 1", "wait 0.1");
		return find<PDAconnect>("connector(Clone)");
	}

	static string chat() => find<Text>("chattext").text;

	/// <summary>
	/// Reads the info text of each server button the client has listed, in object order.
	/// </summary>
	static string[] servers() => PlayerLoop.objects.Where(g => g.name == "serverprefab(Clone)").Select(g => g.GetComponent<Serverbutton>().serverinfo.text).ToArray();

	[Fact]
	public void AHostBroadcastsItsChatAndTakesMessagesSentToItsFrequency() {
		PDAconnect host = connect();
		play("tap createserver", "wait 0.1");
		Assert.InRange(PDAconnect.thisfrequency, 1000, 9998);
		Assert.Equal(1, find<CanvasGroup>("serverstuff").alpha);
		string header = PDAconnect.thisfrequency + " 4 Base   ";
		play("type nameinput Base", "type passwordinput secret", "type usernameinput Ann", "tap initalizeserver", "wait 0.1");
		Assert.Equal("Server initalized.  Name: Base.\nPassword required: True.\n", chat());
		// The broadcast carries the fixed prefix, the header and the entire chat, so every message
		// that is sent is rebroadcast with the full log.
		Assert.Equal("14" + header + chat(), host.broadcastData);
		play("type messageinput hello", "tap sendmessage", "wait 0.6");
		Assert.EndsWith("Ann:\nhello\n", chat());
		Assert.Equal("14" + header + chat(), host.broadcastData);
		Ear ear = listen();
		// A 1000-character message still reaches the ear whole: the last packet is checked at both
		// its start and its end.
		string longmessage = new string('x', 1000);
		play("type messageinput " + longmessage, "tap sendmessage", "wait 0.2");
		Assert.EndsWith("Ann:\n" + longmessage + "\n", chat());
		Assert.StartsWith("14" + header, heard(ear).Last());
		Assert.EndsWith(longmessage + "\n", heard(ear).Last());
		// A message on the host's own frequency is appended to the chat. The one on frequency + 1
		// is ignored.
		host.OnReceivedBroadcast("127.0.0.1", PDAconnect.thisfrequency + "Bob: \nhi\n");
		host.OnReceivedBroadcast("127.0.0.1", (PDAconnect.thisfrequency + 1) + "Eve: \nother room\n");
		play("wait 0.1");
		Assert.EndsWith(longmessage + "\nBob: \nhi\n", chat());
		play("tap endserver", "wait 0.1");
		Assert.False(PDAchat.isaserver);
		Assert.Equal(notconnected, chat());
	}

	[Fact]
	public void AClientListsServersJoinsOneAndSendsToItsFrequency() {
		PDAconnect client = connect();
		// The same host packet is sent twice but listed once. The "99"-prefixed packet, the packet
		// from the device's own address and the plain chat message add no server, so exactly one
		// button is left.
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", "99" + hostpacket);
		client.OnReceivedBroadcast(Network.player.ipAddress, "145678 4 Self   me");
		client.OnReceivedBroadcast("127.0.0.1", "1234Eve: \nanother client\n");
		play("wait 0.1");
		Assert.Equal(new[] { "frequency: 1234" }, servers());
		Assert.Equal("Base ", find<Serverbutton>("serverprefab(Clone)").servername.text);
		Assert.Equal(notconnected, chat());
		// Once joined, the chat copies the joined host's log, starting with two spaces. A packet
		// from another frequency, 5678, leaves it alone.
		play("tap thisserver");
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", "145678 4 Else   other room");
		play("wait 0.1");
		Assert.Equal("  Server initalized.  Name: Base.\nAnn:\nhello\n", chat());
		Ear ear = listen();
		play("type usernameinput Bob", "type messageinput hi", "tap sendmessage", "wait 0.2");
		// The client broadcasts only its frequency-addressed message, and its own chat does not
		// change until the host echoes it back.
		Assert.Equal(new[] { "1234Bob: \nhi\n" }, heard(ear));
		Assert.Equal("  Server initalized.  Name: Base.\nAnn:\nhello\n", chat());
	}

	[Fact]
	public void TheDatabankHasAButtonForEachTitleAndOpensAndCloses() {
		// Titles are added before the page is built, so one button appears per title, in list
		// order.
		Info.personaltitles.AddRange(new[] { "Alpha", "Beta" });
		connect();
		Assert.Equal(new[] { "Alpha", "Beta" }, PlayerLoop.objects.Where(g => g.name == "databankbuttons(Clone)").Select(g => g.GetComponent<Connectbutton>().thistext.text));
		play("tap opendatabank");
		Assert.Equal(1, find<CanvasGroup>("databankarticles").alpha);
		play("tap opendatabank");
		Assert.Equal(0, find<CanvasGroup>("databankarticles").alpha);
	}
}
