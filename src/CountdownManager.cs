/*
 * Runs the countdown shown before each round. StartCountdown starts a coroutine that splits
 * S.gameplayTimeHit into four equal segments: it shows "3", "2" and "1" while swapping the tool
 * panels, then blinks the hit text, then switches the game state to inGameGamer. While this runs,
 * Update drains a progress bar over the same total time. StopCountdown cancels the coroutine and
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CountdownManager : MonoBehaviour 
{
	//GUI
	public CanvasGroup panelCountdown;
	public CanvasGroup panelToolsPliers;
	public CanvasGroup panelToolsHammer;
	public CanvasGroup panelButtonsGame;
	public Text textHit;
	public Text textNumber;
	public Image imageProgress;
	private float timeNormalized;

	private float currenTime;
	private float timeSegment;

	private bool startCount;

	public GUIManager guiManager;

	private Coroutine countdownRoutine;

	private void Start()
	{
		panelCountdown.alpha = 0f;
		textHit.enabled = false;
		imageProgress.fillAmount = 0f;
		panelToolsPliers.alpha = 0f;
		panelToolsHammer.alpha = 0f;
	}

	//HIDE

	private float alphaNormalized;
	private float counterHitHide;
	public void SetAlphaTools()
	{
		// Once the counter is below zero the panels stay where they are. Before the first
		// countdown the counter is 0, so the first call sets alpha to 0.
		if(counterHitHide < 0f)
			return;
		// With S.counterHideTools at 5, successive calls give alpha values of 1, 0.8, 0.6, 0.4,
		// 0.2 and 0. The counter then reaches -1 and later calls do nothing.
		alphaNormalized = counterHitHide / S.counterHideTools;
		panelToolsPliers.alpha = alphaNormalized;
		panelToolsHammer.alpha = alphaNormalized;
		counterHitHide --;

	}


	
	public void StartCountdown()
	{
		countdownRoutine = StartCoroutine(IECountdown());
	}

	public void StopCountdown()
	{
		if(countdownRoutine != null)
		{
			StopCoroutine(countdownRoutine);
			countdownRoutine = null;
		}
		panelCountdown.alpha = 0f;
		textNumber.enabled = true;
		textHit.enabled = false;
	}

	private IEnumerator IECountdown()
	{
		// Three whole segments plus five blinks of a fifth of a segment each add up to exactly
		// S.gameplayTimeHit. For example, 4 seconds gives 1-second numbers and 0.2-second blinks,
		// so the bar empties just as the state changes.
		timeSegment = S.gameplayTimeHit / 4.0f;
		currenTime = S.gameplayTimeHit;
		startCount = true;
		//START
		panelCountdown.alpha = 1f;
		textHit.enabled = false;
		textNumber.enabled = true;
		imageProgress.fillAmount = 0f;
		textNumber.text = "3";
		panelToolsPliers.alpha = 0f;
		panelToolsHammer.alpha = 1f;
		yield return new WaitForSeconds(timeSegment);
		textNumber.text = "2";
		panelToolsPliers.alpha = 1f;
		panelToolsHammer.alpha = 0f;
		yield return new WaitForSeconds(timeSegment);
		textNumber.text = "1";
		panelToolsPliers.alpha = 0f;
		panelToolsHammer.alpha = 0f;
		yield return new WaitForSeconds(timeSegment);
		textNumber.enabled = false;
		textHit.enabled = true;
		yield return new WaitForSeconds(timeSegment /5.0f);
		textHit.enabled = false;
		yield return new WaitForSeconds(timeSegment /5.0f);
		textHit.enabled = true;
		yield return new WaitForSeconds(timeSegment /5.0f);
		textHit.enabled = false;
		panelToolsPliers.alpha = 1f;
		panelToolsHammer.alpha = 1f;

		panelButtonsGame.alpha = 1f;

		// Resets the fade counter so that SetAlphaTools fades the tools out from full alpha.
		counterHitHide = S.counterHideTools;
		yield return new WaitForSeconds(timeSegment /5.0f);
		textHit.enabled = true;
		yield return new WaitForSeconds(timeSegment /5.0f);
		panelCountdown.alpha = 0f;
		textNumber.enabled = true;
		textHit.enabled = false;

		guiManager.stateGame = StateGame.inGameGamer;
	}	

	private void Update()
	{
		if(startCount)
			Progress();
	}
	private void Progress()
	{
		currenTime -= Time.deltaTime;
		timeNormalized = currenTime / S.gameplayTimeHit;

		// Clamps the value at zero and clears startCount, which stops Update from calling Progress
		// again.
		if(timeNormalized < 0f)
		{
			timeNormalized = 0f;
			startCount = false;
		}
		if(timeNormalized > 1f)
			timeNormalized = 1f;
		imageProgress.fillAmount = timeNormalized;


	}
}
