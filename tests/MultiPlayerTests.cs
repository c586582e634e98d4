/*
 * Drives the Bluetooth multiplayer menu, lobby and game through command lines run by Play.Run.
 * "press" and "back" work the UI, "step N" runs frames, and lines starting with "peer" stand for
 * what the other phones do. The checks read UI texts, the loaded level, or lines in Output such as
 * "rpc Target: Method(args)" for each RPC this phone sends. The helpers reach a known lobby or
 * game state by a fixed order of commands, and the tests build on that state.
 */
using System.Linq;
using LostPolygon.AndroidBluetoothMultiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiPlayerTests : Play
{
	/// <summary>
	/// Me is this phone's address, as the first Mac line shows; the other addresses play the remote
	/// phones.
	/// </summary>
	const string Me = "00:1A:7D:DA:71:13", Peer = "AA:BB:CC:DD:EE:FF", Other = "11:22:33:44:55:66",
		Third = "22:22:33:44:55:66", Fourth = "33:22:33:44:55:66";

	static string TextOf(string name) => Get<Text>(name).text;
	static Button Button(string name) => Get<Button>(name);

	/// <summary>
	/// Bluetooth needs three frames after MultiPlayer is pressed before Create or Join respond, and
	/// the lobby texts are read only after the 60 steps.
	/// </summary>
	static void Lobby(string button)
	{
		Run("press MultiPlayer", "step 3", "press " + button, "step 60");
	}

	/// <summary>The host with one other phone, Bob, in the game's first frame.</summary>
	static void HostGame()
	{
		Lobby("Create");
		Run("peer join " + Peer + " Pixel Bob", "step 60", "press StartGame", "step 2");
	}

	static void ClientGame()
	{
		Lobby("Join");
		// The StartGame RPC carries the names, joined by escaped newlines, and the player count,
		// here 2.
		Run("peer pick " + Other + " HostPhone", "step", @"peer rpc RPCLobby_StartGame Ann\nPlayer2\n 2", "step 2");
	}

	[Fact]
	public void The_menu_buttons_wait_for_Bluetooth()
	{
		// Only two of the three frames Bluetooth needs have run, so both buttons must still be
		// off.
		Run("press MultiPlayer", "step 2");
		Assert.False(Button("Create").interactable);
		Assert.False(Button("Join").interactable);
		Run("step");
		Assert.Contains("toast: Bluetooth initialized", Output);
		Assert.True(Button("Create").interactable);
		Assert.True(Button("Join").interactable);
	}

	[Fact]
	public void Without_an_adapter_the_player_goes_back_to_MainMenu()
	{
		AndroidBluetoothMultiplayer.AdapterPresent = false;
		Run("press MultiPlayer", "step 3");
		Assert.Contains("toast: Bluetooth failed", Output);
		Assert.Equal("MainMenu", Level);
	}

	[Fact]
	public void The_host_lists_the_phones_and_starts_the_game_with_their_names()
	{
		Lobby("Create");
		// With only this phone in the lobby, StartGame is off, and pressing it anyway must leave
		// the level unchanged.
		Assert.False(Button("StartGame").interactable);
		Run("press StartGame", "step");
		Assert.Equal("MultiPlayer_Lobby", Level);

		Run("peer join " + Peer + " Pixel Bob", "step 60");
		// Each list has one newline-ended line per phone in join order, and this phone is Player1.
		Assert.Equal("Player1\nBob\n", TextOf("Username"));
		Assert.Equal(Me + "\n" + Peer + "\n", TextOf("Mac"));
		Assert.Equal("ThisPhone\nPixel\n", TextOf("Device"));
		Assert.True(Button("StartGame").interactable);

		// Nokia gave no name, so it is listed by its place as Player3. A fifth phone is refused
		// because the lobby holds four.
		Run("peer join " + Other + " Nokia", "peer join " + Third + " Moto Cy", "step 60");
		Assert.Equal("Player1\nBob\nPlayer3\nCy\n", TextOf("Username"));
		Run("peer join " + Fourth + " Sony Dan");
		Assert.Contains("this phone is not listening", Output);

		Run("press StartGame", "step 2");
		// The other phones get the names and the count 4, the game keeps the same names, and
		// Life12 starts on.
		Assert.Contains(@"rpc Others: RPCLobby_StartGame(Player1\nBob\nPlayer3\nCy\n, 4)", Output);
		Assert.Equal("MultiPlayer_Game", Level);
		Assert.NotNull(GameObject.Find("NetworkView"));
		Assert.Equal("Player1\nBob\nPlayer3\nCy\n", TextOf("Username"));
		Assert.True(Get<Image>("Life12").enabled);
	}

	[Fact]
	public void A_phone_with_no_name_is_listed_as_PlayerN_and_one_that_leaves_the_lobby_is_not()
	{
		Lobby("Create");
		// Nokia stays Player3 although it ends up in the second row, so the number comes from its
		// join order, not its row.
		Run("peer join " + Peer + " Pixel Bob", "peer join " + Other + " Nokia", "peer leave " + Peer, "step 60");
		Assert.Equal("Player1\nPlayer3\n", TextOf("Username"));
		Assert.Equal(Me + "\n" + Other + "\n", TextOf("Mac"));
	}

	[Fact]
	public void A_full_lobby_opens_again_when_a_phone_leaves_and_names_and_lives_keep_to_their_phones()
	{
		Lobby("Create");
		Run("peer join " + Peer + " Pixel Bob", "peer join " + Other + " Nokia", "peer join " + Third + " Moto Cy",
			"peer leave " + Peer, "peer join " + Fourth + " Sony Dan", "step 60");
		// Bob's leaving frees a place, and Dan takes the fourth.
		Assert.Equal("Player1\nPlayer3\nCy\nDan\n", TextOf("Username"));
		Run("press StartGame", "step 2", "peer leave " + Fourth);
		// Dan leaving mid-game is broadcast as a lives update in which only the fourth row is
		// struck through.
		Assert.Contains(@"rpc AllBuffered: RPCGame_UpdateLifes(11, \n\n\n--------------------\n)", Output);
	}

	[Fact]
	public void Names_keep_to_their_phones_when_they_come_late_twice_or_never()
	{
		Lobby("Create");
		// Third joins with no player name and leaves, with an empty device name, before any frame.
		// Peer joins without a name, which then arrives twice by RPC. The duplicate must add no
		// row, and Third must not be listed.
		AndroidBluetoothMultiplayer.ClientJoins(new BluetoothDevice(Third, "Moto"));
		AndroidBluetoothMultiplayer.ClientLeaves(new BluetoothDevice(Third, ""));
		AndroidBluetoothMultiplayer.ClientJoins(new BluetoothDevice(Peer, "Pixel"));
		Run("peer join " + Other + " Nokia Cy", "peer rpc RPCLobby_GetGameName Bob " + Peer, "peer rpc RPCLobby_GetGameName Bob " + Peer, "step 60");
		Assert.Equal("Player1\nBob\nCy\n", TextOf("Username"));
	}

	[Fact]
	public void A_client_joins_a_host_plays_the_plane_sent_to_it_and_leaves_when_the_host_drops()
	{
		Lobby("Join");
		Run("peer pick " + Other + " HostPhone", "step");
		// On joining, the client asks the host for the game name, sending its player name (empty
		// here) and its own address.
		Assert.Contains("rpc Server: RPCLobby_GetGameName(, " + Me + ")", Output);
		// GetView carries the names, addresses and device names as newline-ended lists.
		Run(@"peer rpc RPCLobby_GetView Ann\nPlayer2\n " + Other + @"\n" + Me + @"\n HostPhone\nThisPhone\n", "step 60");
		Assert.Equal("Ann\nPlayer2\n", TextOf("Username"));
		Assert.Equal("HostPhone\nThisPhone\n", TextOf("Device"));

		Run(@"peer rpc RPCLobby_StartGame Ann\nPlayer2\n 2", "step 2");
		Assert.Equal("MultiPlayer_Game", Level);
		Run("peer rpc RPCGame_SendPlaneTo " + Me + " -2 300", "step 10");
		// At speed 300 the plane covers 6 units a second, 0.12 per step from x -11, and its y is
		// the height that was sent.
		Assert.Equal(-11f + 10 * 6 * 0.02f, GameObject.Find("Plane").transform.position.x, 3);
		Assert.Equal(-2f, GameObject.Find("Plane").transform.position.y);
		Run("hit StrawCollider1");
		// A hit reports this phone's address and the lives it has left, 2, to the server.
		Assert.Contains("rpc Server: RPCGame_LostLife(" + Me + ", 2)", Output);

		Run("peer drop", "step");
		// A dropped host sends the client back to the multiplayer menu with a toast.
		Assert.Contains("toast: Connection failed", Output);
		Assert.Equal("MultiPlayer_Menu", Level);
	}

	[Fact]
	public void A_client_flies_only_its_own_plane_sends_its_pass_to_the_server_and_sees_the_ad_when_it_wins()
	{
		ClientGame();
		Run("peer rpc RPCGame_SendPlaneTo " + Other + " -2 300", "step 10");
		// A plane sent to another address leaves this phone's plane at its start x.
		Assert.Equal(-11f, GameObject.Find("Plane").transform.position.x);
		Run("peer rpc RPCGame_SendPlaneTo " + Me + " -1 300", "step 200");
		// After its pass, the client reports the height and speed to the server only.
		Assert.Contains("rpc Server: RPCGame_FlightFinished(-1, 300)", Output);
		Run("peer rpc RPCGame_PlayerHasWon " + Me, "step");
		Assert.Equal("You Won!", TextOf("EndMessage"));
		Assert.Contains("ad: interstitial", Output);
	}

	[Fact]
	public void The_host_sends_a_finished_pass_on_and_gets_the_plane_back()
	{
		HostGame();
		// The 330 frames cover the host's own first pass; the plane is then sent to Bob at height
		// -2.2 and speed 200.
		Engine.Step(50 + 280);
		Assert.Contains("rpc AllBuffered: RPCGame_SendPlaneTo(" + Peer + ", -2.2, 200)", Output);
		// The icon sits at -90 while Bob has the plane and goes back to -40 once his pass is
		// reported finished.
		Assert.Equal(-90f, Get<RectTransform>("PlaneIcon").anchoredPosition.y);

		Run("peer rpc RPCGame_FlightFinished -1 250");
		Assert.Equal(-40f, Get<RectTransform>("PlaneIcon").anchoredPosition.y);
		Engine.Step();
		// The reported pass sets the host's next flight: speed 250 is 5 units a second, 0.1 per
		// step, at height -1.
		Assert.Equal(-11f + 5 * 0.02f, GameObject.Find("Plane").transform.position.x, 3);
		Assert.Equal(-1f, GameObject.Find("Plane").transform.position.y);
	}

	[Fact]
	public void The_plane_is_faster_after_each_round()
	{
		HostGame();
		for (int pass = 1; pass <= 4; pass++)
		{
			int sent = 0;
			// Waits until the Nth SendPlaneTo for Bob is printed, then answers that pass as
			// finished.
			StepUntil(() => (sent = Output.Split("RPCGame_SendPlaneTo(" + Peer).Length - 1) == pass);
			// The first three passes to Bob still fly at 200; the check after the loop finds 220
			// only on the fourth.
			if (pass == 3) Assert.DoesNotContain("220)", Output);
			Run("peer rpc RPCGame_FlightFinished -2.2 200");
		}
		Assert.Contains("RPCGame_SendPlaneTo(" + Peer + ", -2.2, 220)", Output);
	}

	[Fact]
	public void A_lost_life_turns_off_that_heart_and_the_last_player_left_wins()
	{
		HostGame();
		// Bob's hearts start at Life4. With 2 lives left his first heart goes off and the next
		// stays on. At 0 lives his row is struck out, and the host, the last player left, wins
		// without the interstitial.
		Run("peer rpc RPCGame_LostLife " + Peer + " 2");
		Assert.False(Get<Image>("Life4").enabled);
		Assert.True(Get<Image>("Life5").enabled);
		Run("peer rpc RPCGame_LostLife " + Peer + " 0");
		Assert.Equal("\n--------------------\n", TextOf("DeleteText"));
		Assert.Equal("You Won!", TextOf("EndMessage"));
		Assert.DoesNotContain("ad: interstitial", Output);
	}

	[Fact]
	public void A_host_that_loses_its_lives_loses_and_the_other_wins()
	{
		HostGame();
		// The 60 steps between hits let the next straw collider come back, which the single-player
		// tests time at between 30 and 60 frames.
		for (int i = 1; i <= 3; i++) Run("hit StrawCollider" + i, "step 60");
		Assert.Equal("You lose!", TextOf("EndMessage"));
		Assert.False(Get<Image>("Life1").enabled);
		// The host's loss is broadcast as a win for Bob.
		Assert.Contains("rpc AllBuffered: RPCGame_PlayerHasWon(" + Peer + ")", Output);
	}

	[Fact]
	public void The_plane_goes_on_once_when_its_player_loses_the_last_life_or_leaves()
	{
		Lobby("Create");
		Run("peer join " + Peer + " Pixel Bob", "peer join " + Other + " Nokia Cy", "peer join " + Third + " Moto Dan",
			"step 60", "press StartGame", "step 2");
		// The host's three lost lives send the plane to Bob, and Bob leaving sends it on to Cy.
		// Exactly these two sends must appear, with no repeat.
		for (int i = 1; i <= 3; i++) Run("hit StrawCollider" + i, "step 60");
		Run("peer leave " + Peer);
		Assert.Equal(new[] { "rpc AllBuffered: RPCGame_SendPlaneTo(" + Peer + ", -2.2, 200)", "rpc AllBuffered: RPCGame_SendPlaneTo(" + Other + ", -2.2, 200)" },
			Output.Split('\n').Where(line => line.Contains("RPCGame_SendPlaneTo")));
	}

	[Fact]
	public void A_phone_that_leaves_the_game_counts_as_out()
	{
		HostGame();
		Run("peer leave " + Peer);
		// Bob leaving makes the host the last player in.
		Assert.Equal("You Won!", TextOf("EndMessage"));
	}

	[Fact]
	public void Leaving_the_game_drops_the_connection_and_frees_Bluetooth_for_the_next_lobby()
	{
		HostGame();
		// Back closes the game and its network view. One step later, Create must make this phone a
		// server again, with only its own address listed.
		Run("back", "step");
		Assert.Equal("MultiPlayer_Menu", Level);
		Assert.Null(GameObject.Find("NetworkView"));
		Assert.False(Network.isServer);
		Run("step", "press Create", "step 2");
		Assert.True(Network.isServer);
		Assert.Equal(Me + "\n", TextOf("Mac"));
	}
}
