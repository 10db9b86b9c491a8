/*
 * Holds tunable menu values set in the Unity Inspector and builds per-ship cost data from a table.
 * The constructor walks ShipInfoTable.Instance.Rows and copies each row's scalar fields into a
 * ShipData. It then parses the row's nine comma-separated cost strings into int lists with
 * ParseStringToIntList. The serializable purchase and consumable classes back arrays edited in the
 * Inspector; MenuSlotBar.SetData reads ConsumableData.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleFu;

public class MenuDataDefaults : MonoBehaviour
{
	public bool forceUseDefaults = false;
	public int hardCurrency;
	public int softCurrency;
	public int steamSoftCurrency;
	public int singleCurrency;
	public int consumableACount;
	public int consumableBCount;
	public int consumableCCount;

	public float reviveButtonTimer;

	public int minLevelToShowAds = 2;

	public int bonusStarPercentage = 101;
	public int hitBonusPercentCost = 5;
	public float reloadSpeedAddPercentage = 0.05f; // 5%
	public int repairUnitCost = 50;
	public int repairUnitSeconds = 5;
	public int reviveCost = 100;
	public int convertFromHard = 5;
	public int convertToSoft = 500;
	public int[] flagShipOrder = new int[]{0, 1, 2, 3, 4}; // default order
	public int[] supportShipOrder = new int[]{0, 1, 2, 3}; // default order

	public bool everyplayEnabled = false;

	public float musicVolume = 0.7f;
	public float masterVolume = 1f;

	/// <summary>
	/// One ship's costs and stat maximums; each list holds the parsed cost steps for one stat in
	/// one of three currency sets: standard, steam and single.
	/// </summary>
	public class ShipData
	{
		public string name;
		public int maxHealth;
		public int maxReloadSpeed;
		public int maxAmmo;
		public int hardCurrencyCost;
		public int softCurrencyCost;
		public int steamCost;
		public int singleCost;

		public string iconName;
		/// <summary>
		/// Lists start empty and are only appended to by ParseStringToIntList, so they hold exactly
		/// the parsed numbers.
		/// </summary>
		public List<int> healthCost = new List<int>();
		public List<int> reloadCost = new List<int>();
		public List<int> ammoCost = new List<int>();
		public List<int> steamHealthCost = new List<int>();
		public List<int> steamReloadCost = new List<int>();
		public List<int> steamAmmoCost = new List<int>();
		public List<int> singleHealthCost = new List<int>();
		public List<int> singleReloadCost = new List<int>();
		public List<int> singleAmmoCost = new List<int>();
	}

	[SerializeField]
	public List<ShipData> shipData = new List<ShipData>();

	/// <summary>
	/// Runs at construction, so ShipInfoTable.Instance must be usable at that point; one ShipData
	/// is added per row, in row order.
	/// </summary>
	public MenuDataDefaults()
	{
		foreach (ShipInfoTableRow item in ShipInfoTable.Instance.Rows)
		{
			ShipData sd = new ShipData
			{
				name = item._NAME,
				hardCurrencyCost = item._HARDCOST,
				softCurrencyCost = item._SOFTCOST,
				steamCost = item._STEAMCOST,
				singleCost = item._SINGLECOST,
				maxHealth = item._MAXHEALTH,
				maxReloadSpeed = item._MAXRELOAD,
				maxAmmo = item._MAXAMMO,
				iconName = item._ICONNAME
			};

			ParseStringToIntList(item._HEALTHCOSTS, ref sd.healthCost);
			ParseStringToIntList(item._RELOADCOSTS, ref sd.reloadCost);
			ParseStringToIntList(item._AMMOCOSTS, ref sd.ammoCost);
			ParseStringToIntList(item._STEAMHEALTHCOSTS, ref sd.steamHealthCost);
			ParseStringToIntList(item._STEAMRELOADCOSTS, ref sd.steamReloadCost);
			ParseStringToIntList(item._STEAMAMMOCOSTS, ref sd.steamAmmoCost);
			ParseStringToIntList(item._SINGLEHEALTHCOSTS, ref sd.singleHealthCost);
			ParseStringToIntList(item._SINGLERELOADCOSTS, ref sd.singleReloadCost);
			ParseStringToIntList(item._SINGLEAMMOCOSTS, ref sd.singleAmmoCost);

			shipData.Add(sd);
		}
	}

	/// <summary>
	/// Splits on commas and keeps only the pieces that int.TryParse accepts, so "10,20,,x,30"
	/// appends 10, 20 and 30, and blank or non-numeric pieces are dropped without error. Values are
	/// appended to the list rather than replacing it, and a null string throws at Split.
	/// </summary>
	void ParseStringToIntList(string str, ref List<int> list)
	{
		string[] pieces = str.Split(',');
		foreach (string piece in pieces)
		{
			int value;
			if (int.TryParse(piece, out value))
			{
				list.Add(value);
			}
		}
	}

	/// <summary>
	/// Serializable so that Unity shows and stores the arrays of this type in the Inspector.
	/// </summary>
	[System.Serializable]
	public class PurchaseCurrencyData
	{
		public string name;
		public int hardCurrency;
		public int freeHardCurrency;
		public float dollarCost;
		public string extraText;
		public string googleIAPName;
		public string iOSIAPName;
	}
	[SerializeField]
	public PurchaseCurrencyData[] purchaseCurrencyData;

	[System.Serializable]
	public class PurchaseOilData
	{
		public string name;
		public int amount;
		public int amountFree;
		public float dollarCost;
		public string extraText;
		public string googleIAPName;
		public string iOSIAPName;
	}
	[SerializeField]
	public PurchaseOilData[] purchaseOilData;

	/// <summary>
	/// Consumable prices for each currency set; MenuSlotBar.SetData picks which ones to show by
	/// platform.
	/// </summary>
	[System.Serializable]
	public class ConsumableData
	{
		public string name;
		public int hardCost;
		public int softCost;
		public int steamSoftCost;
		public int singleCost;
		public int addAmount;
		public int aidAmount;
	}
	[SerializeField]
	public ConsumableData[] consumableData;

}
