namespace Welvevio.Lunch_Picker
{
	/// <summary>
	/// The payment limits LimitAvailableRestaurants applies. 0, the default, means no limit.
	/// </summary>
	public enum PaymentType
	{
		NoMoneyCorpOnly = 1,
		NoCorpOnly = 2,
		CorpOnly = 3,
		MoneyCorpOnly = 4,
		MoneyOnly = 5
	}
}
