/*
 * Keeps one characteristic's level in PlayerPrefs under its prefix plus the selected vehicle's
 * index, so each vehicle has its own levels, and prices the next upgrade from a JSON list in the
 * config row named by rowNameInTable. An upgrade click checks coins first, so too few coins call
 * onNomoney even at the last step.
 */
using UnityEngine;
using UnityEngine.UI;

// One characteristic of the selected vehicle: its level and the next upgrade's price.
public class Characteristic : MonoBehaviour
{
	public string playerPrefsPrefix;
	public string rowNameInTable;
	public StepperProgress stepper;
	public Button upgradeBtn;
	public Text costTxt;

	string LevelKey
	{
		get { return playerPrefsPrefix + PlayerPrefs.GetInt("vehicleselected", 0); }
	}

	int Cost
	{
		get
		{
			var prices = JsonUtility.FromJson<PricesArr>(LANRIDORGameConfig.Get(rowNameInTable)).prices;
			// The level is clamped into the list, so a level past its end pays the last price; an
			// empty list throws.
			return prices[Mathf.Clamp(PlayerPrefs.GetInt(LevelKey, 0), 0, prices.Count - 1)];
		}
	}

	public void Initialize()
	{
		upgradeBtn.onClick.AddListener(() =>
		{
			var cost = Cost;
			if (Money.Current < cost)
			{
				GetComponentInParent<CharacteristicsShop>().onNomoney.Invoke();
				return;
			}
			// At the last step nothing is bought.
			if (!stepper.Increase(out var level)) return;
			Money.Current -= cost;
			PlayerPrefs.SetInt(LevelKey, level);
			RefreshView();
		});
	}

	public void RefreshView()
	{
		stepper.SetStep(PlayerPrefs.GetInt(LevelKey, 0));
		costTxt.text = Cost.ToString();
	}
}
