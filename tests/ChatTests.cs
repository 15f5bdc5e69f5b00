using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : Launch {
	const string notconnected = "Not connected to valid Alterra server";
	/// <summary>What a host named Base on frequency 1234 broadcasts.</summary>
	const string hostpacket = "141234 4 Base   Server initalized.  Name: Base.\nAnn:\nhello\n";

	PDAconnect connect() {
		enter();
		play("tap plus", "tap addconnect", "scroll 1", "wait 0.1");
		return find<PDAconnect>("connector(Clone)");
	}

	static string chat() => find<Text>("chattext").text;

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
		Assert.Equal("14" + header + chat(), host.broadcastData);
		play("type messageinput hello", "tap sendmessage", "wait 0.6");
		Assert.EndsWith("Ann:\nhello\n", chat());
		Assert.Equal("14" + header + chat(), host.broadcastData);
		host.OnReceivedBroadcast("127.0.0.1", PDAconnect.thisfrequency + "Bob: \nhi\n");
		host.OnReceivedBroadcast("127.0.0.1", (PDAconnect.thisfrequency + 1) + "Eve: \nother room\n");
		play("wait 0.1");
		Assert.EndsWith("Ann:\nhello\nBob: \nhi\n", chat());
		play("tap endserver", "wait 0.1");
		Assert.False(PDAchat.isaserver);
		Assert.Equal(notconnected, chat());
	}

	[Fact]
	public void AClientListsServersJoinsOneAndSendsToItsFrequency() {
		PDAconnect client = connect();
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", "99" + hostpacket);
		client.OnReceivedBroadcast(Network.player.ipAddress, "145678 4 Self   me");
		play("wait 0.1");
		Assert.Equal(new[] { "frequency: 1234" }, servers());
		Assert.Equal("Base ", find<Serverbutton>("serverprefab(Clone)").servername.text);
		Assert.Equal(notconnected, chat());
		play("tap thisserver");
		client.OnReceivedBroadcast("127.0.0.1", hostpacket);
		client.OnReceivedBroadcast("127.0.0.1", "145678 4 Else   other room");
		play("wait 0.1");
		Assert.Equal("  Server initalized.  Name: Base.\nAnn:\nhello\n", chat());
		play("type usernameinput Bob", "type messageinput hi", "tap sendmessage");
		Assert.Equal("1234Bob: \nhi\n", client.broadcastData);
		Assert.Equal("  Server initalized.  Name: Base.\nAnn:\nhello\n", chat());
	}

	[Fact]
	public void TheDatabankHasAButtonForEachTitleAndOpensAndCloses() {
		Info.personaltitles.AddRange(new[] { "Alpha", "Beta" });
		connect();
		Assert.Equal(new[] { "Alpha", "Beta" }, PlayerLoop.objects.Where(g => g.name == "databankbuttons(Clone)").Select(g => g.GetComponent<Connectbutton>().thistext.text));
		play("tap opendatabank");
		Assert.Equal(1, find<CanvasGroup>("databankarticles").alpha);
		play("tap opendatabank");
		Assert.Equal(0, find<CanvasGroup>("databankarticles").alpha);
	}
}
