/*
 * Runs a repeating cycle of daily bonuses. It counts down from the stored last-claim date to the
 * next bonus, paints a row of day slots as claimed, current or pending, and opens the bonus popup
 * when a bonus is due. After InitializeDailybonus sets startUpdate, Update calls CheckDates every
 * frame, which sets newBonusWaiting or firstStartGame and starts AddNewBonus while the popup is
 * open. AddNewBonus clears those flags and, after a delay, runs IEAddNewBonus, which animates the
 * award, advances S.nextUnlockDailyBonus and saves the claim time. The block flag makes CheckDates
 * do nothing from the moment a bonus is accepted until the award finishes.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailybonusManager : MonoBehaviour {
	public GUIManager guiManager;
	/// <summary>
	/// Target time of the next bonus; CheckDates replaces it with the last-claim date plus one day,
	/// hour or minute.
	/// </summary>
	DateTime dateForCounting = new DateTime(2000, 1, 1);
	/// <summary>
	/// Time from dateForCounting to now; it is negative while the player is still waiting.
	/// </summary>
	private TimeSpan t;
	public string timerFormatted;
	public Text nextBonus;
	public Text textHorseshoesGame;
	public OneBonusFiles[] oneBonusFiles;
	public Text[] tekstsHero;
	public Image horseshoeHero;
	public Image imagesDayHero;
	public Image imagesOkHero;
	public Image imagesOkBackHero;
	private bool startUpdate;
	private bool block;
	private bool newBonusWaiting;
	private bool firstStartGame;
	private bool popupDailyBonusIsOpen;
	public bool isAutomaticallyOpen;
	public Sprite horseshoeColor;
	public Sprite horseshoeBlack;
	public Color colorActive;
	public Color colorDeactive;
	public Color colorDeactiveBac;
	public Color colorSelect;
	private float timeAddingNumbers;
	private float currenTime;
	private float timeNormalized;
	private float addingNumbers;
	/// <summary>
	/// Horseshoe count shown before the current award; the count-up animation starts from it.
	/// </summary>
	private int oldHorseshoesGame;
	/// <summary>
	/// Held from an automatic open until ten seconds after it, so the repeated per-frame calls from
	/// CheckDates open the popup only once.
	/// </summary>
	private bool blockSecondOpen;
	public AudioManager audioManager;

	public void SetPopupDailyBonusIsOpen(bool value) {
		popupDailyBonusIsOpen = value;
	}

	/// <summary>
	/// CheckDates runs first so the flags are set before the popup decision. Example with
	/// S.nextUnlockDailyBonus 3: slots 0 and 1 look claimed, slot 2 is highlighted with its check,
	/// and slots 3 onward show their bonus values.
	/// </summary>
	public void InitializeDailybonus() {
		dateForCounting = S.dateOfLastDailyBonus;

		textHorseshoesGame.text = S.amountHorseshoeGame.ToString();
		oldHorseshoesGame = S.amountHorseshoeGame;
		CheckDates();

		for (int i = 0; i < oneBonusFiles.Length; i++) {
			if (i < S.nextUnlockDailyBonus - 1) {
				oneBonusFiles[i].tekstsPoints.text = "0";
				oneBonusFiles[i].horseshoe.sprite = horseshoeBlack;
				oneBonusFiles[i].imagesDay.color = colorDeactive;
				oneBonusFiles[i].imagesOk.enabled = true;
				oneBonusFiles[i].imagesBackground.color = colorDeactiveBac;
			} else if (i == S.nextUnlockDailyBonus - 1) {
				oneBonusFiles[i].tekstsPoints.text = "0";
                oneBonusFiles[i].horseshoe.sprite = horseshoeColor;
				oneBonusFiles[i].imagesDay.color = colorActive;
				oneBonusFiles[i].imagesOk.enabled = true;
				oneBonusFiles[i].imagesBackground.color = colorSelect;
			} else if (i == S.nextUnlockDailyBonus) {
				oneBonusFiles[i].tekstsPoints.text = S.valueDailyonus[i].ToString();
                oneBonusFiles[i].horseshoe.sprite = horseshoeColor;
				oneBonusFiles[i].imagesDay.color = colorActive;
				oneBonusFiles[i].imagesOk.enabled = false;
				oneBonusFiles[i].imagesBackground.color = colorDeactiveBac;
			} else {
				oneBonusFiles[i].tekstsPoints.text = S.valueDailyonus[i].ToString();
                oneBonusFiles[i].horseshoe.sprite = horseshoeColor;
				oneBonusFiles[i].imagesDay.color = colorActive;
				oneBonusFiles[i].imagesOk.enabled = false;
				oneBonusFiles[i].imagesBackground.color = colorDeactiveBac;
			}
		}
        
		if (newBonusWaiting || firstStartGame) {
			StartCoroutine(ShowWindowDailyBonus());
		}
		startUpdate = true;        

	}

	public IEnumerator ShowWindowDailyBonus() {
		if (blockSecondOpen == false) {
			blockSecondOpen = true;
			yield return new WaitForSeconds(S.offsetCloseDailyBonus);
			guiManager.PressButtonDailyBonus(true);
			isAutomaticallyOpen = true;
			yield return new WaitForSeconds(10);
			blockSecondOpen = false;
		}

		yield return null;
	}
    
	/// <summary>
	/// Does nothing unless a bonus was flagged; block is set before the delay so CheckDates cannot
	/// flag it again meanwhile.
	/// </summary>
	public IEnumerator AddNewBonus() {

		textHorseshoesGame.text = S.amountHorseshoeGame.ToString();

		if (newBonusWaiting == false && firstStartGame == false) {
			yield return null;
		} else {
			firstStartGame = false;
			newBonusWaiting = false;
			block = true;
			yield return new WaitForSeconds(S.offsetCloseDailyBonus);
			StartCoroutine(IEAddNewBonus());
		}
	}
    
	private IEnumerator IEAddNewBonus() {

		// Keeps the slot index inside the array.
		if (S.nextUnlockDailyBonus < oneBonusFiles.Length) {
			audioManager.AudioTapBonus();

			// Index 0 starts a new cycle, so every slot is reset to the unclaimed look.
			if (S.nextUnlockDailyBonus == 0) {
				for (int i = 0; i < oneBonusFiles.Length; i++) {
					oneBonusFiles[i].tekstsPoints.text = S.valueDailyonus[i].ToString();
                    oneBonusFiles[i].horseshoe.sprite = horseshoeColor;
					oneBonusFiles[i].imagesDay.color = colorActive;
					oneBonusFiles[i].imagesOk.enabled = false;
					oneBonusFiles[i].imagesBackground.color = colorDeactiveBac;
				}
			}
            
			if (S.nextUnlockDailyBonus > 0) {
                oneBonusFiles[S.nextUnlockDailyBonus - 1].horseshoe.sprite = horseshoeBlack;
				oneBonusFiles[S.nextUnlockDailyBonus - 1].imagesDay.color = colorDeactive;
				oneBonusFiles[S.nextUnlockDailyBonus - 1].imagesOk.enabled = true;
				oneBonusFiles[S.nextUnlockDailyBonus - 1].imagesBackground.color = colorDeactiveBac;
			}
			oneBonusFiles[S.nextUnlockDailyBonus].imagesBackground.color = colorSelect;

			guiManager.SetHorseshoeGame(S.amountHorseshoeGame + S.valueDailyonus[S.nextUnlockDailyBonus]);
            
			timeAddingNumbers = S.timeAddingNumbersDailyBonus;
			currenTime = S.timeAddingNumbersDailyBonus;
            
			yield return null;
			// The lerp runs from the bonus value down to 0 as time runs out. Example: bonus 50 at
			// halfway gives 25, so the header shows old plus 25 and the slot shows 25.
			while (currenTime > 0) {
				currenTime -= Time.deltaTime;
				timeNormalized = currenTime / timeAddingNumbers;
				addingNumbers = Mathf.Lerp(0, S.valueDailyonus[S.nextUnlockDailyBonus], timeNormalized);
				textHorseshoesGame.text = (oldHorseshoesGame + (S.valueDailyonus[S.nextUnlockDailyBonus] - (int)addingNumbers)).ToString();
				oneBonusFiles[S.nextUnlockDailyBonus].tekstsPoints.text = ((int)addingNumbers).ToString();
				yield return new WaitForEndOfFrame();
			}
			oldHorseshoesGame = S.amountHorseshoeGame;
			oneBonusFiles [S.nextUnlockDailyBonus].imagesOk.enabled = true;
			yield return new WaitForSeconds(0.2f);
            
			// Index 6 wraps to 0 and restarts the cycle; any other index advances by one.
			if (S.nextUnlockDailyBonus == 6) {
				yield return new WaitForSeconds(0.2f);
                
				S.nextUnlockDailyBonus = 0;
				ZPlayerPrefs.SetInt("nudb", S.nextUnlockDailyBonus);
			} else {
				S.nextUnlockDailyBonus++;
				ZPlayerPrefs.SetInt("nudb", S.nextUnlockDailyBonus);

			}
			// The date is saved as text and parsed back, so the in-memory value matches what was
			// stored.
			ZPlayerPrefs.SetString("dofl", DateTime.Now.ToString());
			S.dateOfLastDailyBonus = DateTime.Parse(ZPlayerPrefs.GetString("dofl"));
            
			if (isAutomaticallyOpen == true) {
				yield return new WaitForSeconds(S.offsetCloseDailyBonus);
				// Checked again after the wait, because the flag may have been cleared while
				// waiting.
				if (isAutomaticallyOpen == true) {
					isAutomaticallyOpen = false;
					guiManager.PressButtonDailyBonus(false);
				}
			}
		}
		// Reset on every path, including when no slot was left, so CheckDates resumes.
		block = false;
	}   

	void CheckDates() {
		if (!block) {
			// S.addTimeDailyBonus picks the interval: 0 for a day, 1 for an hour, 2 for a minute.
			if (S.addTimeDailyBonus == 0) {
				dateForCounting = S.dateOfLastDailyBonus.AddDays(1);
			} else if (S.addTimeDailyBonus == 1) {
				dateForCounting = S.dateOfLastDailyBonus.AddHours(1);
			} else if (S.addTimeDailyBonus == 2) {
				dateForCounting = S.dateOfLastDailyBonus.AddMinutes(1);
			}
			t = DateTime.Now.Subtract(dateForCounting);

			// Example: daily interval, last claim at 10:00, now 15:30 gives t of minus 18:30,
			// shown as "18h 30m 00s". The bonus becomes due once t reaches zero; if t is an hour
			// or more past, the else branch flags firstStartGame instead.
			if (t.Days <= 0 && t.Hours <= 0) {
				timerFormatted = String.Format ("{0:D2}h {1:D2}m {2:D2}s", -t.Hours, -t.Minutes, -t.Seconds);
				if (t.Minutes >= 0 && t.Seconds >= 0) {
					newBonusWaiting = true;
					// With the popup open the bonus is awarded at once; in the menu the popup is
					// opened; otherwise the bonus stays waiting.
					if (popupDailyBonusIsOpen == true) {
						StartCoroutine(AddNewBonus());
					} else if (guiManager.stateGame == StateGame.inMenu) {
						StartCoroutine(ShowWindowDailyBonus());
					}
					timerFormatted = "00h 00m 00s";
				}
			} else {
				firstStartGame = true;
				timerFormatted = "00h 00m 00s";
			}
			nextBonus.text = timerFormatted;
		}
	}
	void Update() {
		if (startUpdate) {
			CheckDates();
		}
	}
}

/// <summary>
/// UI references for one day slot, set per element in the inspector.
/// </summary>
[Serializable]
public class OneBonusFiles {
	public string name;
	public Text tekstsPoints;
	public Image horseshoe;
	public Image imagesDay;
	public Image imagesOk;
    public Image imagesBackground;
}
