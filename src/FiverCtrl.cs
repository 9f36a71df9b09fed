/*
 * Fills the fever gauge and runs fever mode. Each FiverValueUp call adds FiverOnSize. Once the
 * slider reaches 100 with no magnet or festival active, it sets FiverOn and starts the FiverOn
 * coroutine, while FiverStart starts that coroutine without any check. The coroutine hides the
 * normal UI and home music and spawns food every FiverCreateSpeed seconds until FiverEndTime has
 * passed. It then empties the gauge, clears FiverOn, restores the UI and music and restarts food
 * movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FiverCtrl : MonoBehaviour
{
	public Slider SliderCtrl;
	public GameObject FIverBackground;
	public GameObject FIverFire;
	public GameObject FIverLight;
	public GameObject FIverBar;
	public GameObject Profill;
	public GameObject MoneyUi;

    // Start is called before the first frame update
    void Start()
    {
		SliderCtrl.maxValue = 100.0f;
		SliderCtrl.value = DataMng.Instance.FiverBar;
		FIverBackground.SetActive(false);
		FIverFire.SetActive(false);
		FIverLight.SetActive(false);
	}

	/// <summary>
	/// Returns true only when this call started fever; during fever it returns false and leaves the
	/// bar unchanged.
	/// </summary>
	public bool FiverValueUp()
	{
		if (DataMng.Instance.FiverOn == true)
			return false;

		if (SliderCtrl.value < SliderCtrl.maxValue)
		{
			// The Slider clamps its value to maxValue, so e.g. 95 plus 10 stores 100, not 105.
			SliderCtrl.value += DataMng.Instance.FiverOnSize;
			DataMng.Instance.FiverBar = SliderCtrl.value;
		}

		// A full bar reached during a magnet or festival stays full, and fever starts on the first
		// call after both have ended.
		if (SliderCtrl.value >= SliderCtrl.maxValue && DataMng.Instance.IsMagnet == false && DataMng.Instance.IsFestival == false)
		{
			DataMng.Instance.FiverOn = true;
			StartCoroutine(FiverOn());
			return true;
		}

		return false;
	}

	public void  FiverStart()
    {
		DataMng.Instance.FiverOn = true;
		StartCoroutine(FiverOn());

	}

	IEnumerator FiverOn()
	{
		// The first-fever achievement is posted once and remembered in both DataMng and
		// PlayerPrefs under FristFiver.
		if (DataMng.Instance.Achievement_FristFiver == false)
		{
			SocialMng.instance.PostAchievements("ACHIEVEMENT_ID_PLACEHOLDER");			
			DataMng.Instance.Achievement_FristFiver = true;
			PlayerPrefs.SetInt("FristFiver",1);
		}

		Profill.SetActive(false);
		MoneyUi.SetActive(false);
		FIverBar.SetActive(false);
		DataMng.Instance.From.SetActive(false);

		FIverBackground.SetActive(true);
		FIverFire.SetActive(true);
		FIverLight.SetActive(true);

		SoundMng.Instance.Pause_HomeBgm();

		float TempTime = 0.0f;
		float CreatTime = 0.0f;
        while (true)
        {
			TempTime += Time.deltaTime;
			CreatTime += Time.deltaTime;


			if (CreatTime >= DataMng.Instance.FiverCreateSpeed)
			{
				FoodMng.Instance.pop();
				// The timer is reset to 0 rather than reduced, so time past the threshold is
				// dropped; with FiverCreateSpeed 0.2 at 60 fps, food pops about every 12 to 13
				// frames.
				CreatTime = 0.0f;
			}

			if (TempTime >= DataMng.Instance.FiverEndTime)
			{
				break;
			}

			

			yield return null;
        }

		SoundMng.Instance.Play_HomeBgm();

		// The slider and DataMng.FiverBar are reset together so the stored bar matches the
		// display, and FiverOn is cleared only afterwards, so FiverValueUp starts again from an
		// empty bar.
		SliderCtrl.value = 0.0f;
		DataMng.Instance.FiverBar = SliderCtrl.value;

		DataMng.Instance.FiverOn = false;

		FIverBackground.SetActive(false);
		FIverFire.SetActive(false);
		FIverLight.SetActive(false);

		Profill.SetActive(true);
		MoneyUi.SetActive(true);
		FIverBar.SetActive(true);
		DataMng.Instance.From.SetActive(true);

		FoodMng.Instance.MoveReStart();
	}

}
