// Stand-in for the game server's supply area: the account's supply slots, their timers, completion and new slots.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public static class SupplyRoutes
	{
		/// <summary>The account's supply slots (Recv_Packet_Supply_Info), d the seconds left.</summary>
		[Route("supply/get")]
		static object Get(RouteRequest req)
		{
			return new Recv_Supply_Get { rs = ResultCode.Success, sys = req.Sys(), slots = Slots(req.Account) };
		}

		/// <summary>
		/// Starts a supply in an empty slot (Supply_Info: slot, fee): an unknown or busy slot, or too little
		/// of the fee, is refused. The slot gets the next reward of normalListInfo (item slot) or
		/// heroListInfo (hero slot) and its duration.
		/// </summary>
		[Route("supply/request")]
		static object Request(RouteRequest req)
		{
			Supply_Info body = req.Read<Supply_Info>();
			Account a = req.Account;
			int index = a.SupplySlots.FindIndex(s => s.s == body.slot);
			if (index < 0)
				return req.Error(ServerError.UnknownCode, "unknown slot " + body.slot);
			SupplySlot slot = a.SupplySlots[index];
			if (slot.r != 0)
				return req.Error(ServerError.BadRequest, "slot busy");
			List<JsonData> rows = TableData.Rows(slot.t == (int)SupplySlotType.Hero ? "heroListInfo" : "normalListInfo");
			if (rows.Count == 0)
				return req.Error(ServerError.UnknownCode, "no supply table");
			object refused = ShopRoutes.Pay(req, body.fee);
			if (refused != null)
				return refused;

			JsonData row = rows[a.Supplies++ % rows.Count];
			slot.r = (int)TableData.Long(row, "reward");
			slot.d = (int)TableData.Long(row, "duration");
			a.SupplySlots[index] = slot;
			a.SupplyEnds[slot.s] = Reply.Now() + slot.d;
			return new Recv_Supply_Request { rs = ResultCode.Success, sys = req.Sys(), slot = new List<SupplySlot> { Left(a, slot) }, items = FeeItems(a, body.fee), user = UserRoutes.Property(a) };
		}

		/// <summary>
		/// Takes a supply (Supply_Info: slot, fee): an empty slot, or one still running with no fee (the
		/// rush ticket), is refused. The reward reaches the account (equipment, or one hero token) and the
		/// slot is empty again.
		/// </summary>
		[Route("supply/complete")]
		static object Complete(RouteRequest req)
		{
			Supply_Info body = req.Read<Supply_Info>();
			Account a = req.Account;
			int index = a.SupplySlots.FindIndex(s => s.s == body.slot);
			if (index < 0 || a.SupplySlots[index].r == 0)
				return req.Error(ServerError.BadRequest, "nothing in slot " + body.slot);
			SupplySlot slot = a.SupplySlots[index];
			if (Left(a, slot).d > 0 && (body.fee == null || body.fee.Count == 0))
				return req.Error(ServerError.BadRequest, "not finished");
			object refused = ShopRoutes.Pay(req, body.fee);
			if (refused != null)
				return refused;

			List<ItemInfo> items = FeeItems(a, body.fee);
			List<EquipInfo> equips = new List<EquipInfo>();
			ShopRoutes.Give(a, slot.r, 1, items, equips);
			slot.r = 0;
			slot.d = 0;
			a.SupplySlots[index] = slot;
			a.SupplyEnds.Remove(slot.s);
			return new Recv_Supply_Complete { rs = ResultCode.Success, sys = req.Sys(), slot = new List<SupplySlot> { slot }, items = items, equips = equips, hero = new HeroInfo() };
		}

		/// <summary>
		/// A new item slot (Supply_Info: slot = the next slot number, fee in diamonds): another number or
		/// too few diamonds is refused.
		/// </summary>
		[Route("supply/extend")]
		static object Extend(RouteRequest req)
		{
			Supply_Info body = req.Read<Supply_Info>();
			Account a = req.Account;
			int next = a.SupplySlots.FindAll(s => s.t != (int)SupplySlotType.Hero).Count + 1;
			if (body.slot != next || a.SupplySlots.Exists(s => s.s == body.slot))
				return req.Error(ServerError.BadRequest, "not the next slot");
			object refused = ShopRoutes.Pay(req, body.fee);
			if (refused != null)
				return refused;
			SupplySlot slot = new SupplySlot { s = body.slot, t = 0, r = 0, d = 0 };
			a.SupplySlots.Add(slot);
			return new Recv_Supply_Extend { rs = ResultCode.Success, sys = req.Sys(), slot = new List<SupplySlot> { slot }, user = UserRoutes.Property(a) };
		}

		static List<SupplySlot> Slots(Account a)
		{
			return a.SupplySlots.ConvertAll(s => Left(a, s));
		}

		/// <summary>The slot with d = the seconds left until its supply is done.</summary>
		static SupplySlot Left(Account a, SupplySlot slot)
		{
			long end;
			if (slot.r != 0 && a.SupplyEnds.TryGetValue(slot.s, out end))
				slot.d = (int)Math.Max(0, end - Reply.Now());
			return slot;
		}

		/// <summary>The item stacks a fee changed (tickets), as the client stores them.</summary>
		static List<ItemInfo> FeeItems(Account a, List<Fee> fees)
		{
			List<ItemInfo> items = new List<ItemInfo>();
			if (fees == null)
				return items;
			foreach (Fee fee in fees)
			{
				if (fee.type > ShopRoutes.Essence)
					items.Add(new ItemInfo { c = fee.type, t = a.ItemCount(fee.type) });
			}
			return items;
		}
	}
}
