/// <summary>Row of table "gachaInfo": Gacha (supply) offer: icon, payment type and price.</summary>
public class gachaInfo
{
	public long code;
	public string icon;
	public string paymentTpe;
	public int price;
}
