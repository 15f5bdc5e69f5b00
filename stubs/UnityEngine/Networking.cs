// A plain stand-in for the Unity engine's network discovery, not Unity itself: UDP broadcast on loopback's
// broadcast address (UNITY_BROADCAST_ADDRESS), so that every PDA on this machine hears and nothing leaves it.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking {
	public class NetworkDiscovery : MonoBehaviour {
		public int broadcastPort = 47777;
		public string broadcastData = "HELLO";
		[NonSerialized] UdpClient socket;
		[NonSerialized] Timer timer;
		[NonSerialized] readonly ConcurrentQueue<(string from, string data)> received = new ConcurrentQueue<(string, string)>();
		[NonSerialized] byte[] payload;

		/// <summary>Takes broadcastData for the next StartAsServer; data of 1024 characters or more is refused and the last taken stays.</summary>
		public void Initialize() {
			if (broadcastData.Length >= 1024) {
				Console.Error.WriteLine("NetworkDiscovery: broadcastData is too large to initialize");
				return;
			}
			payload = Encoding.UTF8.GetBytes(broadcastData);
		}

		/// <summary>Listens; each packet goes to OnReceivedBroadcast on the frame loop.</summary>
		public void StartAsClient() {
			StopBroadcast();
			socket = new UdpClient();
			socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			socket.Client.Bind(new IPEndPoint(IPAddress.Any, broadcastPort));
			UdpClient listener = socket;
			new Thread(() => {
				try {
					while (true) {
						IPEndPoint from = null;
						byte[] packet = listener.Receive(ref from);
						received.Enqueue((from.Address.ToString(), Encoding.UTF8.GetString(packet)));
					}
				}
				// The socket was closed by StopBroadcast, which ends the loop however it shows here.
				catch (Exception e) when (e is ObjectDisposedException || e is SocketException || e is NullReferenceException) {
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>Sends the data that Initialize took at once, then about once a second until StopBroadcast.</summary>
		public void StartAsServer() {
			StopBroadcast();
			UdpClient sender = socket = new UdpClient { EnableBroadcast = true };
			byte[] data = payload;
			var to = new IPEndPoint(IPAddress.Parse(Environment.GetEnvironmentVariable("UNITY_BROADCAST_ADDRESS") ?? "127.255.255.255"), broadcastPort);
			timer = new Timer(_ => {
				try {
					sender.Send(data, data.Length, to);
				}
				catch (Exception e) when (e is ObjectDisposedException || e is NullReferenceException) {
				}
			}, null, 0, 1000);
		}

		public void StopBroadcast() {
			timer?.Dispose();
			socket?.Dispose();
			timer = null;
			socket = null;
		}

		void Update() {
			while (received.TryDequeue(out var packet)) {
				OnReceivedBroadcast(packet.from, packet.data);
			}
		}

		public virtual void OnReceivedBroadcast(string fromAddress, string data) {
		}

		internal override void ondestroy() => StopBroadcast();
	}

	public static class NetworkTransport {
		public static void Init() {
		}

		public static void Shutdown() {
		}
	}
}
