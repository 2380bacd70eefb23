// Stand-in for the Unity engine's networking. It is not a second machine: this process is the server or
// the client, and the master server keeps, in this process, the hosts registered under each type name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class NetworkView : Behaviour
{
	public bool isMine;
	public NetworkViewID viewID;
}

public struct NetworkViewID
{
	public int id;
}

public class BitStream { }

public struct NetworkMessageInfo { }

public class HostData
{
	public string gameName;
}

public enum MasterServerEvent { HostListReceived }

public static class Network
{
	public static bool isServer, isClient;
	static int views;

	public static void InitializeServer(int connections, int listenPort, bool useNat)
	{
		isServer = true;
		Engine.Broadcast("OnServerInitialized");
	}

	public static bool HavePublicAddress() => false;

	public static void Connect(HostData hostData)
	{
		isClient = true;
		Engine.Broadcast("OnConnectedToServer");
	}

	// A copy whose network views are this player's own.
	public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
	{
		var copy = (GameObject)Object.Instantiate(prefab, position, rotation);
		foreach (var view in copy.Tree().Select(g => g.GetComponent<NetworkView>()).Where(v => v != null))
		{
			view.isMine = true;
			view.viewID = new NetworkViewID { id = ++views };
		}
		return copy;
	}
}

public static class MasterServer
{
	public static Dictionary<string, List<HostData>> hosts = new Dictionary<string, List<HostData>>();
	static string requested;

	public static void RegisterHost(string gameTypeName, string gameName)
	{
		if (!hosts.ContainsKey(gameTypeName)) hosts[gameTypeName] = new List<HostData>();
		hosts[gameTypeName].Add(new HostData { gameName = gameName });
	}

	public static void RequestHostList(string gameTypeName)
	{
		requested = gameTypeName;
		Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived);
	}

	public static HostData[] PollHostList() => hosts.TryGetValue(requested, out var list) ? list.ToArray() : new HostData[0];
}
