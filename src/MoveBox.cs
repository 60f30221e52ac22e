using UnityEngine;
using System.Collections;

/// <summary>
/// The row of pieces in front of the anvil. After a strike the front piece is dealt again at the
/// back and the row moves on; the pieces reached at the last and the best score carry a marker.
/// </summary>
public class MoveBox : MonoBehaviour
{
	public Box[] lista;
	public int indexFirstBox;

	/// <summary>
	/// How many pieces this round has dealt, so the number of strikes that reach the next one.
	/// </summary>
	private int counterBox;
	private bool animateStep;
	private WaitForSeconds wfsStep = new WaitForSeconds(0.1f);

	public bool GetAnimateStep()
	{
		return animateStep;
	}

	public void MovesBox()
	{
		SetNextBox(lista[indexFirstBox]);
		indexFirstBox = (indexFirstBox + 1) % lista.Length;
		StartCoroutine(IEAnimateStep());
	}

	public void RestartStage(bool animate)
	{
		indexFirstBox = 0;
		counterBox = 0;
		for (int i = 0; i < lista.Length; i++)
		{
			SetNextBox(lista[i]);
		}
	}

	private void SetNextBox(Box box)
	{
		bool last = counterBox > 0 && counterBox == S.lastCounterStrokesGameplay;
		bool best = counterBox > 0 && counterBox == S.bestCounterStrokesGameplay;
		box.SetBox((BoxType)Random.Range(0, 3), last, best);
		counterBox++;
	}

	private IEnumerator IEAnimateStep()
	{
		animateStep = true;
		yield return wfsStep;
		animateStep = false;
	}
}
