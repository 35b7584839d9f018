// Stand-in for the game server's deck area: deck contents, name, crest, a new deck page and the deck in use.
using System.Collections.Generic;

namespace GameServer
{
	public static class DeckRoutes
	{
		/// <summary>
		/// deck/setdeck (SetDeck_Request): the deck's heroes and units are stored; a hero or unit the
		/// account lacks, or a deck without heroes or units, is refused.
		/// </summary>
		[Route("deck/setdeck")]
		static object SetDeck(RouteRequest req)
		{
			SetDeck_Request body = req.Read<SetDeck_Request>();
			Account a = req.Account;
			int index = a.Decks.FindIndex(d => d.did == body.did);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown deck");
			object refused = Check(req, body.hs, body.us);
			if (refused != null)
				return refused;
			DeckInfo deck = a.Decks[index];
			deck.hs = body.hs;
			deck.us = body.us;
			a.Decks[index] = deck;
			return Answer(req, deck);
		}

		/// <summary>deck/setrtid (SaveDeckInfo_Crest_Request): the request names only the deck, so nothing is stored.</summary>
		[Route("deck/setrtid")]
		static object SetCrest(RouteRequest req)
		{
			SaveDeckInfo_Crest_Request body = req.Read<SaveDeckInfo_Crest_Request>();
			int index = req.Account.Decks.FindIndex(d => d.did == body.did);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown deck");
			return Answer(req, req.Account.Decks[index]);
		}

		/// <summary>deck/setname (SaveDeckInfo_Name_Request): an empty name or one with a space is refused.</summary>
		[Route("deck/setname")]
		static object SetName(RouteRequest req)
		{
			SaveDeckInfo_Name_Request body = req.Read<SaveDeckInfo_Name_Request>();
			Account a = req.Account;
			int index = a.Decks.FindIndex(d => d.did == body.did);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown deck");
			if (string.IsNullOrEmpty(body.name) || body.name.Contains(" "))
				return req.Error(ServerError.BadName, "bad name");
			DeckInfo deck = a.Decks[index];
			deck.name = body.name;
			a.Decks[index] = deck;
			return Answer(req, deck);
		}

		/// <summary>deck/add (SaveDeckInfo_Add_Request): a new deck page of the next id, for the fee sent (gold).</summary>
		[Route("deck/add")]
		static object Add(RouteRequest req)
		{
			SaveDeckInfo_Add_Request body = req.Read<SaveDeckInfo_Add_Request>();
			Account a = req.Account;
			if (a.Decks.Count >= HeroRoutes.CommonParam(105))
				return req.Error(ServerError.BadRequest, "no more decks");
			object refused = HeroRoutes.Pay(req, body.fee);
			if (refused != null)
				return refused;
			int did = 1;
			while (a.Decks.Exists(d => d.did == did))
				did++;
			DeckInfo deck = new DeckInfo { did = did, name = body.name ?? string.Empty, hs = body.hs ?? new List<long>(), us = body.us ?? new List<long>() };
			a.Decks.Add(deck);
			return Answer(req, deck);
		}

		/// <summary>user/setdeck (SaveUser_UseDeck_Request): the deck of this id becomes the one in use.</summary>
		[Route("user/setdeck")]
		static object UseDeck(RouteRequest req)
		{
			SaveUser_UseDeck_Request body = req.Read<SaveUser_UseDeck_Request>();
			Account a = req.Account;
			if (!a.Decks.Exists(d => d.did == body.deck))
				return req.Error(ServerError.UnknownCode, "unknown deck");
			a.User.deck = body.deck;
			return new Recv_UserInfo { rs = ResultCode.Success, sys = req.Sys(), user = a.User, grow = UserRoutes.Grow(a) };
		}

		static object Check(RouteRequest req, List<long> hs, List<long> us)
		{
			Account a = req.Account;
			if (hs == null || us == null || !hs.Exists(h => h != 0) || us.Count < 2)
				return req.Error(ServerError.BadRequest, "a deck needs a hero and a unit");
			foreach (long hero in hs)
			{
				if (hero != 0 && !a.HasHero(hero))
					return req.Error(ServerError.UnknownCode, "unknown hero " + hero);
			}
			for (int i = 0; i < us.Count; i += 2)
			{
				if (!a.Units.Contains((int)us[i]))
					return req.Error(ServerError.UnknownCode, "unknown unit " + us[i]);
			}
			return null;
		}

		static object Answer(RouteRequest req, DeckInfo deck)
		{
			return new Recv_DeckInfo { rs = ResultCode.Success, sys = req.Sys(), deck = deck, user = HeroRoutes.Props(req.Account) };
		}
	}
}
