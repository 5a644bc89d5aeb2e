// Stand-in for Rewired's ReInput: the entry to the players, made on first request by id.
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		// A new play session starts with players that hold nothing.
		static ReInput()
		{
			UnityEngine.Loop.onReset += players.byId.Clear;
		}

		public sealed class PlayerHelper
		{
			internal Dictionary<int, Player> byId = new Dictionary<int, Player>();

			public Player GetPlayer(int playerId)
			{
				Player player;
				if (!byId.TryGetValue(playerId, out player)) {
					player = new Player();
					byId[playerId] = player;
				}
				return player;
			}
		}
	}
}
