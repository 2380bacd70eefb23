/*
 * Runs a legacy Unity networking lobby. While this peer is neither client nor server, OnGUI shows
 * Start Server and Refresh Hosts buttons, plus one join button per host in hostList.
 * OnMasterServerEvent fills hostList when the master server answers a refresh. Server
 * initialization and client connection both call SpawnPlayer, so each peer instantiates its own
 * networked player.
 */
using UnityEngine;

[System.Serializable]
public class NetworkScript :MonoBehaviour {
    	private string typeName = "CubeStacker";
    	private string gameName = "CubeStackerRoom";
    	private HostData[] hostList;
    	public GameObject playerPrefab;

	public virtual void StartServer() {
		// Allows up to 4 connections on port 25000, and asks for NAT punchthrough only when this
		// machine has no public address.
		Network.InitializeServer(4, 25000, !Network.HavePublicAddress());
		MasterServer.RegisterHost(typeName, gameName);
	}

	public virtual void OnServerInitialized() {
		SpawnPlayer();
		Debug.Log("Server Initializied");
	}
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void OnGUI () {
		if (!Network.isClient && !Network.isServer){
			if (GUI.Button(new Rect(100, 100, 250 ,100), "Start Server")){
				StartServer();
			}
			if (GUI.Button(new Rect(100, 250, 250 , 100), "Refresh Hosts")){
				RefreshHostList();
			}
			
			if (hostList != null){
				for (var i = 0; i < hostList.Length; i++){
					if (GUI.Button(new Rect(400, 100 + (110 * i), 300, 100), hostList[i].gameName)){
						JoinServer(hostList[i]);
					}
				}
				
			}
		}
	}

	public virtual void RefreshHostList() {
		MasterServer.RequestHostList(typeName);
	}

	public virtual void OnMasterServerEvent(MasterServerEvent msEvent) {
		if (msEvent == MasterServerEvent.HostListReceived)
			hostList = MasterServer.PollHostList();
	}

	public virtual void JoinServer(HostData hostData) {
		Network.Connect(hostData);
	}
	
	public virtual void OnConnectedToServer() {
		SpawnPlayer();
		Debug.Log("Server Joined");
	}
	
	public virtual void SpawnPlayer() {
		Network.Instantiate(playerPrefab, new Vector3(0, 5, 0), Quaternion.identity, 0);
	}
	
}
